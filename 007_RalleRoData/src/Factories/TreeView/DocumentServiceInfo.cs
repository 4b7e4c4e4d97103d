using QuasaNex.Domain.Items.Subject;
using System;

namespace RalleRo.Data.Factories.TreeView
{
    /// <summary>
    /// Plain settable holder with no validation; MinimalDate defaults to DateTime.MinValue and
    /// Subjects to null unless assigned.
    /// </summary>
    public class DocumentServiceInfo
    {
        /// <summary>
        /// Кол-во документов
        /// </summary>
        public int DocCount { get; set; }
        /// <summary>
        /// Дата самого раннего документа
        /// </summary>
        public DateTime MinimalDate { get; set; }
        /// <summary>
        /// Список тематик
        /// </summary>
        public SubjectList Subjects { get; set; }
    }
}
