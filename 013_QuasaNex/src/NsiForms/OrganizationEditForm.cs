/*
 * Edits one SubjectRow (an organization or sole trader) through the designer's BindingSource, so
 * the text boxes and check boxes read and write the row passed to the constructor. One Validating
 * handler, shared by four text boxes, checks each field by control name and shows errors through
 * errorProvider1. A valid INN enables filling the card from ЕГРЮЛ through FocusApi. The apply
 * button closes the dialog with OK only after every child control validates. The owner button and
 * the TIN check box change Row.Master and turn INN checking on or off.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Core.Utilities;
using QuasaNex.Domain.Items.Subject;

namespace QuasaNex.NsiForms
{
  /// <summary> Форма добавления новой организации </summary>
  public partial class OrganizationEditForm : Form
  {
    internal static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Backing field for CanGetFocusData; its setter also enables or disables the ЕГРЮЛ button.
    /// </summary>
    bool canGetFocusData;
    /// <param name="row">Строка с данными организации</param>
    public OrganizationEditForm(SubjectRow row)
    {
      Row = row;
      InitializeComponent();

      // Edits flow back to Row. The INN binding uses the default OnValidation mode, so Row.Inn
      // changes only after the INN box validates.
      subjectRowBindingSource.DataSource = Row;

      labelsMyOrg.Visible = Row.Master;

      // The tooltip text comes from Row.Master once, at construction.
      toolTipAll.SetToolTip(buttonOwner, Row.Master ? "Перевести в справочник контрагентов" : "Перевести в справочник Мои организации");
    }
    
    /// <summary> Таблица с данными </summary>
    public SubjectRow Row { get; set; }

    /// <summary> true если все поля введены верно </summary>
    public bool IsValid { get; set; }

    /// <summary>Можно ли проверять ИНН</summary>
    public bool CanGetFocusData
    {
      get { return canGetFocusData; }
      set
      {
        canGetFocusData = value;
        buttonLoadEgrul.Enabled = canGetFocusData;
      }
    }

    private void BindingRow()
    {
      textBoxFullName.Text = Row.FullName;
      textBoxShortName.Text = Row.ShortName;
      textBoxInn.Text = Row.Inn;
      textBoxKpp.Text = Row.Kpp;
      textBoxOgrn.Text = Row.Ogrn;
      checkBoxTin.Checked = Row.ForeignTin;
    }

    private void textBoxInn_KeyPress(object sender, KeyPressEventArgs e)
    {
    }

    private void subjectRowBindingSource_ListChanged(object sender, ListChangedEventArgs e)
    {
      // Example: Id 0 gives "Добавить организацию / ИП ". Otherwise the title ends with FullName,
      // or with ShortName when FullName is empty.
      this.Text = Row?.Id == 0 ? "Добавить организацию / ИП "
        : "Изменить сведения об организации / ИП " 
            + (string.IsNullOrEmpty(Row?.FullName) ? Row?.ShortName : Row?.FullName);
    }

    /// <summary>
    /// Only one branch runs for each box, chosen by its Name. Boxes that match no rule, or that
    /// pass, leave e.Cancel false.
    /// </summary>
    private void textBoxes_Validating(object sender, CancelEventArgs e)
    {
      TextBox textBox = sender as TextBox;
      if (textBox.Name == "textBoxInn")
      {
        // The ЕГРЮЛ button is enabled first, so an INN that passes keeps it enabled; each failing
        // branch below disables it again.
        CanGetFocusData = true;
      }
      if (textBox.Name == "textBoxFullName" &&
          textBox.Text.Length == 0)
      {
        e.Cancel = true;
        errorProvider1.SetError(textBox, "Не заполнено полное наименование");
      }
      else if (textBox.Name == "textBoxInn")
      {
        // A non-empty INN is checked by Utilities.CheckInn only while the foreign TIN box is
        // unchecked.
        if (textBox.Text.Length > 0 && !checkBoxTin.Checked && !Utilities.CheckInn(textBox.Text))
        {
          e.Cancel = true;
          errorProvider1.SetError(textBox, "Некорректный ИНН");
          CanGetFocusData = false;
        }
        else if (textBox.Text.Length == 0 && Row.Master)
        {
          e.Cancel = true;
          errorProvider1.SetError(textBox, "Не заполнен ИНН для Моей организации");
          CanGetFocusData = false;
        }
      }
      else if (textBox.Name == "textBoxKpp" && textBox.Text.Length > 0 && textBox.Text.Length != 9)
      {
        e.Cancel = true;
        errorProvider1.SetError(textBox, "КПП должен состоять из 9 символов");
      }
      else if (textBox.Name == "textBoxOgrn" && textBox.Text.Length > 0 && (textBox.Text.Length != 13 && textBox.Text.Length != 15))
      {
        e.Cancel = true;
        errorProvider1.SetError(textBox, "ОГРН(ИП) должен состоять из 13 или 15 символов");
      }
      // IsValid reflects only the last box validated, not the whole form.
      IsValid = !e.Cancel;
    }

    private void textBoxes_Validated(object sender, EventArgs e)
    {
      // Validated runs only when Validating did not cancel, so this clears the box's earlier
      // error.
      errorProvider1.SetError(sender as TextBox, string.Empty);
    }

    private void buttonApply_Click(object sender, EventArgs e)
    {
      // The dialog closes with OK only here, once the fields pass validation, so a field that
      // fails keeps it open with its error shown.
      if (!ValidateChildren())
      {
        DialogResult = DialogResult.None;
        return;
      }
      // ValidateChildren has already pushed the edited values into Row, so Row.Inn is current
      // here. Answering No returns without setting OK, and the form stays open.
      if (string.IsNullOrEmpty(Row.Inn) && string.IsNullOrEmpty(Row.Kpp))
      {
        if (MessageBox.Show("Не указаны ИНН и КПП добавляемой организации / ИП. Продолжить сохранение в справочник?", "Не указаны сведения", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
          return;
      }
      DialogResult = DialogResult.OK;
    }

    /// <summary>Заполнение карточки сведениями из ЕГРЮЛ</summary>
    private void buttonLoadEgrul_Click(object sender, EventArgs e)
    {
      QuasaNex.Core.Classes.B2Error error = null;
      System.Xml.Linq.XDocument response = null;
      // Подтверждение действия
      if (MessageBox.Show("Будет произведено заполнение карточки сведениями из ЕГРЮЛ.\nУже внесенные сведения будут заменены. Продолжить?",
             "Заполнение карточки сведениями из ЕГРЮЛ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
      {
        return;
      }
      try
      {
        // The query uses the INN as currently typed. Service-side failures come back through
        // error, not as exceptions.
        response = new ExternalComm.FocusApi().GetByInn(textBoxInn.Text, out error);
      }
      catch (System.Exception ex)
      {
        MessageBox.Show("Ошибка", "Ошибка при получении сведений из ЕГРЮЛ.",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        _logger.Error(ex, "Ошибка при получении сведений из ЕГРЮЛ.");
        return;
      }
      if (error != null)
      {
        _logger.Error("Не удалось получить данные из ЕГРЮЛ: " + error.Message);
        MessageBox.Show("Не удалось получить данные из ЕГРЮЛ",
                "Ошибка при получении сведений из ЕГРЮЛ.",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      var root = response.Root;
      // Only KPP, both names and OGRN are replaced; the INN stays as typed.
      if (root != null)
      {
        textBoxKpp.Text = getXmlElemOrDefault(root, "kpp");
        textBoxShortName.Text = getXmlElemOrDefault(root, "shortName");
        textBoxFullName.Text = getXmlElemOrDefault(root, "longName");
        textBoxOgrn.Text = getXmlElemOrDefault(root, "ogrn");
      }
    }

    private string getXmlElemOrDefault(System.Xml.Linq.XElement root, string name)
    {
      if (root == null)
      {
        return string.Empty;
      }
      
      // Descendants searches at any depth, and the first match in document order wins. A missing
      // element yields an empty string.
      var firstOrDefault = root
                      .Descendants(name)
                      .FirstOrDefault();
      if (firstOrDefault != null)
      {
        return firstOrDefault.Value;
      }
      return string.Empty;
    }

    private void buttonOwner_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show(
        "Организация будет перенесена в справочник " +
        (Row.Master ? "контрагентов" : "Мои организации") +
        ".\nПродолжить?", "Смена справочника",
        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        // The flag changes in place on the shared Row, so the caller sees it after the dialog
        // closes.
        Row.Master = !Row.Master;
      }
    }

    private void checkBoxTin_CheckedChanged(object sender, EventArgs e)
    {
      // Вкл/выкл проверки поля ИНН
      if ((sender as CheckBox).Checked)
      {
        // With a foreign TIN the INN box loses its Validating handler, so any text passes, and all
        // shown errors are cleared.
        textBoxInn.Validating -= textBoxes_Validating;
        errorProvider1.Clear();
      }
      else
        textBoxInn.Validating += textBoxes_Validating;
    }
  }
}
