/*
 * Event data carrying a dialog outcome, an optional nomenclature id and the document band rows
 * selected for it.
 */
using QuasaNex.Domain.Items.Nomenclature;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuasaNex.Forms.NomenclatureForms.UserControls
{
    public class SelectDocsEventArgs : EventArgs
    {
        public DialogResult Result { get; set; }
        public int? NomenclatureId { get; set; }
        public List<NomenclatureDocBandRow> ReturnValue { get; set; }
    }
}
