/*
 * Extends DocFlowRow with the document fields read from the API, following SbisApiDocument. DocSum
 * and ServerCreateDateTime become nullable here, and attachments are held as SbisDocAttachment
 * rather than the API attachment type.
 */
using System;
using System.Collections.Generic;
using QuasaNex.Domain.Items.DocFlow;

namespace QuasaNex.Domain.Items.Sbis
{
    public class SbisDocument : DocFlowRow
    {
        #region свойства

        //
        // Краткая информация
        //

        public DateTime? DocDate { get; set; }

        public string DocNumber { get; set; }

        /// <summary>
        /// Nullable here, so a row can tell a missing sum from zero, unlike the plain decimal in
        /// SbisApiDocument.
        /// </summary>
        public decimal? DocSum { get; set; }

        public DateTime? DocTermDate { get; set; }

        public string DocName { get; set; }

        public string Description { get; set; }

        public DateTime? ServerCreateDateTime { get; set; }

        public string DocType { get; set; }

        public string DocSubType { get; set; }

        public string Direction { get; set; }

        /// <summary>
        /// Ссылка на электронный документ для организации
        /// </summary>
        public string DocLinkForOrg { get; set; }

        /// <summary>
        /// Ссылка на архив с электронным документом и зашифрованными файлами
        /// </summary>
        public string DocArchLink { get; set; }

        public string DocPdfLink { get; set; }

        public string StateCode { get; set; }

        public string StateName { get; set; }

        public string DepartmentId { get; set; }

        public string SbisDocId { get; set; }

        public DateTime? EventDateTime { get; set; }

        public string EventId { get; set; }
        /// <summary>
        /// No constructor initializes Attachments, so it is null until assigned, unlike the list in
        /// SbisApiDocument.
        /// </summary>
        public List<SbisDocAttachment> Attachments { get; set; }
        #endregion
    }
}
