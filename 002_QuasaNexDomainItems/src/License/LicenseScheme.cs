/*
 * Describes the contents of a license. It names the organisation by Inn, Kpp and name, and sets a
 * validity window where ValidToDate is required and ValidFromDate is optional. It carries a flag
 * for each service, a Diadoc API key, caps on documents, prior documents, jobs and archive items,
 * and a list of permission names.
 */
using System;
using System.Security.Cryptography;

namespace QuasaNex.Domain.Items.License
{
    public class LicenseScheme
    {
        public string Inn { get; set; }

        public string Kpp { get; set; }

        public string OrgName { get; set; }

        public DateTime ValidToDate { get; set; }

        public DateTime? ValidFromDate { get; set; }

        public string DiadocApiKey { get; set; }

        public bool IsDiadoc { get; set; }

        public bool IsSbis { get; set; }

        public int MaxDocument { get; set; }

        public int MaxPriorDocument { get; set; }

        public int MaxJobs { get; set; }

        /// <summary>
        /// Permissions is an array with no default, so it stays null until assigned.
        /// </summary>
        public string[] Permissions { get; set; }

        public DateTime? PrevActivityDate { get; set; }

        public bool IsCryptoProArchive { get; set; }

        public int MaxCryptoProArcive { get; set; }
    }
}
