/*
 * Edits the work and test KIAS connection strings kept in LocalSettings. Load fills both boxes
 * from the settings and falls back to built-in addresses when a setting is an empty string. Save
 * writes both boxes back unchanged and closes; Cancel closes without saving. Each Check button
 * makes a trial call through the Kias1 instance passed to the constructor, against the address
 * typed in the matching box.
 */
using System;
using System.Windows.Forms;

namespace QuasaNex.Forms.KiasForm
{
  public partial class Kias_Setup : Form
  {
    Kias1 checker;

    public Kias_Setup(Kias1 connect_checker)
    {
      InitializeComponent();
      checker = connect_checker;
    }

    private void Kias_Setup_Load(object sender, EventArgs e)
    {
      string t = Core.LocalSettings.Instance.Kias_Connect_String_Test;

      if (t == "")  
      {
        t = "http://127.0.0.1:8094";
      }

      url_string_test.Text = t;

      string w = Core.LocalSettings.Instance.Kias_Connect_String_Work;

      if (w == "")
      {
        w = "http://203.0.113.10:8094";
      }

      url_string_work.Text = w;
    }

    private void btn_cancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void btn_ok_Click(object sender, EventArgs e)
    {
      Core.LocalSettings.Instance.Kias_Connect_String_Test = url_string_test.Text;
      Core.LocalSettings.Instance.Kias_Connect_String_Work = url_string_work.Text;

      this.Close();
    }

    /// <summary>
    /// Disables every input and button, then calls Refresh so the disabled state is painted before
    /// the synchronous call blocks the UI thread. Everything is re-enabled afterwards on both
    /// outcomes.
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

      string test_data;
      string err;

      // Any exception becomes a generic message. Success is judged only by err being exactly the
      // empty string.
      try
      {
        checker.velrolor_getrevokedocs(out test_data, out err, test_adres);
      }
      catch
      {
        err = "ошибка подключения";
      }

      if (err == "")
      {
        MessageBox.Show("Соединение установлено успешно.", "Проверка соединения");
      } else
      {
        MessageBox.Show("Не удалось установить соединение: " + err, "Проверка соединения");
      }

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
