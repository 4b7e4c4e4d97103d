/*
 * Lets the user pick one tag from a reference list and enter one value, then saves that tag and
 * value on every document whose id was passed to the constructor. Choosing a tag sets
 * TagDocumentId and TypeOfTag and shows the matching editor. On OK, ValidateEdit reads that editor
 * into the SetValues tuple, and DoOk builds one TagRelDocumentEdit per id from it and saves each
 * through a single TagFactory. KeyPreview lets Enter confirm and Escape cancel from any control.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Domain.Items.Tag;
using NLog;
using QuasaNex.Domain.Items.Tag.Enums;

namespace QuasaNex.Services.Tag.Forms
{
    public partial class TagRelMultiDocumentEditForm : Form
    {
        /// <summary>
        /// Ids of the documents that get the tag; DoOk saves once per element, so an empty array
        /// saves nothing yet still closes with OK.
        /// </summary>
        readonly long[] docId;

        /// <summary>
        /// Id of the tag chosen in the reference list, copied into every saved TagRelDocumentEdit.
        /// </summary>
        long TagDocumentId { get; set; }
        /// <summary>
        /// Decides which editor RefreshEditors shows and which value ValidateEdit reads and checks.
        /// </summary>
        TagType TypeOfTag { get; set; }

        readonly Logger _logger = LogManager.GetCurrentClassLogger();

        (string TagValue, decimal? TagDecimalValue, DateTime? tagTimestampValue) SetValues = (null, null, null);

        public TagRelMultiDocumentEditForm(long[] docId)
        {
            InitializeComponent();
            // Without KeyPreview the focused text box would get Return and Escape first and the
            // form's KeyDown handler would not run.
            KeyPreview = true;
            this.docId = docId;
        }

        void DecimalToString(object sender, ConvertEventArgs e)
        {
            // Only decimal-to-string conversions with a value are changed; null and other target
            // types pass through as they are.
            if(e.DesiredType != typeof(string) || e.Value == null) return;

            decimal d = (decimal)e.Value;

            // A whole number drops its fraction, e.g. 12.00m becomes "12"; 12.5m keeps its
            // fraction in current-culture formatting.
            e.Value = (d % 1.0m) == decimal.Zero ? d.ToString("F0") : d.ToString();
        }

        void StringToDecimal(object sender, ConvertEventArgs e)
        {
            if(e.DesiredType != typeof(decimal?) || e.Value == null) return;

            var format = (NumberFormatInfo) CultureInfo.CurrentCulture.NumberFormat.Clone();
            // Forces "." as the decimal separator so "12.5" parses as 12.5 even under a culture
            // that uses a comma; if parsing fails, e.Value keeps the original string.
            format.NumberDecimalSeparator = ".";
            if (decimal.TryParse(e.Value.ToString(), NumberStyles.Currency, format, out decimal d))
                e.Value = d;
        }

        void EditOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
        }

        void RefreshEditors()
        {

            // All three editors sit at the same spot on the form, so exactly one is made visible;
            // String and any unlisted type fall back to the plain text box.
            switch (TypeOfTag)
            {
                case TagType.Timestamp:
                    dtpTagValue.Visible = true;
                    tbTagValue.Visible = false;
                    tbTagDecimalValue.Visible = false;
                    break;
                case TagType.Decimal:
                    tbTagDecimalValue.Visible = true;
                    tbTagValue.Visible = false;
                    dtpTagValue.Visible = false;
                    break;
                case TagType.String:
                default:
                    tbTagValue.Visible = true;
                    dtpTagValue.Visible = false;
                    tbTagDecimalValue.Visible = false;
                    break;
            }
        }

        private void  TagRelDocumentEditForm_Load(object sender, EventArgs e)
        {
            
        }

        void BindUi()
        {
        }

        void DoOk()
        {
            string caption = "Ошибка при сохранении значения тега.";

            // ValidateEdit fills SetValues, and the loop below reads only those values, not the
            // editors.
            if (ValidateEdit())
            {
                UnbindUi(false);

                try
                {
                    Cursor = Cursors.WaitCursor;
                    // One factory instance serves every document in the loop.
                    TagFactory factory = new TagFactory();

                    // Documents are saved one at a time; if a save throws, the loop stops and
                    // those already saved are not undone here.
                    foreach (long t in docId)
                    {
                        TagRelDocumentEdit edit = new TagRelDocumentEdit()
                        {
                            DocFlowId = t,
                            TagDocumentId = TagDocumentId,
                            TagName = tbTagName.Text,
                            TypeOfTag = TypeOfTag,
                            TagValue = SetValues.TagValue,
                            TagDecimalValue = SetValues.TagDecimalValue,
                            TagTimestampValue = SetValues.tagTimestampValue
                        };

                        factory.SaveTagRel(edit);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, caption);
                    MessageBox.Show(caption + "\n" + ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    // Runs on success and after the catch's return alike, so the cursor is always
                    // restored.
                    BindUi();
                    Cursor = Cursors.Default;
                }

                // Reached only when every document was saved; after a save error the dialog
                // stays open.
                DialogResult = DialogResult.OK;
            }
        }

        bool ValidateEdit()
        {
            const string caption = "Проверка данных значения тега";

            // Cleared first so values from an earlier failed attempt or another tag type are never
            // saved.
            SetValues = (null, null, null);

            if (string.IsNullOrWhiteSpace(tbTagName.Text.Trim()))
            {
                MessageBox.Show("Необходимо выбрать тег.", caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbTagName.Focus();
                return false;
            }

            if (TypeOfTag == TagType.Decimal)
            {
                if (string.IsNullOrWhiteSpace(tbTagDecimalValue.Text))
                {
                    MessageBox.Show("Необходимо ввести значение тега.", caption, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    tbTagDecimalValue.Focus();
                    return false;
                }
                
                var format = (NumberFormatInfo) CultureInfo.CurrentCulture.NumberFormat.Clone();
                format.NumberDecimalSeparator = ".";
            
                // Same parsing rules as StringToDecimal: "." is the separator, and Currency style
                // also accepts group separators, a sign and the currency symbol.
                if (decimal.TryParse(tbTagDecimalValue.Text, NumberStyles.Currency, format, out decimal d))
                {
                    SetValues.TagDecimalValue = d;
                }
                else
                {
                    MessageBox.Show("Значение тега должно быть числом.", caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tbTagDecimalValue.Focus();
                    return false;
                }
            }
            else if (TypeOfTag == TagType.Timestamp)
            {
                // No empty check is needed because a DateTimePicker always holds a date.
                SetValues.tagTimestampValue = dtpTagValue.Value;
            }
            else if (TypeOfTag == TagType.String)
            {
                // Unlike the tag name check, whitespace-only text counts as a value here.
                if (string.IsNullOrEmpty(tbTagValue.Text))
                {
                    MessageBox.Show("Необходимо ввести значение тега.", caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tbTagValue.Focus();
                    return false;
                }
                
                SetValues.TagValue = tbTagValue.Text;
            }

            return true;
        }

        void UnbindUi(bool cancel)
        {
        }

        private void btnSelectTagDocument_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the reference list in selection mode; if it is cancelled or returns no
                // object, the current tag and editor stay unchanged.
                QuasaNex.Forms.Tag.TagDocumentRefListForm form = new QuasaNex.Forms.Tag.TagDocumentRefListForm(QuasaNex.Forms.Tag.TagDocRefFormOpenMode.Select);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    TagDocumentRefEdit edit = form.SelectedObj;

                    if (edit != null)
                    {
                        tbTagName.Text = edit.TagName;
                        TagDocumentId = edit.Id;
                        TypeOfTag = edit.TagType;

                        RefreshEditors();
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format("Ошибка при выборе тега из справочника.");
                _logger.Error(ex, msg);
                MessageBox.Show(msg + ":\n\n" + ex.Message, "Выбор тега", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DoOk();
        }

        private void TagRelDocumentEditForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Passes true so unbinding is treated as a cancel when the form closes by any route.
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
                case Keys.Return:
                    // Enter runs the same validation and save as the OK button, including its
                    // message boxes.
                    DoOk();
                    break;
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
            }
        }
    }
}
