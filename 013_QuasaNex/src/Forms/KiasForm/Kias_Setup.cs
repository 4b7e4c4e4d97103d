/*
 * A settings dialog for the two KIAS connection URLs, work and test, which are kept in
 * LocalSettings. On load it fills both text boxes, using a default URL when the stored value is
 * empty. Save writes both boxes back and closes, and Cancel closes without writing. Each check
 * button probes its URL through the injected checker and reports the outcome in a message box.
 */
using System;
using System.Windows.Forms;

namespace QuasaNex.Forms.KiasForm
{
    public partial class Kias_Setup : Form
    {
        /// <summary>
        /// Supplied by the caller and used only by testing to probe a URL.
        /// </summary>
        private Kias1 checker;
        public Kias_Setup(Kias1 connect_checker)
        {
            InitializeComponent();
            this.checker = connect_checker;
        }

        private void Kias_Setup_Load(object sender, EventArgs e)
        {

            string urlString_test = Core.LocalSettings.Instance.Kias_Connect_String_Test;
            // Only an exactly empty stored value is replaced by the default.
            if (urlString_test == "")
            {
                urlString_test = "http://127.0.0.1:8094";
            }
            url_string_test.Text = urlString_test;


            string urlString_work = Core.LocalSettings.Instance.Kias_Connect_String_Work;
            if (urlString_work == "")
            {
                urlString_work = "http://10.80.33.136:8094";
            }
            url_string_work.Text = urlString_work;
        }
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Both values are stored as typed, without any format check.
            QuasaNex.Core.LocalSettings.Instance.Kias_Connect_String_Test = url_string_test.Text;
            QuasaNex.Core.LocalSettings.Instance.Kias_Connect_String_Work = url_string_work.Text;
            this.Close();
        }

        /// <summary>
        /// Disables every input so the user cannot save or start a second check during the probe.
        /// Refresh repaints before the blocking call, because it runs on the UI thread.
        /// </summary>
        private void testing(string test_adres)
        {
            url_string_test.Enabled = false;
            url_string_work.Enabled = false;
            btn_work_check.Enabled = false;
            btn_test_check.Enabled = false;
            btn_ok.Enabled = false;
            btn_cancel.Enabled = false;
            this.Refresh();
            string message = "";
            string error = "";
            // Success is decided only by error staying empty; message is never shown. Any
            // exception becomes a generic connection error.
            try
            {
                checker.velrolor_getrevokedocs(out message, out error, test_adres);
            }
            catch
            {
                error = "ошибка подключения";
            }

            if (error == "")
            {
                MessageBox.Show("Соединение установлено успешно.", "Проверка соединения");
            }
            else
            {
                MessageBox.Show("Не удалось установить соединение: " + error, "Проверка соединения");
            }
            // Controls are re-enabled on both outcomes, since the exception is caught above.
            url_string_test.Enabled = true;
            url_string_work.Enabled = true;
            btn_work_check.Enabled = true;
            btn_test_check.Enabled = true;
            btn_ok.Enabled = true;
            btn_cancel.Enabled = true;
            this.Refresh();
        }
        private void btn_work_check_Click(object sender, EventArgs e)
        {
            testing(url_string_work.Text);
        }

        private void btn_test_check_Click(object sender, EventArgs e)
        {
            testing(url_string_test.Text);
        }
    }
}
