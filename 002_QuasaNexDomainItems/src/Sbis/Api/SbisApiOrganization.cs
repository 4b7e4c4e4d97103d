/*
 * Describes an organization from the API, with its INN, KPP, name, branch code and license state,
 * and turns a list of them into SbisSubjectRow records.
 */
using QuasaNex.Core;
using QuasaNex.Core.Licensing;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Sbis.Api
{
    public class SbisApiOrganization
    {
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string Name { get; set; }
        public string BranchCode { get; set; }
        public LicState Licensed { get; set; }
        public string LicStateDesc { get; set; }

        /// <summary>
        /// A null list throws ArgumentNullException; each element becomes one row in input order.
        /// The single Name fills both ShortName and FullName, and Master is false for every row.
        /// Licensed and LicStateDesc are not carried into the rows.
        /// </summary>
        public static IEnumerable<SbisSubjectRow> ToSubjectSbisRowList(List<SbisApiOrganization> orgs)
        {
            if (orgs == null)
                throw new ArgumentNullException("Список организаций СБИС имеет значение null.");

            var rows = new List<SbisSubjectRow>();

            foreach (SbisApiOrganization org in orgs)
            {
                SbisSubjectRow orgrow = new SbisSubjectRow
                {
                    Inn = org.Inn,
                    Kpp = org.Kpp,
                    ShortName = org.Name,
                    FullName = org.Name,
                    Master = false,
			        BranchCode = org.BranchCode
                };

                rows.Add(orgrow);
            }
            return rows;
        }
    }
}
