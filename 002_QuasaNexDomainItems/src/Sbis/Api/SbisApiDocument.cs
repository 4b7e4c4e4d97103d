/*
 * Holds one document as read from the API. This covers both parties' INN and KPP, the number,
 * date, sum, type, direction and state, the links, the event that reported it, and its attachments
 * as SbisApiDocAttachment objects. Most dates are nullable, so absent values stay null, but DocSum
 * and ServerCreateDateTime are value types that cannot.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Sbis.Api
{
    public class SbisApiDocument
    {
        //
        // Краткая информация
        //
        #region Свойства

        public long Id { get; set; }

        public string OrgInn { get; set; }
        public string OrgKpp { get; set; }

        public string CounteragentInn { get; set; }
        public string CounteragentKpp { get; set; }

        public string SbisDocId { get; set; }

        public DateTime? DocDate { get; set; }

        public string DocNumber { get; set; }

        /// <summary>
        /// Non-nullable, so an unset sum reads as 0; SbisDocument declares its DocSum as decimal?
        /// instead.
        /// </summary>
        public decimal DocSum { get; set; }

        public DateTime? DocTermDate { get; set; }

        public string DocName { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ServerCreateDateTime { get; set; }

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

        public DateTime? EventDateTime { get; set; }

        public string EventId { get; set; }


        #endregion Свойства
        #region свойства доп

        /// <summary>
        /// Вложения
        /// </summary>
        public List<SbisApiDocAttachment> Attachments { get; set; }
        #endregion

        /// <summary>
        /// Attachments starts as an empty list so the document can be filled one attachment at a
        /// time.
        /// </summary>
        public SbisApiDocument()
        {
            Attachments = new List<SbisApiDocAttachment>();
        }
    }
}
