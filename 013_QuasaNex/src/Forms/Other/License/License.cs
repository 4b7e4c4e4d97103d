/*
 * Shows the program's stored licenses in a grid and lets the user import license files, remove
 * stored licenses and open a license's content. The constructor binds the grid through LicDbInfo.
 * When the database returns no license views, it copies the valid files from the local license
 * folder. Import validates each chosen file, asks the user about duplicates or a still-unused
 * active license, stores the bytes through LicenseFactory and registers the licensee as one of the
 * user's own organizations. The licenseDb list is shared by the grid and by the duplicate checks,
 * and only LicDbInfo replaces it, so within one import batch every file is checked against the
 * state before the batch.
 */
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.License;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Domain.Items.License;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

namespace QuasaNex.Forms.Other.License
{
    public class License : Form
    {
        /// <summary>
        /// Filled only by LicInfo from files on disk. CheckInnerKey iterates it, and while it is
        /// null that check falls into its catch and returns false.
        /// </summary>
        private List<LicenseEntity> licenseEntities;
        /// <summary>
        /// Rows from FetchLicenseView, replaced on every LicDbInfo call. The same list is the
        /// grid's DataSource and the input for the file-name, GUID and active-license checks during
        /// import.
        /// </summary>
        private List<LicenseViewEntity> licenseDb;
        private bool isGridRows;
        /// <summary>
        /// Setting this property also enables or disables the remove button, so assign the property
        /// rather than the field to keep them in step.
        /// </summary>
        private bool IsGridRows
        {
            get
            {
                return this.isGridRows;
            }
            set
            {
                this.isGridRows = value;
                this.toolStripButtonRemove.Enabled = this.isGridRows;
            }
        }

        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        public License()
        {
            InitializeComponent();
            // Must run before LicDbInfo assigns DataSource, so that only the designer columns,
            // matched by DataPropertyName, are shown.
            this.dataGridViewLics.AutoGenerateColumns = false;
            LicDbInfo();
            LicenseFactory licenseFactory = new LicenseFactory();
            // An empty license table triggers a one-time copy from the local folder, and
            // TransferFromLocal rebinds the grid itself.
            if (licenseFactory.FetchLicenseView().Count == 0)
            {
                TransferFromLocal();
            }
        }
        /// <summary>
        /// Also wired to the toolbar add button in InitializeComponent.
        /// </summary>
        private void buttonSetLicense_Click(object sender, EventArgs e)
        {
            LoadLicenseDb();
        }

