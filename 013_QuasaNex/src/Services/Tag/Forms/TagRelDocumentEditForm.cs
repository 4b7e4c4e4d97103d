/*
 * A modal dialog for editing one tag value attached to a document. The constructor loads an
 * existing tag link from TagFactory, or creates a new one for the document when id is 0, and hooks
 * number formatting onto the decimal editor's binding. On Load, the edit object is bound through
 * BindingHelper, and one of three value editors is shown to match the tag type. Choosing a tag
 * from the reference list changes TypeOfTag, and the PropertyChanged handler then swaps the
 * editors. OK or Enter validates, unbinds, saves and rebinds; closing the form unbinds with cancel
 * set.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using NLog;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Core.Helpers;
using QuasaNex.Domain.Items.Tag;
using QuasaNex.Domain.Items.Tag.Enums;
using QuasaNex.Forms.Tag;

namespace QuasaNex.Services.Tag.Forms
{
    public partial class TagRelDocumentEditForm : Form
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly long _docId;
        private readonly TagRelDocumentEdit _edit;

        public TagRelDocumentEditForm(long id, long docId)
        {
            InitializeComponent();
            // Lets the form's KeyDown see Enter and Escape before the focused control does.
            KeyPreview = true;
            _docId = docId;
            // An id of 0 means a new tag link for _docId; any other id loads an existing link.
            _edit = id == 0
                ? new TagFactory().CreateTagRel(_docId)
                : new TagFactory().GetTagRel(id);

            // The handler stays attached for the form's lifetime, so later changes to TypeOfTag on
            // _edit switch the visible editor.
            _edit.PropertyChanged += EditOnPropertyChanged;

            //decimal форматируем
            var binding = tbTagDecimalValue.DataBindings[0];
            if (binding != null)
            {
                binding.Format += DecimalToString;
                binding.Parse += StringToDecimal;
            }
            // A tag without a date shows the picker's own date (Mono's binding does not skip a null
            // the way .NET's does); ValidateEdit then takes the date shown.
            dtpTagValue.DataBindings[0].NullValue = dtpTagValue.Value;
        }

        /// <summary>
        /// Drops the fraction when it is zero and otherwise uses the current culture's default
        /// format: 5.00 is shown as "5", and 5.25 as "5.25" or "5,25".
        /// </summary>
        private void DecimalToString(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType != typeof(string) || e.Value == null) return;
            var val = (decimal)e.Value;
            e.Value = val % 1 == 0 ? val.ToString("F0") : val.ToString();
        }

        /// <summary>
        /// Parses with "." as the decimal separator whatever the culture, so "1.5" becomes 1.5. If
        /// parsing fails, e.Value is left as the original text.
        /// </summary>
        private void StringToDecimal(object sender, ConvertEventArgs e)
        {
            if (e.DesiredType != typeof(decimal?) || e.Value == null) return;
            var dtFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            dtFormat.NumberDecimalSeparator = ".";
            if (decimal.TryParse(e.Value.ToString(), NumberStyles.Currency, dtFormat,
                    out var val))
                e.Value = val;
        }

        private void EditOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TypeOfTag")
            {
                RefreshEditors();
            }
        }

        /// <summary>
        /// The three value editors sit at the same spot on the form, so exactly one is made
        /// visible. Tag types other than Timestamp and DecimalNumber use the plain text box.
        /// </summary>
        private void RefreshEditors()
        {
            switch (_edit.TypeOfTag)
            {
                case TagType.Timestamp:
                    dtpTagValue.Visible = true;
                    tbTagValue.Visible = false;
                    tbTagDecimalValue.Visible = false;
                    break;
                case TagType.DecimalNumber:
                    tbTagDecimalValue.Visible = true;
                    tbTagValue.Visible = false;
                    dtpTagValue.Visible = false;
                    break;
                default:
                    tbTagValue.Visible = true;
                    dtpTagValue.Visible = false;
                    tbTagDecimalValue.Visible = false;
                    break;
            }
        }

        private void TagRelDocumentEditForm_Load(object sender, EventArgs e)
        {
            Text = _edit.Id == 0
                ? "Добавление значения тега"
                : "Значение тега " + _edit.TagName;
            // Called here as well as from the handler, because a loaded tag raises no TypeOfTag
            // change to pick the editor.
            RefreshEditors();
            tbTagName.Focus();
            BindUi();
        }

        private void BindUi()
        {
            BindingHelper.RebindBindingSource(tagRelDocumentEditBindingSource, _edit);
        }

        private void DoOk()
        {
            var caption = "Ошибка при сохранении значения тега.";
            if (!ValidateEdit()) return;
            // Unbinds without cancel before saving. The finally block rebinds whether the save
            // succeeds or fails.
            UnbindUi(false);
            try
            {
                // On a failed save the error is shown, the UI is rebound and the dialog stays
                // open.
                new TagFactory().SaveTagRel(_edit);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, caption);
                MessageBox.Show(caption + "\n" + exception.Message,
                    "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally { BindUi(); }
            // Reached only after a successful save, because the catch block returns. Setting
            // DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        private bool ValidateEdit()
        {
            var caption = "Проверка данных значения тега";
            if (string.IsNullOrWhiteSpace(_edit.TagName))
            {
                MessageBox.Show("Необходимо выбрать тег.", caption, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                tbTagName.Focus();
                return false;
            }

            // The decimal is parsed again from the visible text, using the same "." rule as
            // StringToDecimal. This way the saved value matches what is shown even if the
            // binding's parse did not succeed.
            if (_edit.TypeOfTag == TagType.DecimalNumber)
            {
                if (string.IsNullOrWhiteSpace(tbTagDecimalValue.Text))
                {
                    MessageBox.Show("Необходимо ввести значение тега.", caption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tbTagDecimalValue.Focus();
                    return false;
                }

                var dtFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
                dtFormat.NumberDecimalSeparator = ".";
                if (decimal.TryParse(tbTagDecimalValue.Text, NumberStyles.Currency, dtFormat,
                        out var val))
                    _edit.TagDecimalValue = val;
                else
                {
                    MessageBox.Show("Значение тега должно быть числом.", caption,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tbTagDecimalValue.Focus();
                    return false;
                }
            }
            else if (_edit.TypeOfTag == TagType.Timestamp)
            {
                if (_edit.TagTimestampValue == null)
                {
                    // A timestamp tag with no date gets the date the picker is showing.
                    _edit.TagTimestampValue = dtpTagValue.Value;
                }
            }

            return true;
        }

        /// <summary>
        /// The cancel flag is false on the save path and true when the form closes.
        /// </summary>
        private void UnbindUi(bool cancel)
        {
            BindingHelper.UnbindBindingSource(tagRelDocumentEditBindingSource, cancel, true);
        }

        private void btnSelectTagDocument_Click(object sender, EventArgs e)
        {
            try
            {
                var frm = new TagDocumentRefListForm(TagDocRefFormOpenMode.Select);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    var selected = frm.SelectedObj;
                    if (selected != null)
                    {
                        // The name box is read-only, so this button is the only way to change the
                        // tag. Its text is set directly so that the chosen name shows at once.
                        tbTagName.Text = selected.TagName;
                        _edit.TagDocumentId = selected.Id;
                        // Assigning the new type lets EditOnPropertyChanged switch editors when
                        // the edit object reports the change.
                        _edit.TypeOfTag = selected.TagType;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening the list or reading the selection is logged and shown
                // as a warning, and the current tag is left as it was.
                var message = string.Format("Ошибка при выборе тега из справочника.");
                _logger.Error(ex, message);
                MessageBox.Show(message + ":\n\n" + ex.Message, @"Выбор тега", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DoOk();
        }

        private void TagRelDocumentEditForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            UnbindUi(true);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void TagRelDocumentEditForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Because of KeyPreview, Enter triggers saving from any control, including the
                // text boxes.
                case Keys.Enter:
                    DoOk();
                    break;
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
            }
        }
    }
}
