/*
 * Plain mutable data holder for a document type record; every member is an auto-property with no
 * validation, so any value, null strings included, is stored as assigned.
 */
using System;

namespace QuasaNex.Domain.Items.DocumentType
{
    public class GeneralDocType
    {
        public int Id { get; set; }

        public string Name { get; set; }
        public string ParentName { get; set; }

        public string Alias { get; set; }

        /// <summary>
        /// Nullable, so a record may have no parent; nothing here keeps ParentId and ParentName
        /// consistent.
        /// </summary>
        public int? ParentId { get; set; }

        public string OuterHandbook { get; set; }

        public int ViewOrder { get; set; }

        public string Description { get; set; }

        public int TypeCode { get; set; }

        public string FullName { get; set; }

        public int? StoragePeriod { get; set; }

        public int? StoragePeriodYear { get; set; }

        public int DocumentCount { get; set; }

    }
}
