/*
 * Plain data holder for one accepted license: the company INN, the expiry date, a decoded key,
 * flags, numeric limits and a permission list.
 */
using System;

namespace QuasaNex.Core.Licensing
{
    public class LicenseScheme1
    {
        public string Inn { get; set; }

        public DateTime ValidToDate { get; set; }

        public string DiadocApiKey { get; set; }

        public bool IsDiadoc { get; set; }

        public bool IsSbis { get; set; }

        public int MaxDocument { get; set; }

        public int MaxJobs { get; set; }

        public string[] Permissions { get; set; }
    }
}
