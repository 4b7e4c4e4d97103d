using System;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Forms.NomenclatureForms.UserControls;

namespace QuasaNex.Forms.NomenclatureForms
{
    /// <summary>
    /// The documents of a nomenclature section (optionally of one document type and counteragent
    /// under it) or of a user folder, in a NomencDocBand; in picking mode the chosen rows are handed
    /// on through DocumentsHasBeenSelected and the window closes.
    /// </summary>
    public class NomenclatureDocViewForm : Form
    {
        public event EventHandler<SelectDocsEventArgs> DocumentsHasBeenSelected;

        public NomenclatureDocViewForm(NomenclatureRow nomenc, int? docTypeId = null, int? counterId = null,
            bool showUser = false, bool getSelected = false)
            : this(nomenc, new NomencDocBand(nomenc.Id, docTypeId, counterId, false, getSelected)) { }

        public NomenclatureDocViewForm((NomenclatureRow nomenc, int folderId, bool getSelected) arg)
            : this(arg.nomenc, new NomencDocBand((arg.folderId, arg.getSelected))) { }

        private NomenclatureDocViewForm(NomenclatureRow nomenc, NomencDocBand band)
        {
            Text = $"Документы раздела номенклатуры дел {nomenc?.IndexNmc} - {nomenc?.Name}";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(900, 520);
            band.Dock = DockStyle.Fill;
            band.DocumentsHasBeenSelected += (s, e) =>
            {
                DocumentsHasBeenSelected?.Invoke(this, e);
                DialogResult = e.Result;
            };
            Controls.Add(band);
        }
    }
}
