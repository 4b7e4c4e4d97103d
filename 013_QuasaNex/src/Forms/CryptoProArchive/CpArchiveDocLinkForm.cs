using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuasaNex.Forms.CryptoProArchive
{
    /// <summary>Asks for the identifier of the document in the CryptoPro archive that a file of the card is linked to.</summary>
    public class CpArchiveDocLinkForm : Form
    {
        private readonly TextBox _id = new TextBox { Bounds = new Rectangle(10, 30, 380, 22) };

        public Guid CpArchDocId { get; private set; }

        public CpArchiveDocLinkForm()
        {
            Text = "Связать с документом в КриптоПро Архив";
            ClientSize = new Size(400, 100);
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", Bounds = new Rectangle(230, 64, 75, 26) };
            var cancel = new Button { Text = "Отмена", Bounds = new Rectangle(315, 64, 75, 26), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                if (!Guid.TryParse(_id.Text.Trim(), out var id)) { MessageBox.Show("Идентификатор документа указан неверно.", Text); return; }
                CpArchDocId = id;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { new Label { Text = "Идентификатор документа в архиве:", Bounds = new Rectangle(10, 8, 380, 20) }, _id, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
