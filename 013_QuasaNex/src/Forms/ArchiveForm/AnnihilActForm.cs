/*
 * Creates, edits, annuls and signs an act that lists archive documents to be removed. The
 * constructor stores the mode and the act row, then InitData fills the controls and binds number,
 * basis, flow date and the annulled flag two-way to that row, so the row always holds what the
 * user typed. Accepting validates, saves the row through ArchiveAnnihilActFactory (insert for New,
 * update for Kept) and then calls SaveRootFile, which builds a .docx with GenerateWord and stores
 * it as the root media of the act's document flow. Signing follows the same save path, then signs
 * the root file with a chosen certificate, gets a print form through the Diadoc API, stamps it,
 * and stores the signature (.sgn) and the stamped .pdf. The medias list is the shared record of
 * attached files and is reloaded after each save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using QuasaNex.Core;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.FactArchive;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Domain.Items.ArchiveData;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.DocFlow;
using System.Security.Cryptography.X509Certificates;
using DiadocApiAction;
using Diadoc.Api.Proto;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.DossierForms;
using QuasaNex.Core.PdfStamper;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.Sbis;
using NLog;
using System.Security.Cryptography;
using GostCryptography.Pkcs;
using QuasaNex.Core.Crypto;
using RalleRo.Data.Factories.Subject;

namespace QuasaNex.Forms.ArchiveForm
{
    public partial class AnnihilActForm : Form
    {
        /// <summary>
        /// Fixed at construction: New inserts the act, Kept allows editing and annulment, Annulated
        /// leaves the top panel and the accept button disabled.
        /// </summary>
        private readonly AnnihilActFormMode formMode;
        /// <summary>
        /// The act being shown; controls are bound to its properties, and the factories read it
        /// when saving.
        /// </summary>
        private ArchiveAnnihilActRow AnnihilActRow { get; set; }

        /// <summary> Логгер </summary>
        protected readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Files attached to the act's document flow; stays empty for a new act until SaveRootFile
        /// reloads it, and is searched for the root .docx, existing signatures and the stored .pdf.
        /// </summary>
        List<MediaRow> medias = new List<MediaRow>();

        /// <summary>
        /// InitializeComponent must run before InitData, which writes into the designer's controls.
        /// </summary>
        public AnnihilActForm(AnnihilActFormMode formMode, ArchiveAnnihilActRow annihilActRow)
        {
            InitializeComponent();
            this.formMode = formMode;
            AnnihilActRow = annihilActRow;

            InitData();
        }

        private void InitData() //Инициализация формы
        {
            // Keeps the grid to the single designer column bound to DocName instead of adding one
            // per property of the bound items.
            dataGridViewDocs.AutoGenerateColumns = false;

            // A new act gets the current user as author and the current moment as flow date before
            // any binding is made.
            if (formMode == AnnihilActFormMode.New)
            {
                //Если создается новая
                AnnihilActRow.UserId = SecContext.Obj.CurrentUser.UserId;
                AnnihilActRow.FlowDate = DateTime.Now;

                // The tuple pairs the act id with the ids of the documents chosen for the act.
                var dataList = ArchiveAnnihilActFactory.FetchDocInfo((AnnihilActRow.Id, AnnihilActRow.FlowDocIds));
                // Runs as soon as the form opens in New mode, before the user confirms anything.
                ArchiveAnnihilActFactory.ArchiveStateDoc(dataList.Select(s => s.Id).ToArray());

                // GenerateWord reads DataSource back as List<AnnihilDocInfo>, so the grid source
                // has to be a List of that type.
                dataGridViewDocs.DataSource = dataList.ToList();
                buttonAccept.Text = "Сформировать";
            }
            else
            {
                // For an existing act the stored values are copied into the controls; BindingData
                // then ties the same properties to the row.
                textBoxDescrption.Text = AnnihilActRow.Description;
                textBoxNumber.Text = AnnihilActRow.FlowNumber;
                checkBoxAnnulated.Checked = AnnihilActRow.IsCancel;
                // With no stored cancel date the picker keeps the designer's blank custom format,
                // which IsValid reads as "no date".
                if (AnnihilActRow.CancelDate.HasValue)
                    dateTimePickerCancelDate.Value = AnnihilActRow.CancelDate.Value;

                // Passing null for the document ids fetches the documents already linked to the
                // saved act.
                dataGridViewDocs.DataSource = ArchiveAnnihilActFactory.FetchDocInfo((AnnihilActRow.Id, null));
                buttonAccept.Text = "Сохранить";
            }
            // Bound once the new act has its date: Mono pushes a binding at once, and a null date fails the picker.
            BindingData();

            // UserId is set at 489 for a new act and must be present for a stored one; the author
            // shows as Fio, or the user name when Fio is empty.
            var user = UserFactory.FetchUserInfo(AnnihilActRow.UserId.Value);
                textBoxLastName.Text = string.IsNullOrEmpty(user.Fio)
                    ? user.UserName
                    : user.Fio;

            // With no canceller, id 0 is looked up and the text box is filled only if a user comes
            // back.
            var annulatedUser = UserFactory.FetchUserInfo(AnnihilActRow.CancelUserId ?? 0);
            if (annulatedUser != null)
            {
                textBoxAnnulateUser.Text = string.IsNullOrEmpty(annulatedUser.Fio)
                       ? annulatedUser.UserName
                       : annulatedUser.Fio;
            }

            // The organisation name is shown only when the act has an organisation id.
            if (AnnihilActRow.OrgId.HasValue)
            {
                textBoxOrg.Text = SubjectFactory.GetSubjectName((int)AnnihilActRow.OrgId, true);
            }

            // FlowDate is set at 489 for a new act and comes from the stored row otherwise.
            dateTimePickerFlowDate.Value = AnnihilActRow.FlowDate.Value;

            // Annulment can be edited only for a kept act.
            groupBoxAnnulate.Enabled = formMode == AnnihilActFormMode.Kept;

            // The chained assignment gives the panel and the accept button the same value, false
            // only in Annulated mode.
            panelTop.Enabled = buttonAccept.Enabled = !(formMode == AnnihilActFormMode.Annulated);

            // Existing acts load their files through the document flow id; a new act has no flow
            // yet.
            if (formMode != AnnihilActFormMode.New)
            {
                medias = new MediaFactory().GetMedia(new ArchiveAnnihilActFactory().GetDocFlowId(AnnihilActRow.Id).Value);
            }

            buttonSignature.Enabled = medias.Any(a => Constants.DigSignatureExtention.Contains(a.ContentType.TrimStart(new[] { '.' }).ToLower()));

            buttonView.Enabled = true;

            // This is the final state of the signature button: only a kept act that is not yet
            // signed can be signed.
            buttonSignature.Enabled = formMode == AnnihilActFormMode.Kept && !AnnihilActRow.IsSigned;
            // Once the act is signed, number, flow date and basis can no longer be edited.
            textBoxNumber.Enabled = !AnnihilActRow .IsSigned;
            dateTimePickerFlowDate.Enabled = !AnnihilActRow.IsSigned;
            textBoxDescrption.Enabled = !AnnihilActRow.IsSigned;
        }

        private void BindingData() //Настроить привязку данных
        {
            // InitData runs again from buttonSignature_Click; WinForms throws when a second
            // binding targets the same control property, so old bindings are removed first.
            if (textBoxDescrption.DataBindings.Count > 0)
                textBoxDescrption.DataBindings.Clear();
            if (textBoxNumber.DataBindings.Count > 0)
                textBoxNumber.DataBindings.Clear();
            if (dateTimePickerFlowDate.DataBindings.Count > 0)
                dateTimePickerFlowDate.DataBindings.Clear();
            if (checkBoxAnnulated.DataBindings.Count > 0)
                checkBoxAnnulated.DataBindings.Clear();

            // OnPropertyChanged writes every keystroke into the row, so saving and signing read
            // current values without an explicit push.
            textBoxDescrption.DataBindings.Add(new Binding("Text", AnnihilActRow, "Description", false, DataSourceUpdateMode.OnPropertyChanged));
            textBoxNumber.DataBindings.Add(new Binding("Text", AnnihilActRow, "FlowNumber", false, DataSourceUpdateMode.OnPropertyChanged));
            dateTimePickerFlowDate.DataBindings.Add(new Binding("Value", AnnihilActRow, "FlowDate", false, DataSourceUpdateMode.OnPropertyChanged));
            checkBoxAnnulated.DataBindings.Add(new Binding("Checked", AnnihilActRow, "IsCancel", false, DataSourceUpdateMode.OnPropertyChanged));

        }

        /// <summary>
        /// Saves the act in the way the mode allows and closes the dialog with OK.
        /// </summary>
        private void buttonAccept_Click(object sender, EventArgs e)
        {
            if (!IsValid()) return;

            // Answering No sets DialogResult to None, which keeps the modal form open.
            if (MessageBox.Show(formMode == AnnihilActFormMode.New ? "Сформировать Акт и отметить документы «как удаленные»?" : "Сохранить изменения в Акте?", "Сохранение акта", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (formMode == AnnihilActFormMode.New)
                {
                    // The id returned by the insert is used by SaveRootFile to find the new
                    // document flow.
                    long id = new ArchiveAnnihilActFactory().SetAnnihilAct(AnnihilActRow);
                    SaveRootFile(id);
                }
                else if ((formMode == AnnihilActFormMode.Kept && checkBoxAnnulated.Checked) || (formMode == AnnihilActFormMode.Kept && !AnnihilActRow.IsSigned))
                {
                    // Annulment needs a second confirmation; declining returns with nothing saved
                    // and the form open.
                    if (checkBoxAnnulated.Checked && MessageBox.Show("Вы уверены в том, что хотите аннулировать Акт удаления документов?", "Подтверждение аннулирования Акта", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                    // The canceller is recorded only once; an earlier value is kept.
                    if (checkBoxAnnulated.Checked && !AnnihilActRow.CancelUserId.HasValue)
                        AnnihilActRow.CancelUserId = SecContext.Obj.CurrentUser.UserId;
                    new ArchiveAnnihilActFactory().UpdateAnnihilAct(AnnihilActRow);


                    // The .docx is rebuilt so the stored file shows the updated fields.
                    SaveRootFile(AnnihilActRow.Id);
                }

                DialogResult = DialogResult.OK;
            }
            else
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Inserts the bound row through SetAnnihilAct and returns the id the factory gives back.
        /// </summary>
        private long CreateAct()
        {
            var archFactory = new ArchiveAnnihilActFactory();

            return archFactory.SetAnnihilAct(AnnihilActRow);
        }

        /// <summary>
        /// Builds the act .docx from the current control values; it is added as root when the act
        /// has no root file, or replaces the root of a kept unsigned act, and medias is then
        /// reloaded.
        /// </summary>
        private void SaveRootFile(long archFlowId)
        {
            // The file name carries the act number and the short date, e.g. number 7 gives "Акт
            // удаления документов № 7 от " followed by the flow date in the current culture's
            // short format.
            var annihilMedia = new MediaRow
            {
                ContentType = ".docx",
                DocRoot = true,
                Stream = GenerateWord().ToArray(),
                FileName = $"Акт удаления документов № {AnnihilActRow.FlowNumber} от {AnnihilActRow.FlowDate.Value:d}",
            };

            var archFactory = new ArchiveAnnihilActFactory();

            // No root file yet, which is always so for a new act because medias starts empty;
            // nothing is stored if the act has no document flow.
            if (medias.Count(c => c.DocRoot) == 0)
            {
                var docFlowId = archFactory.GetDocFlowId(archFlowId);

                if (docFlowId != null)
                    new MediaFactory().SetScanMedia(annihilMedia, (long)docFlowId);
            }
            else if (formMode == AnnihilActFormMode.Kept && !AnnihilActRow.IsSigned)
            {
                var docFlowId = archFactory.GetDocFlowId(archFlowId);

                archFactory.UpdateMedia((long)docFlowId, annihilMedia);
            }

            // The list is reloaded only when the row carries a positive id.
            if (AnnihilActRow.Id > 0)
                medias = new MediaFactory().GetMedia(new ArchiveAnnihilActFactory().GetDocFlowId(AnnihilActRow.Id).Value);
        }

        /// <summary>
        /// Валидация формы
        /// </summary>
        /// <returns></returns>
        private bool IsValid()
        {
            // All failed checks are collected and reported in one message box.
            bool isValid = true;
            string msg = string.Empty;

            if (string.IsNullOrEmpty(textBoxNumber.Text))
            {
                // The first message uses assignment; later ones append with +=.
                msg = "Не введен номер акта\n";
                isValid = false;
            }

            if (string.IsNullOrEmpty(textBoxDescrption.Text))
            {
                msg += "Не указано основание для составления акта\n";
                isValid = false;
            }

            // The cancel date counts as missing while the picker still has the blank custom format
            // from the designer.
            if (checkBoxAnnulated.Checked && dateTimePickerCancelDate.Format == DateTimePickerFormat.Custom)
            {
                msg += "Не указана дата аннулирования акта\n";
                isValid = false;
            }

            if (!isValid)
                MessageBox.Show("Не все сведения заполнены:\n" + msg, "Проверка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return isValid;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        //Изменение даты аннулирования
        private void dateTimePickerCancelDate_ValueChanged(object sender, EventArgs e)
        {
            // Maps the picker state to the row: the blank custom format stores null, any other
            // format stores the chosen value.
            var dtp = sender as DateTimePicker;//Источник события даты аннулирования

            if (dtp.Format != DateTimePickerFormat.Custom)
                AnnihilActRow.CancelDate = dtp.Value;
            else
                AnnihilActRow.CancelDate = null;
        }

        private void dataGridViewDocs_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking the header gives row index -1, which is ignored.
            if (e.RowIndex < 0)
                return;

            dataGridViewDocs.Rows[e.RowIndex].Selected = true;
            // The viewer is chosen by flow type; scan, Diadoc and Sbis documents each open their
            // own form, other types open nothing.
            var rowData = (AnnihilDocInfo) dataGridViewDocs.CurrentRow.DataBoundItem;
            if (rowData.FlowType == FlowType.Scan)
                new DossierDocForm(rowData.Id, false).ShowDialog();
            else if (rowData.FlowType == FlowType.Diadoc)
                new DiadocDocForm(rowData.Id, false).ShowDialog();
            else if(rowData.FlowType == FlowType.Sbis)
                new SbisDocForm(rowData.Id).ShowDialog();
        }

        /// <summary>
        /// An unsigned act is shown as a freshly built .docx; a signed act shows its stored .pdf.
        /// </summary>
        private void ViewActDoc()
        {
            if (!IsValid()) return;

            if (!AnnihilActRow.IsSigned)
            {
                GenerateWord().ToArray();
                var tempPath = Path.GetTempPath();
                // A new GUID per view means each click writes a new temporary file.
                var fileName = Guid.NewGuid();
                var filePath = Path.Combine(tempPath, fileName + ".docx");
                File.WriteAllBytes(filePath, GenerateWord().ToArray());
                // The file opens with the program associated with its extension.
                Process.Start(filePath);
            }
            else
            {
                // Content type is compared case-insensitively; if no .pdf is stored, nothing
                // opens.
                var pdf = medias.FirstOrDefault(f => f.ContentType.ToLower() == ".pdf");

                if (pdf != null)
                {
                    // The stored file name is used with invalid characters replaced, so opening the
                    // same act twice overwrites the same temporary file.
                    string fileNamePdf = Path.Combine(Path.GetTempPath(), string.Join("_", pdf.FileName.Split(Path.GetInvalidFileNameChars())));
                    File.WriteAllBytes(fileNamePdf, pdf.Stream);
                    Process.Start(fileNamePdf);
                }
            }
        }

        /// <summary>
        /// Builds the act in memory: centred title, an info table, a sentence with the document
        /// count, signature lines, and an appendix table of the documents.
        /// </summary>
        private MemoryStream GenerateWord()
        {
            var resultStream = new MemoryStream();
            // With autoSave true the package is written into the stream when the using block
            // disposes it, so the stream is complete only after that block.
            using (var wordDocument = WordprocessingDocument.Create(resultStream, WordprocessingDocumentType.Document, true))
            {
                var mainDocumentPart = wordDocument.AddMainDocumentPart();
                mainDocumentPart.Document = new Document();
                Body body = mainDocumentPart.Document.AppendChild(new Body());

                // The title text is the form caption.
                Run run = new Run(new Text(this.Text));
                body.Append(new Paragraph(run) { ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Center } } });

                // Font sizes are in half-points, so 32 is 16 pt; RunProperties is prepended
                // because it must come before the run's text.
                run.PrependChild(new RunProperties(new FontSize() { Val = "32" }));

                var t = new Table();
                // Width 5000 in Pct units is fiftieths of a percent, i.e. the full page width.
                t.AppendChild(new TableProperties(new TableBorders(
                               new BottomBorder() { Val = new EnumValue<DocumentFormat.OpenXml.Wordprocessing.BorderValues>(DocumentFormat.OpenXml.Wordprocessing.BorderValues.Sawtooth), Size = 4U }
                        ),
                       new TableStyle() { Val = "TableGrid" },
                       new TableWidth() { Width = "5000", Type = TableWidthUnitValues.Pct }));
                t.AppendChild(new TableGrid(new GridColumn[] {new GridColumn() { Width = "50" },
                    new GridColumn() { Width = "250" } }));
                body.AppendChild(t);

                // Each row pairs a label's text with the value from its control; cell widths are
                // in twentieths of a point, so 4800 is 240 pt and 19200 is 960 pt.
                t.AppendChild(new TableRow(
                    new TableRowProperties(new TableHeader() { Val = OnOffOnlyValues.On }
                       ),
                    new TableCell(
                         new Paragraph(new Run(new Text(labelNumber.Text)))
                         ) { TableCellProperties = new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "4800" }) },
                    new TableCell(
                         new Paragraph(new Run(new Text(textBoxNumber.Text)))
                        ) { TableCellProperties = new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "19200" }) }));

                t.AppendChild(new TableRow(
                    new TableRowProperties(),
                    new TableCell(
                          new Paragraph(new Run(new Text(labelDate.Text)))
                        ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "4800" }).CloneNode(true) },
                    new TableCell(
                          new Paragraph(new Run(new Text(dateTimePickerFlowDate.Value.ToShortDateString())))
                        ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "19200" }).CloneNode(true) }
                    ));

                t.AppendChild(new TableRow(
                    new TableRowProperties(),
                    new TableCell(
                          new Paragraph(new Run(new Text(labelDescription.Text)))
                        ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "4800" }).CloneNode(true) },
                    new TableCell(
                          new Paragraph(new Run(new Text(textBoxDescrption.Text)))
                        ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "19200" }).CloneNode(true) }
                    ));

                t.AppendChild(new TableRow(
                    new TableRowProperties(),
                    new TableCell(
                          new Paragraph(new Run(new Text(labelOrg.Text)))
                        ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "4800" }).CloneNode(true) },
                    new TableCell(
                          new Paragraph(new Run(new Text(textBoxOrg.Text)))
                        ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "19200" }).CloneNode(true) }
                    ));

                t.AppendChild(new TableRow(
                    new TableRowProperties(),
                     new TableCell(
                          new Paragraph(new Run(new Text(labelUser.Text)))
                        ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "4800" }).CloneNode(true) },
                    new TableCell(
                          new Paragraph(new Run(new Text(textBoxLastName.Text)))
                        ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "19200" }).CloneNode(true) }
                        ));

                // Annulment rows appear only when the act is marked annulled, so the value cell
                // there always reads "Да".
                if (checkBoxAnnulated.Checked)
                {
                    t.AppendChild(new TableRow(
                        new TableRowProperties(),
                          new TableCell(
                                new Paragraph(new Run(new Text(checkBoxAnnulated.Text)))
                               ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "4800" }).CloneNode(true) },
                        new TableCell(
                              new Paragraph(new Run(new Text(checkBoxAnnulated.Checked ? "Да" : "Нет")))
                              ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "19200" }).CloneNode(true) }
                        ));

                    t.AppendChild(new TableRow(
                       new TableRowProperties(),
                       new TableCell(
                             new Paragraph(new Run(new Text(labelAnnulateDate.Text)))
                           ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "4800" }).CloneNode(true) },
                       new TableCell(
                             new Paragraph(new Run(new Text(dateTimePickerCancelDate.Value.ToShortDateString())))
                             ) { TableCellProperties = (TableCellProperties)new TableCellProperties(new TableCellWidth() { Type = TableWidthUnitValues.Dxa, Width = "19200" }).CloneNode(true) }
                       ));
                }

                // The count is the grid row count; AllowUserToAddRows is false, so no empty
                // new-row line adds to it.
                body.Append(new Paragraph(new Run(
                    new Text($"Нижеподписавшимися лицами составлен Акт удаления документов, не подлежащих хранению в количестве - {dataGridViewDocs.Rows.Count}.")))
                {
                    ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Left } }
                });
                // Подписание Акта 
                body.Append(new Paragraph(new Run(
                    new Text("Подписи")))
                {
                    ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Left } }
                });

                // Two blank signature lines separated by breaks, in 12 pt (24 half-points).
                Run printRun = new Run();
                printRun.Append(new Break(), new Break());
                printRun.AppendChild(new Text("-------------------------"));
                printRun.Append(new Break(), new Break());
                printRun.AppendChild(new Text("-------------------------"));
                printRun.Append(new Break());
                printRun.PrependChild(new RunProperties(new FontSize() { Val = "24" }));
                body.Append(new Paragraph(printRun) { ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Left } } });

                // Приложения
                body.Append(new Paragraph(new Run(new Text("Приложение A: Документы, включенные в акт.")))
                {
                    ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Right } }
                });
                // The appendix table spans the full width with borders on every side and between
                // cells.
                Table doct = body.AppendChild(new Table());
                doct.AppendChild(new TableProperties(
                               new TableBorders(
                                   new TopBorder { Val = new EnumValue<DocumentFormat.OpenXml.Wordprocessing.BorderValues>(DocumentFormat.OpenXml.Wordprocessing.BorderValues.Sawtooth), Size = 4 },
                                   new BottomBorder { Val = new EnumValue<DocumentFormat.OpenXml.Wordprocessing.BorderValues>(DocumentFormat.OpenXml.Wordprocessing.BorderValues.Sawtooth), Size = 4 },
                                   new LeftBorder { Val = new EnumValue<DocumentFormat.OpenXml.Wordprocessing.BorderValues>(DocumentFormat.OpenXml.Wordprocessing.BorderValues.Sawtooth), Size = 4 },
                                   new RightBorder { Val = new EnumValue<DocumentFormat.OpenXml.Wordprocessing.BorderValues>(DocumentFormat.OpenXml.Wordprocessing.BorderValues.Sawtooth), Size = 4 },
                                   new InsideHorizontalBorder { Val = new EnumValue<DocumentFormat.OpenXml.Wordprocessing.BorderValues>(DocumentFormat.OpenXml.Wordprocessing.BorderValues.Sawtooth), Size = 4 },
                                   new InsideVerticalBorder { Val = new EnumValue<DocumentFormat.OpenXml.Wordprocessing.BorderValues>(DocumentFormat.OpenXml.Wordprocessing.BorderValues.Sawtooth), Size = 4 }
                               ),
                               new TableStyle() { Val = "TableGrid" },
                               new TableWidth() { Width = "5000", Type = TableWidthUnitValues.Pct }));


                doct.AppendChild(new TableGrid(
                     new GridColumn(),
                     new GridColumn() { Width = "100" },
                     new GridColumn() { Width = "100" }));
                // TableHeader On repeats this header row on every page the table runs onto.
                TableRow trow = new TableRow(new TableRowProperties(new TableHeader() { Val = OnOffOnlyValues.On }));
                TableCell tcell1 = new TableCell(
                    new Paragraph(
                        new Run(
                            new Text("Наименование документа"))
                        )
                    { ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Center } } });

                TableCell tcell2 = new TableCell(
                    new Paragraph(
                        new Run(
                            new Text("Номер документа"))
                        )
                    { ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Center } } });

                TableCell tcell3 = new TableCell(
                    new Paragraph(
                        new Run(
                            new Text("Дата документа"))
                        )
                    { ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Center } } });

                trow.Append(tcell1, tcell2, tcell3);
                doct.AppendChild(trow);

                // The grid source is read as a list; a source of any other type gives null here.
                foreach (AnnihilDocInfo data in dataGridViewDocs.DataSource as List<AnnihilDocInfo>)
                {
                    var dataT = new TableRow();
                    TableCell tcd = new TableCell(
                      new Paragraph(
                        new Run(
                            new Text(data.DocName))));

                    TableCell tcn = new TableCell(
                        new Paragraph(
                          new Run(
                              new Text(data.DocNumber)))
                        { ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Center } } });

                    // DocDate goes into the text node directly, so it must already be a formatted
                    // string.
                    TableCell tcdate = new TableCell(
                        new Paragraph(
                          new Run(
                              new Text(data.DocDate)))
                        { ParagraphProperties = new ParagraphProperties { Justification = new Justification() { Val = JustificationValues.Center } } });

                    dataT.Append(tcd, tcn, tcdate);
                    doct.AppendChild(dataT);
                };

                // Save the document.
                mainDocumentPart.Document.Save();
            }
            // Rewinds so a caller reading the stream gets it from the start.
            resultStream.Position = 0;
            return resultStream;
        }

        private void buttonView_Click(object sender, EventArgs e)
        {
            ViewActDoc();
        }

        /// <summary>
        /// Saves the act, rebuilds its .docx, signs it, and stores the signature and a stamped
        /// print copy.
        /// </summary>
        private void buttonSignature_Click(object sender, EventArgs e)
        {
            try
            {
                // Signing requires the global Sign permission.
                if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.Sign))
                {
                    MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                        "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Any attached file with a signature extension means the act is already signed.
                if (medias.Any(a => Constants.DigSignatureExtention.Contains(a.ContentType.Trim(new[] {'.'})
                    .ToLower())))
                {
                    MessageBox.Show("Содержание Акта уже подписано", "Ошибка при подписании",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!IsValid()) return;

                // A new act is inserted only after the user agrees; declining stops signing.
                if (formMode == AnnihilActFormMode.New)
                {
                    if (MessageBox.Show("Сведения об акте не записаны в БД.\nПодписать и сохранить акт?", "Предупреждение при подписании", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        new ArchiveAnnihilActFactory().SetAnnihilAct(AnnihilActRow);
                    else
                        return;
                }
                else if (formMode == AnnihilActFormMode.Kept && !AnnihilActRow.IsSigned)
                    new ArchiveAnnihilActFactory().UpdateAnnihilAct(AnnihilActRow);

                // Reloads controls and, for a stored act, its files before the root file is
                // written.
                InitData();
                // Writes the root .docx and reloads medias, so the root found below is the file
                // just saved.
                SaveRootFile(AnnihilActRow.Id);

                MediaRow docBase = medias.FirstOrDefault(f => f.DocRoot);

                // Without a root file there is nothing to sign and the method stops quietly.
                if (docBase == null) return;

                X509Certificate2 x509 = CertificateUtils.GetSertificate();

                // No certificate chosen stops signing with nothing stored.
                if (x509 == null) return;

                // The signature is made over the root file bytes.
                byte[] signed = QuasaNex.Core.Crypto.SignLocal.SignByCertificate(docBase.Stream, x509);
                
                // The Diadoc API is initialised only when it has no auth token yet.
                if (string.IsNullOrEmpty(DiadocInstance.CurrentApi.AuthToken))
                {
                    DiadocInstance.CurrentApi.AutoInitDiadoc(false);
                }

                Diadoc.Api.Proto.DocumentType documentType = Diadoc.Api.Proto.DocumentType.Nonformalized;

                // The print form is requested as a nonformalized document; its bytes are in Item2.
                var printFormFile = new DiadocApiAction.ApiCommand.DocumentCommand().GetPrintFile(docBase.Stream, documentType);

                // An empty print form stops signing before any signature file is stored.
                if (printFormFile.Item2.Length==0)
                {
                    MessageBox.Show("Не удалось получить печатную форму файла.\nПовторите попытку позднее.", "Нет печатной формы", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The signature is decoded against the root content as detached CMS and passed to
                // the stamper.
                GostSignedCms newSign  = new GostSignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(docBase.Stream ?? new byte[1]), true);
                newSign.Decode(signed);

                var newHumanSignStamp = 
                    BeatSignStampPdf.AddCommentsToFile_NewPage(printFormFile.Item2,
                        new List<GostSignedCms> { newSign });

                // ".pdf" is added unless the name already ends with it, compared
                // case-insensitively.
                string docName =$"Печатная копия {docBase.FileName}{(docBase.FileName.ToLower().EndsWith(".pdf") ? string.Empty : ".pdf")}";

                long? docFlowId = new ArchiveAnnihilActFactory().GetDocFlowId(AnnihilActRow.Id);

                // The .sgn and the stamped .pdf are stored only when the act has a document flow.
                if (docFlowId != null)
                {
                    var sgnMedia = new MediaRow
                    {
                        ContentType = ".sgn",
                        DocRoot = false,
                        Stream = signed,
                        FileName = $"Акт удаления документов № {AnnihilActRow.FlowNumber} от {AnnihilActRow.FlowDate.Value:d}.sgn",
                    };

                    new MediaFactory().SetScanMedia(sgnMedia, (long)docFlowId);

                    var pdfMedia = new MediaRow
                    {
                        ContentType = ".pdf",
                        DocRoot = false,
                        Stream = newHumanSignStamp,
                        FileName = docName
                    };

                    new MediaFactory().SetScanMedia(pdfMedia, (long)docFlowId);
                }

                // InitData reloads medias with the new files; IsSigned is set after it, so the
                // button is disabled explicitly.
                InitData();
                AnnihilActRow.IsSigned = true;
                buttonSignature.Enabled = false;
                this.Refresh();

                MessageBox.Show("Акт удаления подписан. Печатная форма создана.", "Подписание акта",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any failure is only logged; the user sees no message.
                _logger.Error(ex);
            }
        }
    }
}
