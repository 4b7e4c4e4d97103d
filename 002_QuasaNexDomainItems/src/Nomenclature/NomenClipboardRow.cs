/*
 * Holds one nomenclature entry: index, name, department name and id, subject, validity period,
 * shelf life, note and storage fields. It also has a State field that holds its check result.
 */
using System;
namespace QuasaNex.Domain.Items.Nomenclature
{
    public class NomenClipboardRow
    {
        /// <summary>
        /// State uses this enum, and a new row starts at None because that is its first member,
        /// with value 0.
        /// </summary>
        public enum NomenClipboardRowState
        {
            None,
            Ok,
            Duplicate,
            Warning,
            Error
        }

        public string Index { get; set; }

        public string Name { get; set; }

        public string DepartName { get; set; }

        public int SubjectId { get; set; }

        public int? DepartamentId { get; set; }

        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }

        public NomenClipboardRowState State { get; set; }

        public string ShelfLife { get; set; }

        public string Note { get; set; }

        public string StorageMethod { get; set; }

        public string StoragePoint { get; set; }
    }
}
