/*
 * NomencDocToAdd extends BriefDocView with the date, organisation, counterparty and general type
 * of a document. It also carries an inclusion state, with a separate display name for that state
 * and for the type.
 */
using QuasaNex.Domain.Items.DocFlow;
using System;

namespace QuasaNex.Domain.Items.Nomenclature
{
    public class NomencDocToAdd : BriefDocView
    {
        public DateTime? Docdate { get; set; }

        public int? OrgId { get; set; }

        public int? CounteragentId { get; set; }

        /// <summary>
        /// IncludingState holds the enum value, and InclidingStateName holds its display text,
        /// which is set separately.
        /// </summary>
        public InclusiveDoc IncludingState { get; set; }

        public string InclidingStateName { get; set; }

        public int? GeneralDocTypeId { get; set; }

        public string GeneralDocTypeName { get; set; }

        public string Direction { get; set; }


    }
}
