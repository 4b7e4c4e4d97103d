/*
 * Confirmation dialog for sending one document file to CryptoPro Archive. It shows the document,
 * file and signature names, and lets the user pick a storage, a save type and a container name,
 * which the caller reads after the dialog closes. Storages are fetched asynchronously on Load, and
 * the send button stays disabled until a storage is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.CryptoProArchive;

namespace RENBERIO.QuasaNex.CryptoProArchive
{
    /// <summary>
    /// Подтверждение отправки в КриптоПро Архив: хранилище, вид сохранения и имя контейнера
    /// </summary>
    public class SendForm : Form
    {
        /// <summary>
        /// Each Storage is shown by its Name; GetStorageId reads the Id of the selected object.
        /// </summary>
        private readonly ComboBox comboStorage = new ComboBox { Left = 150, Top = 80, Width = 320, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = nameof(Storage.Name) };
        /// <summary>
        /// Each pair shows its Russian text and yields its key as SelectedValue, so GetSaveType
        /// returns "Enrichment" or "Storage".
        /// </summary>
        private readonly ComboBox comboSaveType = new ComboBox { Left = 150, Top = 110, Width = 320, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", ValueMember = "Key" };
        private readonly TextBox textBoxContainer = new TextBox { Left = 150, Top = 140, Width = 320 };
        /// <summary>
        /// Its DialogResult of OK closes the dialog on click; it starts disabled and is enabled by
        /// the storage selection.
        /// </summary>
        private readonly Button buttonOk = new Button { Left = 290, Top = 180, Width = 85, Text = "Отправить", DialogResult = DialogResult.OK, Enabled = false };

        public SendForm(string docName, string fileName, Dictionary<string, byte[]> signs)
        {
            Text = "Отправка в КриптоПро Архив";
            ClientSize = new System.Drawing.Size(485, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Left = 10, Top = 10, Width = 460, Text = "Документ: " + docName });
            Controls.Add(new Label { Left = 10, Top = 30, Width = 460, Text = "Файл: " + fileName });
            // Only the signature names, the dictionary keys, are shown; "нет" when the dictionary
            // is empty.
            Controls.Add(new Label { Left = 10, Top = 50, Width = 460, Text = "Подписи: " + (signs.Any() ? string.Join(", ", signs.Keys) : "нет") });
            Controls.Add(new Label { Left = 10, Top = 83, Width = 140, Text = "Хранилище:" });
            Controls.Add(new Label { Left = 10, Top = 113, Width = 140, Text = "Вид сохранения:" });
            Controls.Add(new Label { Left = 10, Top = 143, Width = 140, Text = "Имя контейнера:" });
            var buttonCancel = new Button { Left = 385, Top = 180, Width = 85, Text = "Отмена", DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { comboStorage, comboSaveType, textBoxContainer, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            // The container name defaults to the document name and can be edited.
            textBoxContainer.Text = docName;
            comboSaveType.DataSource = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Enrichment", "Обогащение подписей и хранение"),
                new KeyValuePair<string, string>("Storage", "Только хранение"),
            };
            // The button is enabled only while a storage is selected, so with no storages it stays
            // disabled.
            comboStorage.SelectedIndexChanged += (s, e) => buttonOk.Enabled = comboStorage.SelectedItem != null;
            Load += SendForm_Load;
        }

        public string ContainerName => textBoxContainer.Text;

        /// <summary>
        /// Null when no storage is selected.
        /// </summary>
        public string GetStorageId() => (comboStorage.SelectedItem as Storage)?.Id;

        public string GetSaveType() => comboSaveType.SelectedValue as string;

        /// <summary>
        /// Хранилища берутся из сервиса по текущим параметрам подключения
        /// </summary>
        private async void SendForm_Load(object sender, EventArgs e)
        {
            var api = new CryptoProArchApiFactory();
            // When the factory is not ready to authenticate, the form stays open with no storages
            // and the send button disabled.
            if (!api.ReadyForAuth())
                return;
            // The UI thread stays free during the await; returned error text is shown as a
            // warning, and whatever storages came back are still bound.
            var (storages, errors) = await api.GetStorages();
            if (!string.IsNullOrEmpty(errors))
                MessageBox.Show(errors, "Отправка в КриптоПро Архив", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Binding a non-empty list selects an item, which through SelectedIndexChanged enables
            // the send button.
            comboStorage.DataSource = storages;
        }
    }
}