        /// <summary>
        /// Imports the files chosen in a multi-select dialog one by one. A "No" answer, a failed
        /// validation or an exception moves on to the next file without aborting the batch.
        /// </summary>
        private void LoadLicenseDb()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Выбор лицензионного файла";
            // Starts in the folder remembered from the last successful install, which is written
            // back at the end of the loop body.
            dialog.InitialDirectory = LocalSettings.Instance.LicenseTakeFolder;
            // The first filter entry accepts only names that start with LicB2 and end in .oilic or
            // .xml; the second shows every file.
            dialog.Filter = "Лиц.файлы ПК Б2…|LicB2*.oilic;LicB2*.xml|Все файлы (*.*)|*.*";
            dialog.Multiselect = true;
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                LicenseFactory licenseFactory = new LicenseFactory();
                foreach (string fileName in dialog.FileNames)
                {
                    FileInfo fileInfo = new FileInfo(fileName);
                    try
                    {
                        byte[] bytes = File.ReadAllBytes(fileInfo.FullName);
                        // Преобразуем данные из лицензионного файла в объект.
                        var licView = new Licensing().GetLicenseView(bytes);
                        // Compares bare file names, ignoring folders, so C:\a\LicB2_1.xml and
                        // D:\b\LicB2_1.xml count as the same file. Stored rows with a null
                        // FileName are skipped.
                        if (licenseDb.Any(a => a.FileName != null && new FileInfo(a.FileName).Name == fileInfo.Name))
                        {
                            if (MessageBox.Show($"Лицензионный файл с именем {fileInfo.Name} уже присутствует в списке лицензий на программу.\n\nПродолжить импорт лицензионного файла?",
                                "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                continue;
                            }
                        }
                        // CheckGuid also returns false when the bytes are not loadable XML, so
                        // such a file triggers this GUID prompt too.
                        if (!this.CheckGuid(bytes))
                        {
                            if (MessageBox.Show($"GUID из лицензионного файла {fileInfo.Name} обнаружен в уже установленных лицензиях.\n\nПродолжить импорт лицензионного файла?",
                                "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            {
                                continue;
                            }
                        }
                        // Returns false when the license cannot be parsed, so unreadable content
                        // skips this prompt and is rejected by CheckLicense with its reason.
                        if (CheckExistsActive(bytes, out Guid actLicGuid))
                        {
                            // запрашиваем пользователя на импорт, если имеется активная и не до конца использованая лицензия
                            if (MessageBox.Show($"Импортируемый лицензионный файл с GUID {licView?.LicGuid} может прекратить действие активной и до конца не использовавшей свои лимиты на количество документов лицензии с GUID {actLicGuid}. Рекомендуем выполнить импорт лицензии после окончания лимитов действующей активной лицензии.\n\nПродолжить импорт лицензионного файла?",
                                "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            {
                                continue;
                            }
                        }

                        if (Licensing.CheckLicense(bytes, out string reason))
                        {
                            DocFlowFactory factory = new DocFlowFactory();
                            // The latest load date for the licensee's INN becomes
                            // PrevActivityDate. The grid shows it under the entry-date column, and
                            // a null value is displayed as the column's NullValue text.
                            DateTime? maxLoadDate = factory.GetMaxLoadDate(Licensing.GetOrgInn(bytes));
                            // сохраняем в базу
                            AppLicenseDom license =
                                new AppLicenseDom
                                {
                                    FileName = fileInfo.Name,
                                    Gasolene = bytes,
                                    PrevActivityDate = maxLoadDate
                                };
                            // The returned id lets SetNewOrgFromLicense reread the just-stored
                            // row.
                            int licId = licenseFactory.SetLicense(license);
                            // Exceptions from parsing or subject lookup inside this call reach the
                            // catch below, which then reports an error although the license row is
                            // already saved.
                            SetNewOrgFromLicense(licId);
                            MessageBox.Show($"Лицензия из файла {fileInfo.Name} успешно установлена.",
                                "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show($"Неудача при вводе лицензии из файла {fileInfo.Name}.\n{reason}",
                                "Ошибка ввода лицензии", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            continue;
                        }
                        // Reached only after a successful install, because the failure branch
                        // continues before this line.
                        LocalSettings.Instance.LicenseTakeFolder = fileInfo.DirectoryName;
                    }
                    catch (Exception ex)
                    {
                        // Any read, parse, database or dialog failure for one file is logged and
                        // reported, and the loop proceeds to the next file.
                        this._logger.Error(ex, "Ошибка копирования файла лицензии");
                        MessageBox.Show($"Ошибка при добавлении лицензионного файла. Подробная информация в отчете о работе программы.\r\nСоздание такого отчета см. в «Настройки и сведения».\r\n",
                            "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // The grid and licenseDb are refreshed once after the whole batch, not after each
                // file.
                LicDbInfo();
            }

        }

        /// <summary>
        /// Существует ли активная и до конца не использованая лицензия с другим GUID
        /// </summary>
        /// <param name="licBytes"></param>
        /// <returns></returns>
        private bool CheckExistsActive(byte[] licBytes, out Guid guid)
        {
            // Matches stored licenses that are active, belong to the same INN, have a different
            // GUID and still have room: with MaxDocumentCount 1000 and 400 documents counted, the
            // row matches; with 1000 and 1000 it does not. The query is lazy, so each Count and
            // FirstOrDefault re-runs the filter. A null parse result is turned into an exception,
            // and every exception is logged and yields false with guid left as Guid.Empty.
            bool result = true;
            guid = Guid.Empty;
            try
            {
                var licView = new Licensing().GetLicenseView(licBytes);
                if (licView == null)
                {
                    throw new Exception("Не удалось разобрать содержимое лицензии. Возможно оно повреждено или некорректно.");
                }

                var existActiveNotEmpty = licenseDb
                    .Where(w => w.IsActive && w.Inn == licView.Inn && w.LicGuid != licView.LicGuid)
                    .Where(w => w.MaxDocumentCount > w.DataBaseDocCountInt);
                if (existActiveNotEmpty.Count() > 0)
                {
                    // When several licenses match, only the first one's GUID is reported.
                    guid = existActiveNotEmpty.FirstOrDefault().LicGuid;
                }
                return existActiveNotEmpty.Count() > 0;
            }
            catch (Exception ex)
            {
                this._logger.Error(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Rereads the stored license by id from the full list and returns silently if it is gone.
        /// A licensee with no subject for its INN/KPP is added as a Master subject, with trimmed
        /// INN and KPP and the organization name as both full and short name. An existing
        /// non-Master subject is promoted only when the user answers Yes, and No is the default
        /// button.
        /// </summary>
        private void SetNewOrgFromLicense(int licId)
        {
            SubjectFactory subjectFactory = new SubjectFactory();
            LicenseFactory licenseFactory = new LicenseFactory();
            var lic = licenseFactory.GetLicenseList().FirstOrDefault(f => f.Id == licId);
            if (lic is null)
            {
                return;
            }
            // This parse and the lookup below sit outside the try, so their exceptions propagate
            // to the caller.
            var licInfo = new Licensing().GetLicenseView(lic.Gasolene);
            var subjectRow = subjectFactory.GetSubjectRow(licInfo.Inn, licInfo.Kpp, false);
            try
            {
                if (subjectRow is null)
                {
                    var newSR = new SubjectRow()
                    {
                        Inn = licInfo.Inn.Trim(),
                        Kpp = licInfo.Kpp.Trim(),
                        FullName = licInfo.OrgName,
                        ShortName = licInfo.OrgName,
                        Master = true,
                    };
                    subjectFactory.AddSubject(newSR);
                }
                else
                {
                    if (!subjectRow.Master)
                    {
                        if (MessageBox.Show($"Лицензиат {licInfo.OrgName} ({licInfo.Inn}/{licInfo.Kpp}) найден в списке контрагентов.\nПеренести его в справочник \"Мои организации\"?",
                            "Лицензиат", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            subjectRow.Master = true;
                            subjectFactory.UpdateSubject(subjectRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error(ex);
            }
        }

        /// <summary>
        /// Добавляет наших агентов на основе действующих лицензий
        /// </summary>
        private void SetOrgsFromLicenses()
        {
            var lics = Licensing.GetAccessibleLicenses(null);
            Task.Run(() =>
            {
                var subjectFactory = new SubjectFactory();
                var profileFactory = new ProfileFactory();
                foreach (var lic in lics)
                {
                    var subjectRow = new SubjectRow()
                    {
                        Inn = lic.Inn.Trim(),
                        Kpp = lic.Kpp.Trim(),
                        FullName = lic.OrgName,
                        ShortName = lic.OrgName,
                        Master = true,
                    };
                    int subjectId = subjectFactory.GetSubject(subjectRow, true);
                    // Logs the id for every license, including non-positive ids, for which no
                    // profile is created.
                    this._logger.Info($"Организация из лицензии с ИНН {lic.Inn} и КПП {lic.Kpp} имеет id {subjectId}");
                    if (subjectId > 0)
                    {
                        var profile = profileFactory.GetProfile(lic.Inn.Trim());
                        if (profile is null)
                        {
                            var profileSubject = new ProfileSubject()
                            {
                                Inn = lic.Inn.Trim(),
                                Kpp = lic.Kpp.Trim(),
                                ShortName = lic.OrgName,
                                SubjectId = subjectId,
                            };
                            int profileId = profileFactory.SetProfile(profileSubject);
                            this._logger.Info($"Профиль организации из лицензии с ИНН {lic.Inn} и КПП {lic.Kpp} имеет id {profileId}");
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Copies every valid .oilic or .xml file from Constants.LicenseFolder into the database
        /// without prompts, a PrevActivityDate or organization registration. Files failing
        /// CheckLicense are skipped silently, and exceptions are logged per file.
        /// </summary>
        private void TransferFromLocal()
        {
            // EndsWith here is case-sensitive, so a file ending in .XML is not picked up.
            var files = Directory.GetFiles(Constants.LicenseFolder, "*.*").Where(w => w.EndsWith(".oilic") || w.EndsWith(".xml"));
            LicenseFactory licenseFactory = new LicenseFactory();
            foreach (string f in files)
            {
                FileInfo fileInfo = new FileInfo(f);
                try
                {
                    byte[] bytes = File.ReadAllBytes(fileInfo.FullName);
                    if (Licensing.CheckLicense(bytes, out string _))
                    {
                        AppLicenseDom license = new AppLicenseDom
                        {
                            FileName = fileInfo.Name,
                            Gasolene = bytes,
                        };
                        licenseFactory.SetLicense(license);
                    }
                }
                catch (Exception ex)
                {
                    this._logger.Error(ex, "Ошибка копирования файла лицензии");
                }
            }

            LicDbInfo();
        }

        /// <summary>
        /// Wraps the path-based Licensing.CheckLicense, whose tuple holds success and reason, and
        /// shows the reason in an error box when validation fails.
        /// </summary>
        private bool CheckLicense(string file)
        {
            var result = Licensing.CheckLicense(file);
            if (!result.Item1)
            {
                MessageBox.Show($"Ошибка при проверке файла лицензии {new FileInfo(file).Name}.\n{result.Item2}",
                    "Баланс-2: Архив ЭДО",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result.Item1;
        }

        /// <summary>
        /// Returns true only when, for every entry in licenseEntities, some Key element in the XML
        /// file has exactly that entry's InnerKey. An empty list therefore gives true, while a load
        /// failure or a null list gives false.
        /// </summary>
        private bool CheckInnerKey(string file)
        {
            bool result = true;
            try
            {
                XDocument xdoc = XDocument.Load(file);
                foreach (var item in this.licenseEntities)
                {
                    var xElement = xdoc.Descendants("Key").FirstOrDefault(f => f.Value == item.InnerKey);
                    if (xElement is null)
                    {
                        result = false;
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Parses the bytes as XML and returns false if any Guid element's text equals a stored
        /// LicGuid. Guid.ToString gives lowercase "D" format, and the comparison is exact, so an
        /// uppercase GUID in the file would not match. Content that is not valid XML also returns
        /// false.
        /// </summary>
        private bool CheckGuid(byte[] licence)
        {
            bool result = true;
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(licence))
                {
                    XDocument xdoc = XDocument.Load(memoryStream);
                    foreach (var item in this.licenseDb)
                    {
                        var xElement = xdoc.Descendants("Guid").FirstOrDefault(f => f.Value == item.LicGuid.ToString());
                        if (xElement != null)
                        {
                            result = false;
                        }
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Binds the grid to licenses parsed from disk by the obsolete GetLicenses instead of the
        /// database view.
        /// </summary>
        private void LicInfo()
        {
            this.listBoxLic.Items.Clear();

            this.licenseEntities = GetLicenses();
            this.IsGridRows = this.dataGridViewLics.Rows.Count >= 0;
            this.dataGridViewLics.DataSource = this.licenseEntities;
        }

        /// <summary>
        /// idx is a one-based row number, and 0 means no reselection. After RemoveDbLicense passes
        /// row index 3, the decrement gives 2, so the row above the removed one becomes current.
        /// </summary>
        private void LicDbInfo(int idx = 0)
        {
            this.listBoxLic.Items.Clear();

            var factory = new LicenseFactory();
            licenseDb = factory.FetchLicenseView();

            // Together with the designer's wrap mode, this lets rows grow to fit multi-line text.
            this.dataGridViewLics.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewLics.DataSource = licenseDb;
            try
            {
                idx--;
                if (idx >= 0 && idx < this.dataGridViewLics.Rows.Count)
                {
                    // CurrentCell must be a visible cell, so the first visible column is used.
                    // Selection errors are swallowed by the empty catch below.
                    var col = this.dataGridViewLics.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index;
                    if (col >= 0)
                    {
                        this.dataGridViewLics.CurrentCell = this.dataGridViewLics.Rows[idx].Cells[col];
                    }
                }
            }
            catch { }

            // Runs after the rebind so that the remove button reflects the new row count.
            this.IsGridRows = this.dataGridViewLics.Rows.Count > 0;
        }

        [Obsolete("Использовался при хранении лицензий на диске.")]
        private List<LicenseEntity> GetLicenses()
        {
            var result = new List<LicenseEntity>();
            string[] files = Directory.GetFiles(Constants.LicenseFolder, "LicB2*.*");
            foreach (string file in files)
            {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        LicenseEntity lic = new LicenseEntity()
                        {
                            FileName = file,
                        };
                        XDocument xdoc = XDocument.Load(fs);
                        // Searches the whole tree first; the fallback checks only the single
                        // RegCard/Products element.
                        var product = xdoc.Root.Descendants("Product").FirstOrDefault(f => f.Element("ProductCode2") != null && f.Element("ProductCode2").Value == "B2_EdSafeKeep");
                        if (product is null)
                        {
                            product = xdoc.Root.Element("RegCard")?.Element("Products");
                            if (product is null || product?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                            {
                                continue;
                            }
                        }
                        if (DateTime.TryParse(product.Element("To")?.Value, out DateTime dd))
                        {
                            lic.ExpireDate = dd;
                        }
                        else
                        {
                            continue;
                        }
                        var productKeys = product.Element("ProductKeys");
                        if (productKeys == null)
                        {
                            continue;
                        }
                        // True only when the first child with that key name has non-empty text. A
                        // missing child gives null, and null > 0 evaluates to false.
                        lic.IsKey = (productKeys.Elements().FirstOrDefault(f => f.Name == "DiadocApiKey")?.Value.Length > 0);
                        lic.IsDiadoc = (product?.Element("dDiadoc")?.Value == "1");
                        var cD = product.Element("countDoc");
                        lic.MaxDocumentCount = cD != null ? int.Parse(cD?.Value) : 0;

                        var rootCompany = xdoc.Root.Descendants("Company").FirstOrDefault();
                        lic.InnerKey = rootCompany?.Element("RegData")?.Element("Key")?.Value;
                        lic.Display = $"Общая лицензия для {rootCompany?.Element("Name")?.Value} " +
                                        $"{rootCompany?.Element("RegData")?.Element("INN")?.Value}/" +
                                        $"{rootCompany?.Element("RegData")?.Element("KPP")?.Value}";
                        // The license is still active on its To date itself: a To date equal to
                        // today gives true.
                        lic.IsActive = dd >= DateTime.Today;
                        result.Add(lic);
                    }
                    catch (Exception ex)
                    {
                        this._logger.Error(ex, "Ошибка просмотра файла лицензии");
                    }
                }
            }
            return result;
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            RemoveDbLicense();
        }

        /// <summary>
        /// The selection query is lazy, so rows are re-enumerated from the current grid selection
        /// in the count, the prompt and the delete loop. After deletion, the grid is rebound with
        /// the first selected row's index as LicDbInfo's one-based position. An exception stops
        /// further deletions and skips the refresh.
        /// </summary>
        private void RemoveDbLicense()
        {
            var selects = this.dataGridViewLics.SelectedRows?.Cast<DataGridViewRow>();
            var rows = selects.Select(s => s.DataBoundItem as LicenseViewEntity);
            string displayValue = rows.Count() > 1 ? "удалить выделенные лицензии" : $"удалить лицензию \"{rows.FirstOrDefault()?.Display}\"";
            if (MessageBox.Show($"Вы действительно хотите {displayValue}\n из списка лицензий?",
                "Удаление лицензий", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)

            {
                try
                {
                    foreach (var row in rows)
                    {
                        var factory = new LicenseFactory();
                        factory.RemoveLicense(row.Id);
                    }
                    int idx = selects.FirstOrDefault().Index;

                    this.LicDbInfo(idx);
                }
                catch (Exception ex)
                {
                    this._logger.Error(ex);
                }

            }
        }

        /// <summary>
        /// Active rows get green text in the status column only. Inactive rows get red text on a
        /// grey background in every column. The status check relies on the column name "colStatus".
        /// </summary>
        private void dataGridViewLics_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var row = this.dataGridViewLics.Rows[e.RowIndex].DataBoundItem as LicenseViewEntity;
            if (row is object)
            {
                if (row.IsActive)
                {
                    if (this.dataGridViewLics.Columns[e.ColumnIndex].Name == "colStatus")
                    {
                        e.CellStyle.ForeColor = Color.Green;
                    }
                }
                else
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.BackColor = Color.Gainsboro;
                }
            }
        }

        /// <summary>
        /// Offers the menu only when the right-clicked row is part of the selection. A new menu is
        /// built each time and shown directly at the cursor rather than assigned to the event's
        /// ContextMenuStrip property.
        /// </summary>
        private void dataGridViewLics_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            if (!(sender is DataGridView grid))
                return;
            int[] selectIndexes = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToArray();

            if (!selectIndexes.Contains(e.RowIndex))
                return;

            ContextMenuStrip cms = new ContextMenuStrip();
            cms.Items.Add(new ToolStripMenuItem("Регистрационная карта лицензии", null, this.ExportViewOnClick));

            // Menu text switches between singular and plural by the selection count.
            string text = (selectIndexes.Count() == 1 ? "Удаление лицензии в Б2: Архив ЭДО" : "Удаление выделенных лицензий в Б2: Архив ЭДО");
            cms.Items.Add(new ToolStripMenuItem(text, null, this.DeleteOnClick));

            // PointToClient converts the cursor to grid coordinates, which is what Show with a
            // control argument expects despite the variable name.
            Point screenPoint = grid.PointToClient(Cursor.Position);
            cms.Show(grid, screenPoint);

        }

        private void ExportViewOnClick(object sender, EventArgs e)
        {
            this.ExportView();
        }

        private void DeleteOnClick(object sender, EventArgs e)
        {
            this.RemoveDbLicense();
        }

        private void dataGridViewLics_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveDbLicense();
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.ExportView();
        }

        /// <summary>
        /// Writes the stored bytes of the current row's license to the system temp folder under its
        /// stored file name, overwriting any file of that name, and opens it with the shell's
        /// associated program. A missing current row or license ends in the generic error message.
        /// </summary>
        private void ExportView()
        {
            try
            {
                var row = this.dataGridViewLics.CurrentRow.DataBoundItem as LicenseViewEntity;
                var lic = new LicenseFactory().GetLicenseList().FirstOrDefault(f => f.Id == row.Id);

                string tempFile = Path.Combine(Path.GetTempPath(), lic.FileName);
                File.WriteAllBytes(tempFile, lic.Gasolene);

                ProcessStartInfo psi = new ProcessStartInfo(tempFile)
                {
                    UseShellExecute = true
                };
                Process.Start(psi);
            }
            catch (Exception)
            {
                MessageBox.Show($"Не удалось отобразить лицензию", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// CreateDirectory does nothing when the folder already exists, so the returned path can be
        /// used at once. ExportView writes to the temp root, not to this folder.
        /// </summary>
        private string GetAppTempFolder()
        {
            string tempFolder = Path.Combine(Path.GetTempPath(), "MyAppTemp");
            Directory.CreateDirectory(tempFolder);
            return tempFolder;
        }

        /// <summary>
        /// Deletes files in the application temp folder last written more than an hour ago.
        /// Per-file failures are ignored so that one locked file does not stop the rest.
        /// </summary>
        private void CleanOldTempFiles()
        {
            try
            {
                var files = Directory.GetFiles(GetAppTempFolder());
                foreach (var f in files)
                {
                    if (System.IO.File.GetLastWriteTime(f) < DateTime.Now.AddHours(-1))
                    {
                        try
                        {
                            System.IO.File.Delete(f);
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Designer container released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Cleared on every reload; the designer fills it with placeholder lines.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxLic;
        private System.Windows.Forms.Label labelLicEnabled;
        private System.Windows.Forms.Button buttonSetLicense;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
        private System.Windows.Forms.DataGridView dataGridViewLics;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Label labelKeyInfo;
        private System.Windows.Forms.ToolStripButton toolStripButtonOutside;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Its Name is compared in CellFormatting, so renaming it stops the green status color.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDateStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnterDate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnIsScan;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCryptoPro;
        /// <summary>
        /// Bound to DocumentCount; its neighbor ColumnDocCount is bound to DataBaseDocCount.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMaxDocCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDocCount;

        /// <summary>
        /// Disposes designer components only on explicit disposal, then lets the base form release
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires events: both the add button and the toolbar add button call
        /// buttonSetLicense_Click. The grid is read-only, selects full rows and disallows user row
        /// deletion, so the Delete key reaches the KeyDown handler instead.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(License));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.listBoxLic = new System.Windows.Forms.ListBox();
            this.labelLicEnabled = new System.Windows.Forms.Label();
            this.buttonSetLicense = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonOutside = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.dataGridViewLics = new System.Windows.Forms.DataGridView();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.labelKeyInfo = new System.Windows.Forms.Label();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDateStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnterDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnIsScan = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnCryptoPro = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMaxDocCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDocCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLics)).BeginInit();
            this.panelInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxLic
            // 
            this.listBoxLic.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.listBoxLic.FormattingEnabled = true;
            this.listBoxLic.Items.AddRange(new object[] {
            "СТрока1",
            "Строка2"});
            this.listBoxLic.Location = new System.Drawing.Point(15, 109);
            this.listBoxLic.Name = "listBoxLic";
            this.listBoxLic.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxLic.Size = new System.Drawing.Size(724, 43);
            this.listBoxLic.TabIndex = 7;
            // 
            // labelLicEnabled
            // 
            this.labelLicEnabled.AutoSize = true;
            this.labelLicEnabled.Location = new System.Drawing.Point(12, 93);
            this.labelLicEnabled.Name = "labelLicEnabled";
            this.labelLicEnabled.Size = new System.Drawing.Size(118, 13);
            this.labelLicEnabled.TabIndex = 6;
            this.labelLicEnabled.Text = "Доступные лицензии:";
            // 
            // buttonSetLicense
            // 
            this.buttonSetLicense.Location = new System.Drawing.Point(15, 163);
            this.buttonSetLicense.Name = "buttonSetLicense";
            this.buttonSetLicense.Size = new System.Drawing.Size(155, 29);
            this.buttonSetLicense.TabIndex = 5;
            this.buttonSetLicense.Text = "Установить лицензию";
            this.buttonSetLicense.UseVisualStyleBackColor = true;
            this.buttonSetLicense.Click += new System.EventHandler(this.buttonSetLicense_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 444);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1338, 22);
            this.statusStrip1.TabIndex = 8;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAdd,
            this.toolStripButtonRemove,
            this.toolStripSeparator1,
            this.toolStripButtonOutside,
            this.toolStripSeparator2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1338, 54);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAdd
            // 
            this.toolStripButtonAdd.Image = global::QuasaNex.Properties.Resources.Add_32x32;
            this.toolStripButtonAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new System.Drawing.Size(122, 51);
            this.toolStripButtonAdd.Text = "Добавить лицензию";
            this.toolStripButtonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonAdd.ToolTipText = "Добавить один или несколько лицензионных файлов ";
            this.toolStripButtonAdd.Click += new System.EventHandler(this.buttonSetLicense_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.Image = global::QuasaNex.Properties.Resources.Delete_32x32;
            this.toolStripButtonRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new System.Drawing.Size(55, 51);
            this.toolStripButtonRemove.Text = "Удалить";
            this.toolStripButtonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRemove.ToolTipText = "Удаление лицензий";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 54);
            // 
            // toolStripButtonOutside
            // 
            this.toolStripButtonOutside.Image = global::QuasaNex.Properties.Resources.Checklist_file_history_list_icon32x32;
            this.toolStripButtonOutside.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonOutside.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOutside.Name = "toolStripButtonOutside";
            this.toolStripButtonOutside.Size = new System.Drawing.Size(121, 51);
            this.toolStripButtonOutside.Text = "Рег. карта лицензии";
            this.toolStripButtonOutside.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonOutside.ToolTipText = "Формирование печатной формы Регистрационной карты лицензии";
            this.toolStripButtonOutside.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 54);
            // 
            // dataGridViewLics
            // 
            this.dataGridViewLics.AllowUserToAddRows = false;
            this.dataGridViewLics.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLics.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewLics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLics.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStatus,
            this.colDisplay,
            this.ColumnDateStart,
            this.Column6,
            this.ColumnEnterDate,
            this.Column2,
            this.Column5,
            this.Column3,
            this.ColumnIsScan,
            this.columnCryptoPro,
            this.ColumnMaxDocCount,
            this.ColumnDocCount});
            this.dataGridViewLics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewLics.Location = new System.Drawing.Point(0, 90);
            this.dataGridViewLics.Name = "dataGridViewLics";
            this.dataGridViewLics.ReadOnly = true;
            this.dataGridViewLics.RowHeadersWidth = 21;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLics.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewLics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewLics.Size = new System.Drawing.Size(1338, 354);
            this.dataGridViewLics.TabIndex = 10;
            this.dataGridViewLics.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dataGridViewLics_CellContextMenuStripNeeded);
            this.dataGridViewLics.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewLics_CellFormatting);
            this.dataGridViewLics.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewLics_KeyDown);
            // 
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.SystemColors.Info;
            this.panelInfo.Controls.Add(this.labelKeyInfo);
            this.panelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInfo.Location = new System.Drawing.Point(0, 54);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(1338, 36);
            this.panelInfo.TabIndex = 12;
            // 
            // labelKeyInfo
            // 
            this.labelKeyInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelKeyInfo.Location = new System.Drawing.Point(0, 0);
            this.labelKeyInfo.Name = "labelKeyInfo";
            this.labelKeyInfo.Size = new System.Drawing.Size(1338, 36);
            this.labelKeyInfo.TabIndex = 12;
            this.labelKeyInfo.Text = resources.GetString("labelKeyInfo.Text");
            this.labelKeyInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // colStatus
            // 
            this.colStatus.DataPropertyName = "Status";
            this.colStatus.HeaderText = "Статус лицензии";
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colStatus.Width = 120;
            // 
            // colDisplay
            // 
            this.colDisplay.DataPropertyName = "Display";
            this.colDisplay.HeaderText = "Доступные лицензии";
            this.colDisplay.Name = "colDisplay";
            this.colDisplay.ReadOnly = true;
            this.colDisplay.Width = 284;
            // 
            // ColumnDateStart
            // 
            this.ColumnDateStart.DataPropertyName = "BeginDate";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnDateStart.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnDateStart.HeaderText = "Дата начала действия";
            this.ColumnDateStart.Name = "ColumnDateStart";
            this.ColumnDateStart.ReadOnly = true;
            this.ColumnDateStart.Width = 90;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "ExpireDate";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column6.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column6.HeaderText = "Дата окончания действия";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 90;
            // 
            // ColumnEnterDate
            // 
            this.ColumnEnterDate.DataPropertyName = "PrevActivityDate";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.NullValue = "Не указан";
            this.ColumnEnterDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnEnterDate.HeaderText = "Дата ввода лицензии";
            this.ColumnEnterDate.Name = "ColumnEnterDate";
            this.ColumnEnterDate.ReadOnly = true;
            this.ColumnEnterDate.Width = 90;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "IsDiadoc";
            this.Column2.HeaderText = "Документы из Диадок";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column2.Width = 80;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "IsKey";
            this.Column5.HeaderText = "Ключ API Диадок в лицензии";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 70;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "IsSbis";
            this.Column3.HeaderText = "Документы из СБИС (Saby Docs)";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column3.Width = 70;
            // 
            // ColumnIsScan
            // 
            this.ColumnIsScan.DataPropertyName = "IsScan";
            this.ColumnIsScan.HeaderText = "Загружать документы с диска";
            this.ColumnIsScan.Name = "ColumnIsScan";
            this.ColumnIsScan.ReadOnly = true;
            this.ColumnIsScan.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnIsScan.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnIsScan.Width = 70;
            // 
            // columnCryptoPro
            // 
            this.columnCryptoPro.DataPropertyName = "ViewCryptoProArchiveCount";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.columnCryptoPro.DefaultCellStyle = dataGridViewCellStyle6;
            this.columnCryptoPro.HeaderText = "Количество эл.подписей, доступных для продления в КриптоПро Архив";
            this.columnCryptoPro.Name = "columnCryptoPro";
            this.columnCryptoPro.ReadOnly = true;
            this.columnCryptoPro.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnCryptoPro.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnCryptoPro.Width = 140;
            // 
            // ColumnMaxDocCount
            // 
            this.ColumnMaxDocCount.DataPropertyName = "DocumentCount";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnMaxDocCount.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnMaxDocCount.HeaderText = "Максимальное количество новых документов для добавления в архив";
            this.ColumnMaxDocCount.Name = "ColumnMaxDocCount";
            this.ColumnMaxDocCount.ReadOnly = true;
            this.ColumnMaxDocCount.Width = 120;
            // 
            // ColumnDocCount
            // 
            this.ColumnDocCount.DataPropertyName = "DataBaseDocCount";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnDocCount.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnDocCount.HeaderText = "Остаток новых документов для добавления в архив";
            this.ColumnDocCount.Name = "ColumnDocCount";
            this.ColumnDocCount.ReadOnly = true;
            this.ColumnDocCount.Width = 120;
            // 
            // License
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1338, 466);
            this.Controls.Add(this.dataGridViewLics);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.listBoxLic);
            this.Controls.Add(this.labelLicEnabled);
            this.Controls.Add(this.buttonSetLicense);
            this.MinimizeBox = false;
            this.Name = "License";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Доступные лицензии на программу";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLics)).EndInit();
            this.panelInfo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Row model for licenses parsed from disk files by GetLicenses and bound by LicInfo.
        /// </summary>
        public class LicenseEntity
        {
            public string FileName { get; set; }
            public DateTime ExpireDate { get; set; }
            public bool IsKey { get; set; }
            public bool IsDiadoc { get; set; }
            public bool IsSbis { get; set; }
            public bool IsScan { get; set; }
            public int MaxDocumentCount { get; set; }
            public string InnerKey { get; set; }
            public string Display { get; set; }
            public bool IsActive { get; set; }
            /// <summary>
            /// Derived only from IsActive, for the status column bound to the Status property.
            /// </summary>
            public string Status => this.IsActive ? "Активна" : "Срок действия истек";
        }
    }
}
