/*
 * Modal dialog that collects three unload options. The caller shows the form and reads the
 * properties once the result is OK. Apply copies the checkbox states into the properties. Cancel
 * leaves the properties at their earlier values.
 */
using System;
using DiadocApiAction;
using System.Windows.Forms;

namespace QuasaNex.Upload
{
    public partial class UploadOptionForm : Form
    {
        public UploadOptionForm()
        {
            InitializeComponent();
        }

        public bool CheckBoxFullData { get; set; }

        public bool CheckBoxZip { get; set; }

        public bool CheckBoxNativeSign { get; private set; }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // When full metadata is requested without an auth token, the user only gets a warning
            // and the option stays set.
            if (checkBoxFullData.Checked && string.IsNullOrEmpty(DiadocInstance.CurrentApi.AuthToken))
                MessageBox.Show(@"Не установлено соединение с Диадок API." + "\n" +
                    "<Будет производится выгрузка документов со стандартным набором метаданных.",
                    "Соединение с Диадок",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

            CheckBoxFullData = checkBoxFullData.Checked;
            CheckBoxZip = checkBoxZip.Checked;
            CheckBoxNativeSign = checkBoxNativeSign.Checked;

            // Setting DialogResult closes the modal form and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }
    }
}
