using QuasaNex.Domain.Items.DocFlow;
using System;

namespace QuasaNex.Domain.Items.Fns
{
    /// <summary>
    /// Row for a document exchanged with the tax service, adding tax-service fields to the common
    /// document-flow row.
    /// </summary>
    public class FnsRow : DocFlowRow
    {
        /// <summary>
        /// Identifier is int, narrower than the long identifiers used by the archive link.
        /// </summary>
        public int Id { set; get; }

        /// <summary>
        /// Тип: S = исходящий, R = входящий
        /// </summary>
        public string Type { set; get; }

        /// <summary>
        /// Вид документооборота
        /// </summary>
        public string Knd { set; get; }

        /// <summary>
        /// Описание
        /// </summary>
        public string TextInfo { set; get; }

        /// <summary>
        /// Имя файла содержимого пакета
        /// </summary>
        public string Name { set; get; }

        /// <summary>
        /// Папка
        /// </summary>
        public string Folder { set; get; }
    }
}
