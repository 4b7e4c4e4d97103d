/*
 * Event data for a document selection: an optional nomenclature id, the chosen document band rows
 * and the dialog result.
 */
using QuasaNex.Domain.Items.Nomenclature;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuasaNex.Forms.NomenclatureForms.UserControls
{
    public class SelectDocsEventArgs : EventArgs
    {
        public int? NomenclatureId { get; set; }

        public List<NomenclatureDocBandRow> ReturnValue { get; set; }

        public DialogResult Result { get; set; }
    }
}
