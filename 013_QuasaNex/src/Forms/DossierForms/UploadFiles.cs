/*
 * A Windows Forms dialog that gathers files from a file dialog, a folder, zip archives or
 * drag-and-drop into ListFilesToLoad, shows them in a grid and uploads them to the database,
 * either all as one document or each as its own document. ListFilesToLoad is the shared state:
 * every add, remove or upload edits it and then calls RefreshFilesToLoadGrid, which rebinds the
 * grid and re-applies automatic root marking and attribute presets. The owner (OrgId) and
 * counteragent (_counterId) come from saved settings in Init, from the organization pickers, or
 * from recognized XML files. VerifyDossier gates the upload paths, and after an upload the chosen
 * owner and counteragent are written back to LocalSettings.
 */
using NLog;
using RalleRo.Data.Factories.License;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Forms.MessageForm;
using QuasaNex.Core.Helpers;
using QuasaNex.DossierForms;
using QuasaNex.Forms.DossierForms.Upload;
using QuasaNex.NsiForms;
using QuasaNex.Properties;
using QuasaNex.UserActivity.Logger;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactDossier;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.Department;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.License;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Load;
using QuasaNex.Domain.Items.Security.Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QuasaNex.Forms.DossierForms
{
	public class UploadFiles : Form
	{
		/// <summary>
		/// Backing field for DcInfo. It holds a DCInfo.b2l file found beside added files.
		/// LoadAllInOne reads that file to fill document attributes.
		/// </summary>
		private FileInfo dcInfo;

		internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

		private int? orgId;

		/// <summary>
		/// The single list behind the grid. Sorting replaces the instance, so every change is
		/// followed by RefreshFilesToLoadGrid, which binds the current list again.
		/// </summary>
		private List<FileToLoad> ListFilesToLoad { get; set; } = new List<FileToLoad>();


		/// <summary>
		/// Recreated on every refresh. PreviewFile and the checkbox click read its Current item, so
		/// they always see the latest binding.
		/// </summary>
		private BindingSource BindSource = new BindingSource();

		/// <summary>
		/// The setter keeps the indicator label in step with whether a file is held. The value is
		/// cleared when the list empties and after each upload started from buttonDo.
		/// </summary>
		FileInfo DcInfo
		{
			get
			{
				return dcInfo;
			}
			set
			{
				dcInfo = value;
				labelIsDcinfo.Visible = dcInfo != null;
			}
		}

		/// <summary>
		/// Created empty in Init and read only for the count in the LoadLotFiles log line.
		/// </summary>
		private List<string> Files { get; set; }

		/// <summary>
		/// Set in LoadLotFiles to the full form of the FolderPath setting.
		/// </summary>
		private string RootFolder { get; set; }

		/// <summary>
		/// Loaded once in Init, ordered by ShortName.
		/// </summary>
		private List<SubjectRow> Masters  { get; set; }

		private List<SubjectRow> CounterAgents { get; set; }

		/// <summary>
		/// The owner organization id. Assigning a positive value immediately runs GetLicWarnings,
		/// which may show a dialog. Null, 0 or negative values skip that check.
		/// </summary>
		public int? OrgId
		{
			get
			{
				return orgId;
			}
			private set
			{
				orgId = value;
				int? num = orgId;
				int num2 = 0;
				// For null, GetValueOrDefault gives 0, so the comparison fails before HasValue
				// matters. For example, 7 triggers the check, while null and 0 do not.
				if (num.GetValueOrDefault() > num2 && num.HasValue)
				{
					GetLicWarnings(orgId);
				}
			}
		}

		/// <summary>
		/// The counteragent id. It is 0 after Init when no subject is found, and null after the
		/// Delete key in tbCounter.
		/// </summary>
		public int? _counterId { get; private set; }

		/// <summary>
		/// Set to load.DossierId after a batch load, or to the new scan id after a single-document
		/// load.
		/// </summary>
		public long LastloadScanId { get; private set; }

		/// <summary>
		/// Licenses fetched once in Init. GetLicWarnings and CheckMaxDocCount search them by the
		/// owner's INN.
		/// </summary>
		private List<LicenseScheme> Lics { get; set; }

		/// <summary>
		/// Sorted by Name and bound as comboBoxDocType's data source. Because of that, an index
		/// into DocTypes equals a combo index, which several methods rely on.
		/// </summary>
		private List<GeneralDocType> DocTypes { get; set; }

		/// <summary>
		/// Controls must exist before Init runs, because Init writes into them.
		/// </summary>
		public UploadFiles()
		{
			InitializeComponent();
			Init();
		}

		/// <summary>
		/// Loads reference data and restores the last owner. It then fills the combos with
		/// defaults: the second source item, the "Неизвестный…" doc type and the first direction.
		/// </summary>
		private void Init()
		{
			// Lics must be filled before OrgId is assigned below, because the OrgId setter calls
			// GetLicWarnings, which reads Lics.
			Lics = Licensing.GetAccessibleLicenses(null);
			Files = new List<string>();
			SubjectFactory subjectFactory = new SubjectFactory();
			Masters = subjectFactory.GetMasterSubjectList().OrderBy((SubjectRow o) => o.ShortName).ToList();
			SubjectFactory subjectFactory2 = new SubjectFactory();
			// Assigning the saved owner here can already show license warnings for it.
			OrgId = LocalSettings.Instance.LastOrgChoice;
			// If the saved id matches no subject, the owner is reset to 0, which VerifyDossier
			// reports as "owner not chosen".
			SubjectRow subjectRow = subjectFactory2.GetSubjectList(new int[] { OrgId.Value }, true).FirstOrDefault();
			if (subjectRow is null)
			{
				OrgId = 0;
			}
			else
			{
				tbSender.Text = subjectRow.ShortName;
			}
			// The counteragent starts at 0. The name box is filled only if a subject with id 0
			// exists.
			_counterId = 0;
			SubjectRow subjectRow2 = subjectFactory2.GetSubjectList(new int[] { _counterId.Value }, true).FirstOrDefault();
			if (subjectRow2 is null)
			{
				_counterId = 0;
			}
			else
			{
				tbCounter.Text = subjectRow2.ShortName;
			}
			dgvFilesToLoad.AutoGenerateColumns = false;
			// Index 1 is the second source item, "Документ на диске", rather than the scan-copy
			// item.
			comboBoxType.SelectedIndex = 1;
			DocTypes = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().OrderBy((GeneralDocType o) => o.Name).ToList();
			comboBoxDocType.DataSource = DocTypes;
			comboBoxDocType.DisplayMember = "Name";
			// If no type name starts with "Неизвестный", FirstOrDefault gives null and IndexOf
			// gives -1. No type is then selected, and VerifyDossier will complain.
			int selectedIndex = DocTypes.IndexOf(DocTypes.FirstOrDefault((GeneralDocType f) => f.Name.StartsWith("Неизвестный")));
			comboBoxDocType.SelectedIndex = selectedIndex;
			checkBoxRecognizeBmpText.Checked = LocalSettings.Instance.RecognizeBmpText;
			// Index 0 is the "Не определен" direction.
			comboBoxDirection.SelectedIndex = 0;
			checkBoxExtractInfo.Checked = LocalSettings.Instance.ExtractDocumentInfo;
			GetDepData();
			Refresh();
		}

		/// <summary>
		/// Reloads departments for the current owner and leaves none selected. Upload code maps
		/// index -1 to a null department id.
		/// </summary>
		private void GetDepData()
		{
			// OrgId.Value requires a non-null owner. The callers are Init, after the owner is set,
			// and btnSelectOrg_Click, only when it HasValue.
			comboBoxDepart.DataSource = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new int[] { OrgId.Value });
			comboBoxDepart.DisplayMember = "Name";
			comboBoxDepart.ValueMember = "Id";
			comboBoxDepart.SelectedIndex = -1;
		}

		private async void buttonLoadDisk_ClickAsync(object sender, EventArgs e)
		{
			await LoadLotFiles();
		}

		/// <summary>
		/// Each-file-as-its-own-document mode. It checks for an empty list, asks for confirmation,
		/// flags files whose hash already exists and validates the form. It then disables the UI,
		/// hands the ToLoad rows to LoadScans.LoadingAsync, reports the result and drops saved
		/// rows.
		/// </summary>
		private async Task LoadLotFiles()
		{
			if (ListFilesToLoad.Count == 0)
			{
				MessageBox.Show("Не выбрано файлов для загрузки.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// The confirmation is skipped when the NotViewInfoMessages setting is on.
			if (!LocalSettings.Instance.NotViewInfoMessages && MessageBox.Show("Вы выбрали \"загрузить каждый файл как отдельный документ\".\nПеред данной операцией Вы можете удалить или добавить в список файлы.\nВыполнить групповую загрузку?", "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
			{
				return;
			}
			// Duplicates are flagged before validation and outside the try block below. An
			// exception from AllreadyLoadedInBase therefore reaches the caller; buttonDo_Click
			// catches it.
			ListFilesToLoad.ForEach(delegate (FileToLoad fe)
			{
				if (AllreadyLoadedInBase(fe))
				{
					fe.ToLoad = false;
					fe.LoadState = "Файл уже загружался в БД в составе другого документа.";
				}
			});
			if (VerifyDossier())
			{
				SuspendUI();
				try
				{
					_logger.Info($"Начата загрузка в БД {Files.Count() } файлов");
					// Every listed row gets the source index, including rows that will not be
					// loaded.
					ListFilesToLoad.ForEach(delegate (FileToLoad fe)
					{
						fe.ScanDocumentType = (byte)comboBoxType.SelectedIndex;
					});
					RootFolder = new DirectoryInfo(LocalSettings.GetValue("FolderPath")).FullName;
					LoadScans load = new LoadScans();
					// Progress<T> captures the UI context, so this callback runs on the UI thread
					// and may touch the grid. Matching on ToLoad keeps excluded rows' states
					// unchanged.
					Progress<UploadFileProgress> pr = new Progress<UploadFileProgress>(delegate (UploadFileProgress prgrs)
					{
						FileToLoad fileToLoad = ListFilesToLoad.FirstOrDefault((FileToLoad f) => f.FullPath == prgrs.FullPath && f.ToLoad);
						if (fileToLoad != null)
						{
							fileToLoad.LoadState = prgrs.LoadState;
							RefreshFilesToLoadGrid();
						}
					});
					// Index -1 (no department) becomes a null department id.
					int? deptId = (comboBoxDepart.SelectedIndex < 0) ? null : ((int?)comboBoxDepart.SelectedValue);
					// Only rows still marked ToLoad are sent. Item2 of the returned tuple is used
					// as the number saved.
					int num = (await load.LoadingAsync(pr, (from w in ListFilesToLoad
															where w.ToLoad
															select w).ToList(), OrgId.Value, _counterId, (ScanDocumentType)comboBoxType.SelectedIndex, ((GeneralDocType)comboBoxDocType.Items[comboBoxDocType.SelectedIndex]).Id, (ScanDocumentDirection)comboBoxDirection.SelectedIndex, deptId)).Item2;
					// Failures are counted against the whole list. For example, 5 listed rows with
					// 2 excluded and 3 saved report 2 failures.
					int num2 = ListFilesToLoad.Count - num;
					if (!LocalSettings.Instance.NotViewInfoMessages)
					{
						MessageBox.Show($"Загрузка файлов завершена.\nЗагружено в БД: {num}{((num2 == 0) ? string.Empty : ("\nНеудач при загрузке: " + num2.ToString()))}", "Загрузка файлов", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					LastloadScanId = load.DossierId;
					LocalSettings.Instance.LastOrgChoice = OrgId.GetValueOrDefault();
					LocalSettings.Instance.LastCounteragentChoice = _counterId.GetValueOrDefault();
					// Saved rows leave the list. Failed or excluded rows stay, with their state
					// visible.
					ListFilesToLoad.RemoveAll((FileToLoad f) => f.LoadState == "Сохранен в БД");
					RefreshFilesToLoadGrid();
				}
				catch (Exception exception)
				{
					_logger.Error(exception);
					MessageBox.Show("Ошибка при загрузке файлов.\n" + exception.Message, "Ошибка загрузки", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				finally
				{
					// Runs even after an exception, so the controls are always re-enabled.
					ResumeUI();
				}
			}
		}

		private void ResumeUI()
		{
			ChangeControlState(true);
		}

		private void SuspendUI()
		{
			ChangeControlState(false);
		}

		/// <summary>
		/// The chained assignments give all five buttons and the property group the same Enabled
		/// value. buttonDo and the mode radios are not affected.
		/// </summary>
		private void ChangeControlState(bool flag)
		{
			bool flag2 = flag;
			Button button = btnAddFile;
			Button button2 = btnAddFolder;
			Button button3 = btnRemove;
			Button button4 = btnClear;
			Button button5 = btnClose;
			GroupBox groupBox = groupBoxDocProperty;
			bool flag3 = (button.Enabled = flag2);
			flag3 = (button2.Enabled = flag3);
			flag3 = (button3.Enabled = flag3);
			flag3 = (button4.Enabled = flag3);
			flag3 = (button5.Enabled = flag3);
			groupBox.Enabled = flag3;
		}

		/// <summary>
		/// Collects every problem into one message instead of stopping at the first, and returns
		/// false if any were found.
		/// </summary>
		private bool VerifyDossier()
		{
			string text = string.Empty;
			if (!OrgId.HasValue || OrgId == 0)
			{
				text += "Не выбран владелец документов.\n";
			}
			if (comboBoxType.SelectedIndex < 0)
			{
				text += "Не выбран источник документа.\n";
			}
			if (comboBoxDocType.SelectedIndex < 0)
			{
				text += "Не выбрано значение типа документа.\n";
			}
			if (comboBoxDirection.SelectedIndex < 0)
			{
				text += "Не выбрано направление обмена документами.\n";
			}
			// Lifted == on two int? values gives true when both are null as well as when both are
			// equal. So owner 5 with counteragent 5, and null with null, both add this message.
			bool? flag = OrgId == _counterId;
			if (flag.GetValueOrDefault() && flag.HasValue)
			{
				text += "Владелец документа и контрагент совпадают.\n";
			}
			if (!string.IsNullOrEmpty(text))
			{
				MessageBox.Show(text, "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Shared by btnAddFile and buttonAddZip. The sender selects zip mode, which means single
		/// selection, a zip filter and extraction.
		/// </summary>
		private void buttonChoiceFile_Click(object sender, EventArgs e)
		{
			// Starts in the last used folder, or in the user's Documents folder when none is
			// saved.
			string text = (string.IsNullOrEmpty(LocalSettings.Instance.FolderPath) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : LocalSettings.Instance.FolderPath);
			bool flag = sender == buttonAddZip;
			OpenFileDialog openFileDialog = new OpenFileDialog
			{
				Multiselect = !flag,
				Title = "Выберите файлы для загрузки",
				InitialDirectory = text
			};
			if (flag)
			{
				openFileDialog.Filter = "Zip файлы (*.zip)|*.zip|Все файлы (*.*)|*.*";
			}
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string[] array = openFileDialog.FileNames;
				// Each chosen archive is unpacked next to itself into a folder named after it. The
				// extracted paths are appended to the selection.
				if (flag && openFileDialog.FileNames.Any((string f) => Path.GetExtension(f).Equals(".zip", StringComparison.OrdinalIgnoreCase)))
				{
					IEnumerable<string> enumerable = openFileDialog.FileNames.Where((string w) => Path.GetExtension(w).Equals(".zip", StringComparison.OrdinalIgnoreCase));
					try
					{
						foreach (string text2 in enumerable)
						{
							// Removing the extension text turns C:\in\pack.zip into the folder
							// C:\in\pack.
							DirectoryInfo dir = Directory.CreateDirectory(Path.GetFullPath(text2).Replace(Path.GetExtension(text2), string.Empty));
							byte[] memo = File.ReadAllBytes(text2);
							string[] array2 = ReadZip(dir, memo).ToArray();
							array = array.Concat(array2).ToArray();
						}
					}
					catch (IOException ex)
					{
						_logger.Error(ex);
						MessageBox.Show("Ошибка распаковки файла. Подробнее в отчете о работе программы.", "Ошибка распаковки файла", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					catch (Exception ex2)
					{
						_logger.Error(ex2);
						MessageBox.Show("Ошибка распаковки файла. Подробнее в отчете о работе программы.", "Ошибка распаковки файла", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				// The folder of the first path is used both for the DCInfo lookup and as the
				// remembered FolderPath. In zip mode that is the archive's own folder.
				string text3 = array.FirstOrDefault();
				text = ((text3 == null) ? text : new FileInfo(text3).DirectoryName);
				// .b2l files are never listed. In zip mode the archives themselves are also
				// dropped, leaving only their extracted contents.
				array = (from f in array
						 where !Path.GetExtension(f).Equals(".b2l", StringComparison.OrdinalIgnoreCase)
						 select f).ToArray();
				if (flag)
				{
					array = (from f in array
							 where !Path.GetExtension(f).Equals(".zip", StringComparison.OrdinalIgnoreCase)
							 select f).ToArray();
				}
				// A DCInfo.b2l is adopted only when none is held yet. The first one found stays
				// until the list empties or an upload finishes.
				string text4 = Directory.GetFiles(text, "DCInfo.b2l").FirstOrDefault();
				if (DcInfo is null && text4 != null)
				{
					DcInfo = new FileInfo(text4);
				}
				array.ToList().ForEach(delegate (string path)
				{
					// Paths already in the list are skipped by exact string comparison.
					if (!ListFilesToLoad.Any((FileToLoad f) => f.FullPath == path))
					{
						string[] array3 = path.Split(new char[] { '\\' });
						// A file is a root when its name starts with ON_NSCHFDOPPR or
						// ON_NKORSCHFDOPPR, ends in xml and does not contain "МЧД". The next check
						// adds the ON_NSCHFDOPPOK and ON_NKORSCHFDOPPOK prefixes, compared in
						// upper case. For example, ON_NSCHFDOPPOK_1.XML becomes a root.
						bool flag2 = array3.LastOrDefault((string l) => (l.StartsWith("ON_NSCHFDOPPR") || l.StartsWith("ON_NKORSCHFDOPPR")) && ((l.Split(new char[] { '.' }).LastOrDefault()?.ToLower() == "xml") ? true : false) && !l.ToUpper().Contains("МЧД")) != null;
						if (array3.LastOrDefault() != null && array3.LastOrDefault().ToUpper().EndsWith(".XML") && (array3.LastOrDefault().ToUpper().StartsWith("ON_NSCHFDOPPOK") || array3.LastOrDefault().ToUpper().StartsWith("ON_NKORSCHFDOPPOK")) && !array3.LastOrDefault().ToUpper().Contains("МЧД"))
						{
							flag2 = true;
						}
						ListFilesToLoad.Add(new FileToLoad
						{
							FullPath = path,
							ToLoad = true,
							IsRoot = (flag2 ? true : false)
						});
						// A root XML is parsed at once. Recognized owner, counteragent, type and
						// direction overwrite the form's current selections.
						if (flag2)
						{
							HandleAttributeXml(path);
						}
					}
				});
				// Exclusions are applied before sorting. The sort puts roots first, then orders by
				// display name, and produces a new list instance.
				CheckExclusion();
				ListFilesToLoad = (from o in ListFilesToLoad
								   orderby o.IsRoot descending, o.DisplayFileName
								   select o).ToList();
				RefreshFilesToLoadGrid();
				LocalSettings.Instance.FolderPath = text;
			}
		}

		/// <summary>
		/// Unpacks an archive held in memory into dir and returns the written file paths. Nested
		/// zips are unpacked recursively into a subfolder named after the nested archive's file
		/// name, for example dir\inner.zip\.
		/// </summary>
		private static List<string> ReadZip(DirectoryInfo dir, byte[] memo)
		{
			List<string> list = new List<string>();
			// Entry names without the archive's UTF-8 flag are decoded with code page 866.
			ZipArchive zipArchive = new ZipArchive(new MemoryStream(memo), ZipArchiveMode.Read, leaveOpen: true, Encoding.GetEncoding("CP866"));
			foreach (ZipArchiveEntry entry in zipArchive.Entries)
			{
				// Each entry is read fully into memory before its extension is checked.
				byte[] file = entry.Open().ToByteArray(entry.Length);
				if (Path.GetExtension(entry.Name).Equals(".zip", StringComparison.OrdinalIgnoreCase))
				{
					DirectoryInfo dir2 = Directory.CreateDirectory(GetExtractionPath(dir, entry.Name));
					list.AddRange(ReadZip(dir2, file));
					continue;
				}
				// Recreates the entry's folder path under dir. A file standing where that folder
				// must go is deleted first.
				string directoryName = Path.GetDirectoryName(entry.FullName);
				string text = GetExtractionPath(dir, directoryName);
				if (!Directory.Exists(text))
				{
					if (File.Exists(text))
					{
						File.Delete(text);
					}
					Directory.CreateDirectory(text);
				}
				// Directory entries have an empty Name. Only their folder is created, and nothing
				// is added to the result.
				if (!string.IsNullOrEmpty(entry.Name))
				{
					string text2 = GetExtractionPath(dir, directoryName, entry.Name);
					File.WriteAllBytes(text2, file);
					list.Add(text2);
				}
			}
			return list;
		}

		/// <summary>
		/// Combines parts under dir and rejects any result outside dir. The trailing separator
		/// added to both sides stops C:\out\ from being matched by C:\outer\. For example, a part
		/// of ..\x throws IOException, which buttonChoiceFile_Click catches.
		/// </summary>
		private static string GetExtractionPath(DirectoryInfo dir, params string[] parts)
		{
			string basePath = Path.GetFullPath(dir.FullName).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(Path.Combine(new string[] { dir.FullName }.Concat(parts).ToArray()));
			if (!(fullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
			{
				throw new IOException("Элемент архива указывает за пределы папки распаковки: " + string.Join("\\", parts));
			}
			return fullPath;
		}

		/// <summary>
		/// Marks files that match the user's exclusion patterns as not to load, with a reason shown
		/// in the grid. Files with a zip or WellarenExtention extension are removed from the list
		/// altogether.
		/// </summary>
		private void CheckExclusion()
		{
			// Exclusion patterns come from local settings and are matched case-insensitively by
			// lowering both sides.
			FileExclusionList fileExclusionList = LocalSettings.GetFileExclusionList();
			List<string> list = new List<string>();
			string[] array = new string[1] { "zip" };
			array = array.Concat(Constants.WellarenExtention).ToArray();
			foreach (FileToLoad item in ListFilesToLoad)
			{
				try
				{
					// The \\?\ prefix lets FileInfo accept paths longer than the classic Windows
					// limit.
					string name = new FileInfo("\\\\?\\" + item.FullPath).Name;
					foreach (FileExclusion item2 in fileExclusionList)
					{
						if (PatternMatcher.StrictMatchPattern(item2.FileExclusionProp.ToLower(), name.ToLower()))
						{
							item.ToLoad = false;
							item.LoadState = "Совпадение со списком исключений к загрузке";
							// The first matching pattern decides. Later patterns are not checked.
							break;
						}
					}
					if (array.Any((string a) => Path.GetExtension(name).TrimStart(new char[] { '.' }).Equals(a, StringComparison.OrdinalIgnoreCase)))
					{
						list.Add(name);
					}
				}
				catch (Exception exception)
				{
					// A failure on one file is logged and the loop moves on to the next.
					_logger.Error(exception, "Ошибка при выполнении функции CheckExclusion");
				}
			}
			// Removal happens after the loop, because removing from a list during foreach throws.
			// For each collected name, only the first row with that display name is removed.
			list.ForEach(delegate (string fe)
			{
				FileToLoad fileToLoad = ListFilesToLoad.FirstOrDefault((FileToLoad f) => f.DisplayFileName == fe);
				if (fileToLoad != null)
				{
					ListFilesToLoad.Remove(fileToLoad);
				}
			});
		}

		/// <summary>
		/// Binds a fresh BindingSource over the current list, then applies automatic presets.
		/// Because it runs after every change, FNS or SFR presets overwrite manual direction, type
		/// and counteragent choices while matching files are listed.
		/// </summary>
		private void RefreshFilesToLoadGrid()
		{
			BindSource = new BindingSource();
			// The handler is attached before DataSource is set, so the binding's ListChanged
			// enables or disables the action buttons.
			BindSource.ListChanged += BindSource_ListChanged;
			BindSource.DataSource = ListFilesToLoad;
			dgvFilesToLoad.DataSource = BindSource;
			if (ListFilesToLoad.Count == 0)
			{
				DcInfo = null;
			}
			// Any signature file, or more than 2 files, forces the source back to index 1.
			if (ListFilesToLoad.Any((FileToLoad a) => Constants.DigSignatureExtention.Contains(a.FileExt)) || ListFilesToLoad.Count > 2)
			{
				comboBoxType.SelectedIndex = 1;
			}
			// FNS report files are those whose display name starts with a non-empty second element
			// of a FnsDocData.KndDocument value and that are not signature files. They are marked
			// as roots.
			IEnumerable<FileToLoad> enumerable = ListFilesToLoad.Where((FileToLoad w) => FnsDocData.KndDocument.Values.Select<(string, string), string>(((string, string) s) => s.Item2).Any((string a) => a != string.Empty && w.DisplayFileName.StartsWith(a) && !Constants.DigSignatureExtention.Contains(w.FileExt.TrimStart(new char[] { '.' }).ToLower())));
			foreach (FileToLoad item in enumerable)
			{
				item.IsRoot = true;
			}
			// SFR report files are those whose name starts with "ПФР_", contains "_ЕФС-1_" and is
			// not a signature file.
			IEnumerable<FileToLoad> enumerable2 = ListFilesToLoad.Where((FileToLoad w) => w.DisplayFileName.StartsWith("ПФР_") && w.DisplayFileName.Contains("_ЕФС-1_") && !Constants.DigSignatureExtention.Contains(w.FileExt.TrimStart(new char[] { '.' }).ToLower()));
			foreach (FileToLoad item2 in enumerable2)
			{
				item2.IsRoot = true;
			}
			// FNS detection takes precedence over SFR. It sets direction index 2 ("Исходящий"),
			// the FNS doc type if it exists, and the "ФНС РФ" subject as counteragent if it is
			// found.
			if (enumerable.Count() > 0)
			{
				comboBoxDirection.SelectedIndex = 2;
				int num = DocTypes.IndexOf(DocTypes.FirstOrDefault((GeneralDocType f) => f.Name == "Отчетность в ФНС РФ"));
				if (num > -1)
				{
					comboBoxDocType.SelectedIndex = num;
				}
				SubjectRow subjectRowByName = new SubjectFactory().GetSubjectRowByName("ФНС РФ");
				if (subjectRowByName != null)
				{
					tbCounter.Text = subjectRowByName.ShortName;
					_counterId = subjectRowByName.Id;
				}
			}
			else if (enumerable2.Count() > 0)
			{
				comboBoxType.SelectedIndex = 1;
				comboBoxDirection.SelectedIndex = 2;
				int num2 = DocTypes.IndexOf(DocTypes.FirstOrDefault((GeneralDocType f) => f.Name == "Отчетность в СФР"));
				if (num2 > -1)
				{
					comboBoxDocType.SelectedIndex = num2;
				}
				SubjectRow subjectRowByName2 = new SubjectFactory().GetSubjectRowByName("СФР");
				if (subjectRowByName2 != null)
				{
					tbCounter.Text = subjectRowByName2.ShortName;
					_counterId = subjectRowByName2.Id;
				}
			}
			lbTotal.Text = $"Всего файлов в списке: {ListFilesToLoad.Count}";
		}

		private void BindSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			BindingSource bindingSource = sender as BindingSource;
			// The three action buttons are enabled only while the bound list has rows.
			buttonAllInOne.Enabled = buttonSelectedInOne.Enabled = buttonForEach.Enabled = bindingSource.Count > 0;
		}

		private void buttonClear_Click(object sender, EventArgs e)
		{
			ListFilesToLoad.Clear();
			RefreshFilesToLoadGrid();
		}

		private void radioButtonFolder_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Reacts only to the root checkbox column. CommitEdit pushes the new checkbox value into
		/// IsRoot before the row is read.
		/// </summary>
		private void dgvFilesToLoad_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex != 0)
			{
				return;
			}
			(sender as DataGridView).CommitEdit(DataGridViewDataErrorContexts.Commit);
			FileToLoad fileToLoad = (FileToLoad)BindSource.Current;
			// Marking a UPD-style XML as root re-reads it and refreshes owner, counteragent, type
			// and direction.
			if (fileToLoad.IsRoot && (fileToLoad.DisplayFileName.StartsWith("ON_NSCHFDOPPR") || fileToLoad.DisplayFileName.StartsWith("ON_NKORSCHFDOPPR")) && fileToLoad.FileExt.ToLower() == "xml")
			{
				HandleAttributeXml(fileToLoad.FullPath);
			}
		}

		/// <summary>
		/// Parses an XML's attributes and copies them into the form. Owner and counteragent change
		/// only when a matching subject exists. Assigning OrgId can show license warnings.
		/// </summary>
		private void HandleAttributeXml(string fullPath)
		{
			RecogDocInfo recogDocInfo = UploadFileHelper.DocumentInfo(File.ReadAllBytes(fullPath));
			if (recogDocInfo is null)
			{
				return;
			}
			SubjectFactory subjectFactory = new SubjectFactory();
			SubjectRow subjectRow = recogDocInfo.OrgId.HasValue ? subjectFactory.GetSubjectList(new int[] { recogDocInfo.OrgId.Value }, true).FirstOrDefault() : null;
			if (subjectRow != null)
			{
				tbSender.Text = subjectRow.ShortName;
				OrgId = subjectRow.Id;
			}
			SubjectRow subjectRow2 = recogDocInfo.CounterId.HasValue ? subjectFactory.GetSubjectList(new int[] { recogDocInfo.CounterId.Value }, true).FirstOrDefault() : null;
			if (subjectRow2 != null)
			{
				tbCounter.Text = subjectRow2.ShortName;
				_counterId = subjectRow2.Id;
			}
			// The type is set unconditionally. If the recognized type is not in DocTypes,
			// FindIndex gives -1 and the selection is cleared.
			comboBoxDocType.SelectedIndex = DocTypes.FindIndex((GeneralDocType f) => f.Id == recogDocInfo.DocTypeId);
			// The recognized direction's enum value is used directly as the combo index.
			comboBoxDirection.SelectedIndex = (int)recogDocInfo.Direction;
			Refresh();
		}

		/// <summary>
		/// Adds a folder's files, including subfolders when checkBoxSubFolder is checked. Errors
		/// during enumeration, such as denied access, are shown in a message box.
		/// </summary>
		private void btnAddFolder_Click(object sender, EventArgs e)
		{
			string text = (string.IsNullOrEmpty(LocalSettings.Instance.FolderPath) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : LocalSettings.Instance.FolderPath);
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
			{
				Description = "Выберите папку для загрузки",
				SelectedPath = text
			};
			try
			{
				if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
				{
					SearchOption searchOption = (checkBoxSubFolder.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
					string[] array = (from f in Directory.GetFiles(folderBrowserDialog.SelectedPath, "*", searchOption)
									  where !Path.GetExtension(f).Equals(".b2l", StringComparison.OrdinalIgnoreCase)
									  select f).ToArray();
					// DCInfo.b2l is looked for only in the chosen folder itself, not in its
					// subfolders.
					string text2 = Directory.GetFiles(folderBrowserDialog.SelectedPath, "DCInfo.b2l").FirstOrDefault();
					if (DcInfo is null && text2 != null)
					{
						DcInfo = new FileInfo(text2);
					}
					string[] array2 = array;
					foreach (string text3 in array2)
					{
						if (ListFilesToLoad.Any((FileToLoad f) => f.FullPath == text3))
						{
							continue;
						}
						// FileHelper.IsUpd decides root status from the path. Roots are parsed at
						// once, as in buttonChoiceFile_Click.
						bool flag = FileHelper.IsUpd(text3, true);
						FileToLoad fileToLoad = new FileToLoad
						{
							FullPath = text3,
							ToLoad = true,
							IsRoot = (flag ? true : false)
						};
						if (flag)
						{
							HandleAttributeXml(text3);
						}
						FileInfo fileInfo = new FileInfo(text3);
						if (folderBrowserDialog.SelectedPath != fileInfo.DirectoryName)
						{
							// Files in subfolders show the chosen folder's name plus the relative
							// path. For example, choosing C:\in with C:\in\sub\a.pdf shows
							// "in\sub".
							fileToLoad.DisplayFileDirectory = new DirectoryInfo(folderBrowserDialog.SelectedPath).Name + fileInfo.DirectoryName.Replace(folderBrowserDialog.SelectedPath, string.Empty);
						}
						ListFilesToLoad.Add(fileToLoad);
					}
					CheckExclusion();
					ListFilesToLoad = (from o in ListFilesToLoad
									   orderby o.IsRoot descending, o.DisplayFileName
									   select o).ToList();
					RefreshFilesToLoadGrid();
					LocalSettings.Instance.FolderPath = folderBrowserDialog.SelectedPath;
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, "Ошибка открытия папки", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Removes the selected grid rows after a confirmation. With no rows selected there is no
		/// prompt, nothing is removed and the grid is only refreshed.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			int count = dgvFilesToLoad.SelectedRows.Count;
			if (count > 0 && MessageBox.Show($"Вы уверены, что хотите удалить {count} файлов из списка загрузки?", "Удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			List<FileToLoad> list = new List<FileToLoad>();
			foreach (DataGridViewRow selectedRow in dgvFilesToLoad.SelectedRows)
			{
				if (selectedRow.DataBoundItem is FileToLoad item)
				{
					list.Add(item);
				}
			}
			if (list != null && list.Any())
			{
				foreach (FileToLoad item2 in list)
				{
					ListFilesToLoad.Remove(item2);
				}
			}
			RefreshFilesToLoadGrid();
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			RefreshFilesToLoadGrid();
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Opens the organization picker positioned on the current owner. Departments are reloaded
		/// only when an owner came back, because GetDepData needs OrgId.Value.
		/// </summary>
		private void btnSelectOrg_Click(object sender, EventArgs e)
		{
			OrganizationForm organizationForm = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
			if (OrgId.HasValue)
			{
				organizationForm.Seek(OrgId.Value, OrgFormOpenMode.SelectOrg);
			}
			if (organizationForm.ShowDialog() == DialogResult.OK)
			{
				tbSender.Text = organizationForm.SelectedOrgName;
				OrgId = organizationForm.SelectedOrgId;
				if (OrgId.HasValue)
				{
					GetDepData();
				}
			}
		}

		private void btnSelectCounter_Click(object sender, EventArgs e)
		{
			OrganizationForm organizationForm = new OrganizationForm(OrgFormOpenMode.SelectCounter, "Выбор контрагента из справочника", false);
			if (_counterId.HasValue)
			{
				organizationForm.Seek(_counterId.Value, OrgFormOpenMode.None);
			}
			if (organizationForm.ShowDialog() == DialogResult.OK)
			{
				tbCounter.Text = organizationForm.SelectedOrgName;
				_counterId = organizationForm.SelectedOrgId;
			}
		}

		/// <summary>
		/// The owner box is read-only, so the Delete key is how the owner is cleared. A null owner
		/// is then rejected by VerifyDossier.
		/// </summary>
		private void tbSender_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				OrgId = null;
				tbSender.Text = string.Empty;
			}
		}

		private void tbCounter_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				_counterId = null;
				tbCounter.Text = string.Empty;
			}
		}

		private void toolStripSplitButtonLoad_Click(object sender, EventArgs e)
		{
			(sender as ToolStripSplitButton).ShowDropDown();
		}

		/// <summary>
		/// Opens the document form for the current row. The row leaves the list whatever the dialog
		/// result, and removing through the BindingSource also removes it from ListFilesToLoad.
		/// </summary>
		private void toolStripMenuItemOneDoc_Click(object sender, EventArgs e)
		{
			if (dgvFilesToLoad.DataSource is null)
			{
				return;
			}
			if (!VerifyDossier())
			{
				return;
			}
			FileToLoad fileToLoad = (FileToLoad)((BindingSource)dgvFilesToLoad.DataSource).Current;
			if (new DossierDocForm(fileToLoad.FullPath, OrgId, _counterId, (ScanDocumentType)comboBoxType.SelectedIndex, ((GeneralDocType)comboBoxDocType.Items[comboBoxDocType.SelectedIndex]).Id, (ScanDocumentDirection)comboBoxDirection.SelectedIndex).ShowDialog() == DialogResult.OK)
			{
				fileToLoad.LoadState = "Сохранен в БД";
			}
			((BindingSource)dgvFilesToLoad.DataSource).Remove(fileToLoad);
			RefreshFilesToLoadGrid();
		}

		private async void toolStripMenuItemFolderDoc_Click(object sender, EventArgs e)
		{
			await LoadAllInOne();
		}

		/// <summary>
		/// All-files-as-one-document mode. It resolves the master file and creates the document row
		/// first, to get an id. It then loads the ToLoad files into that document, refines the
		/// attributes from FNS or SFR data, UPD XML, DCInfo.b2l or extracted text, and updates the
		/// row.
		/// </summary>
		private async Task LoadAllInOne()
		{
			// EndEdit commits a pending checkbox edit, so IsRoot is current before it is tested.
			dgvFilesToLoad.EndEdit();
			// With several files at least one root is required. A single file is made the root
			// automatically.
			if (!ListFilesToLoad.Any((FileToLoad a) => a.IsRoot) && ListFilesToLoad.Count > 1)
			{
				MessageBox.Show("Необходимо отметить основной файл документа.", "Загрузка документа", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if (ListFilesToLoad.Count == 1)
			{
				ListFilesToLoad.FirstOrDefault().IsRoot = true;
			}
			IEnumerable<FileToLoad> enumerable = from w in ListFilesToLoad
												 where w.IsRoot
												 select w;
			// Each root already stored by hash asks for confirmation. The default button is No,
			// and choosing it aborts the whole load.
			foreach (FileToLoad item in (from w in enumerable
										 where w.IsRoot
										 select w).ToList())
			{
				if (AllreadyLoadedInBase(item) && MessageBox.Show("Файл " + item.DisplayFileName + " уже загружался ранее в БД.\n\nВсе равно продолжить?", "Проверка", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					return;
				}
			}
			// The master is the first root whose name FileHelper.IsUpd accepts, otherwise the
			// first root.
			FileToLoad masterFile = enumerable.FirstOrDefault((FileToLoad f) => FileHelper.IsUpd(f.DisplayFileName, false)) ?? enumerable.FirstOrDefault();
			FileInfo masterFileInfo = new FileInfo(masterFile.FullPath);
			// The top folder feeds the prompt text, the document name when there are several
			// files, and scanFlow.RootFolder.
			string topFolderName = DetectTopFolder();
			string text = ((ListFilesToLoad.Count == 1) ? ("Файл " + masterFileInfo.Name + " будет загружен как документ.\n\nПродолжить?") : ("Все файлы из папки " + topFolderName + "\nбудут загружены как один документ.\n\nПродолжить?"));
			if (!LocalSettings.Instance.NotViewInfoMessages && MessageBox.Show(text, "Загрузка документа", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			masterFile.IsMaster = true;
			ScanFlowFactory fact = new ScanFlowFactory();
			// Starting attributes come from the form. The date is today, until a parser below
			// supplies another.
			ScanFlowRow newScanFlow = new ScanFlowRow
			{
				ScanType = (byte)comboBoxType.SelectedIndex,
				OrganizationId = OrgId,
				CounteragentId = _counterId,
				Name = ((ListFilesToLoad.Count == 1) ? masterFileInfo.Name : new DirectoryInfo(topFolderName).Name),
				DocDate = DateTime.Today,
				DocTypeId = ((GeneralDocType)comboBoxDocType.Items[comboBoxDocType.SelectedIndex]).Id,
				Direction = (ScanDocumentDirection)comboBoxDirection.SelectedIndex,
				DepartamentId = ((comboBoxDepart.SelectedIndex < 0) ? null : ((int?)comboBoxDepart.SelectedValue))
			};
			// For an FNS report, the counteragent becomes the "ФНС РФ" subject when it is found.
			// The direction becomes outbound, the date the parsed document date or now, and the
			// name and type come from the report when present.
			FnsDocData fnsDocData = XmlFnsPfrExtract.ParseFnsDoc(File.ReadAllBytes(masterFileInfo.FullName));
			if (fnsDocData != null && !string.IsNullOrEmpty(fnsDocData.Knd))
			{
				bool parsed = DateTime.TryParse(fnsDocData.DocDate, out var result);
				int? genDocTypeIdByName = DocTypes.FirstOrDefault((GeneralDocType f) => f.Name == "Отчетность в ФНС РФ")?.Id;
				SubjectRow subjectRowByName = new SubjectFactory().GetSubjectRowByName("ФНС РФ");
				newScanFlow.CounteragentId = ((subjectRowByName != null) ? new int?(subjectRowByName.Id) : _counterId);
				newScanFlow.Direction = ScanDocumentDirection.Outbound;
				newScanFlow.DocDate = (parsed ? result : DateTime.Now);
				newScanFlow.Name = (string.IsNullOrEmpty(fnsDocData.DocName) ? newScanFlow.Name : fnsDocData.DocName);
				newScanFlow.DocTypeId = (genDocTypeIdByName.HasValue ? genDocTypeIdByName : newScanFlow.DocTypeId);
			}
			// Applied after the FNS block, so if both parsers return data the SFR values win. The
			// name is taken from pfrDocData.DocName even when it is empty.
			PfrDocData pfrDocData = XmlFnsPfrExtract.ParsePfrDoc(File.ReadAllBytes(masterFileInfo.FullName));
			if (pfrDocData != null)
			{
				int? genDocTypeIdByName2 = DocTypes.FirstOrDefault((GeneralDocType f) => f.Name == "Отчетность в СФР")?.Id;
				SubjectRow subjectRowByName2 = new SubjectFactory().GetSubjectRowByName("СФР");
				newScanFlow.CounteragentId = ((subjectRowByName2 != null) ? new int?(subjectRowByName2.Id) : _counterId);
				newScanFlow.Direction = ScanDocumentDirection.Outbound;
				newScanFlow.DocDate = pfrDocData.DocDate ?? DateTime.Today;
				newScanFlow.Name = pfrDocData.DocName;
				newScanFlow.DocTypeId = (genDocTypeIdByName2.HasValue ? genDocTypeIdByName2 : newScanFlow.DocTypeId);
			}
			// The row is saved before any file is loaded, to obtain scanId. A non-positive id
			// aborts with nothing uploaded.
			long scanId = fact.SetScanFlow(newScanFlow);
			if (scanId <= 0L)
			{
				MessageBox.Show("Ошибка загрузки документа в БД\nБольше информации смотрите в отчете о выполнении программы.", "Ошибка загрузки документа", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// The saved row is read back for the loader, with RootFolder taken from
			// DetectTopFolder.
			ScanFlowRow scanFlow = fact.GetScanFlow(scanId);
			scanFlow.RootFolder = topFolderName;
			LoadScans scanLoader = new LoadScans(scanFlow);
			List<FileToLoad> list = new List<FileToLoad>();
			foreach (FileToLoad item2 in ListFilesToLoad.Where((FileToLoad w) => w.ToLoad))
			{
				// WellarenExtention files are never loaded into the document.
				if (!Constants.WellarenExtention.Contains(new FileInfo(item2.FullPath).Extension.TrimStart(new char[] { '.' })))
				{
					item2.ScanDocumentType = (byte)comboBoxType.SelectedIndex;
					// Every root becomes a master here, not only the file chosen above.
					item2.IsMaster = item2.IsRoot;
					list.Add(item2);
				}
			}
			Progress<UploadFileProgress> pr = new Progress<UploadFileProgress>(delegate (UploadFileProgress prgrs)
			{
				// Progress paths may carry the \\?\ long-path prefix. It is stripped so they match
				// the listed FullPath.
				FileToLoad fileToLoad = ListFilesToLoad.FirstOrDefault((FileToLoad f) => f.FullPath == prgrs.FullPath.Replace("\\\\?\\", string.Empty) && f.ToLoad);
				if (fileToLoad != null)
				{
					fileToLoad.LoadState = prgrs.LoadState;
					RefreshFilesToLoadGrid();
				}
			});
			// Files are loaded before attribute recognition, because DocumentInfo below reads the
			// text stored under scanId.
			await scanLoader.LoadingOneDocAsync(pr, list);
			RecogDocInfo recogDocInfo = null;
			bool flag = false;
			// For a plain XML master, a successful UPD-style recognition replaces owner,
			// counteragent, direction, function, number, date, type and name, copying nulls as
			// well.
			if (fnsDocData == null && pfrDocData == null && masterFileInfo.Extension == ".xml" && masterFileInfo.Extension == ".xml")
			{
				recogDocInfo = UploadFileHelper.DocumentInfo(File.ReadAllBytes(masterFileInfo.FullName));
				if (recogDocInfo != null)
				{
					flag = true;
					newScanFlow.OrganizationId = recogDocInfo.OrgId;
					newScanFlow.CounteragentId = recogDocInfo.CounterId;
					newScanFlow.Direction = recogDocInfo.Direction;
					newScanFlow.DocFunction = recogDocInfo.DocFunction;
					newScanFlow.DocNum = recogDocInfo.DocNumber;
					newScanFlow.DocDate = recogDocInfo.DocDate;
					newScanFlow.DocTypeId = recogDocInfo.DocTypeId;
					newScanFlow.Name = recogDocInfo.DоcName;
				}
			}
			// The fallback extraction runs only when the setting is on and nothing was recognized
			// above. A held DCInfo.b2l takes priority over text analysis.
			if (LocalSettings.Instance.ExtractDocumentInfo && !flag && fnsDocData == null && pfrDocData == null)
			{
				if (DcInfo != null)
				{
					var (recogDocInfo2, text2) = UploadFileHelper.GetDcInfob2lInfo(File.ReadAllBytes(DcInfo.FullName));
					// The b2l data is applied only when it names an owner. Each field keeps its
					// current value unless the b2l supplies one, and a Direction of 0 counts as
					// not supplied.
					if (recogDocInfo2 != null && recogDocInfo2.OrgId.HasValue)
					{
						ScanFlowRow scanFlowRow = newScanFlow;
						int? orgId = recogDocInfo2.OrgId;
						scanFlowRow.OrganizationId = (orgId.HasValue ? recogDocInfo2.OrgId : newScanFlow.OrganizationId);
						ScanFlowRow scanFlowRow2 = newScanFlow;
						orgId = recogDocInfo2.CounterId;
						scanFlowRow2.CounteragentId = (orgId.HasValue ? recogDocInfo2.CounterId : newScanFlow.CounteragentId);
						ScanFlowRow scanFlowRow3 = newScanFlow;
						orgId = recogDocInfo2.DepartmentId;
						scanFlowRow3.DepartamentId = (orgId.HasValue ? recogDocInfo2.DepartmentId : newScanFlow.DepartamentId);
						newScanFlow.DocNum = (string.IsNullOrEmpty(recogDocInfo2.DocNumber) ? newScanFlow.DocNum : recogDocInfo2.DocNumber);
						newScanFlow.DocDate = (recogDocInfo2.DocDate.HasValue ? recogDocInfo2.DocDate : newScanFlow.DocDate);
						newScanFlow.Direction = ((recogDocInfo2.Direction != 0) ? recogDocInfo2.Direction : newScanFlow.Direction);
						ScanFlowRow scanFlowRow4 = newScanFlow;
						orgId = recogDocInfo2.DocTypeId;
						scanFlowRow4.DocTypeId = (orgId.HasValue ? recogDocInfo2.DocTypeId : newScanFlow.DocTypeGenId);
						newScanFlow.Name = (string.IsNullOrEmpty(recogDocInfo2.DоcName) ? newScanFlow.Name : recogDocInfo2.DоcName);
						newScanFlow.Id = scanId;
					}
				}
				else
				{
					// The text-based path takes the date, number, owner and counteragent when
					// found. A type equal to GeneralDocumentTypeFactory.GetSpecificTypeId("1") is
					// not applied.
					recogDocInfo = recogDocInfo ?? DocumentInfo(scanId, newScanFlow.OrganizationId);
					newScanFlow.DocDate = ((recogDocInfo.DocDate != null) ? recogDocInfo.DocDate : newScanFlow.DocDate);
					int? docTypeId = recogDocInfo.DocTypeId;
					if (docTypeId.HasValue && GeneralDocumentTypeFactory.GetSpecificTypeId("1") != recogDocInfo.DocTypeId.Value)
					{
						newScanFlow.DocTypeId = recogDocInfo.DocTypeId;
					}
					newScanFlow.DocNum = ((recogDocInfo.DocNumber != null) ? recogDocInfo.DocNumber : newScanFlow.DocNum);
					ScanFlowRow scanFlowRow5 = newScanFlow;
					int? orgId = recogDocInfo.OrgId;
					scanFlowRow5.OrganizationId = (orgId.HasValue ? recogDocInfo.OrgId : newScanFlow.OrganizationId);
					ScanFlowRow scanFlowRow6 = newScanFlow;
					orgId = recogDocInfo.CounterId;
					scanFlowRow6.CounteragentId = (orgId.HasValue ? recogDocInfo.CounterId : newScanFlow.CounteragentId);
				}
			}
			// The collected attributes are written back to the row created at scanId.
			newScanFlow.Id = scanId;
			fact.UpdateScanFlow(newScanFlow, out var sqlExecError);
			// With NotViewInfoMessages on, the details form opens without asking.
			if (LocalSettings.Instance.NotViewInfoMessages)
			{
				new DossierDocForm(scanId, true).ShowDialog();
			}
			else if (MessageBox.Show("Загрузка файлов в документ завершена.\nПродолжить ввод сведений о документе?", "Загрузка файлов", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				new DossierDocForm(scanId, true).ShowDialog();
			}
			UserActionLogger.Obj.Write(UserActionType.ScanLoad, "Добавление скан-копии или документа с диска (" + newScanFlow.Name + " от " + ((!newScanFlow.DocDate.HasValue) ? "<дата отсутствует>" : newScanFlow.DocDate.Value.ToString("dd.MM.yyyy HH:mm:ss")) + ")");
			LocalSettings.Instance.LastOrgChoice = OrgId.GetValueOrDefault();
			LocalSettings.Instance.LastCounteragentChoice = _counterId.GetValueOrDefault();
			((BindingSource)dgvFilesToLoad.DataSource).Clear();
			LastloadScanId = scanId;
			RefreshFilesToLoadGrid();
		}

		/// <summary>
		/// Hashes the file content with SHA-256, encodes the hash in Base64 and asks the metadata
		/// store whether that hash already exists. Errors are logged and rethrown to the caller.
		/// </summary>
		private bool AllreadyLoadedInBase(FileToLoad item)
		{
			try
			{
				FileInfo fileInfo = new FileInfo(item.FullPath);
				SHA256 sHA = SHA256.Create();
				byte[] array = null;
				array = FileHelper.ComputeHash(fileInfo, sHA);
				return new DocFlowMetadataFactory().IsExistsDocumentHash(Convert.ToBase64String(array));
			}
			catch (Exception exception)
			{
				_logger.Error(exception);
				throw;
			}
		}

		/// <summary>
		/// A new context menu is built on each right click, with delete and preview items.
		/// </summary>
		private void dgvFilesToLoad_MouseDown(object sender, MouseEventArgs e)
		{
			if (!(sender is DataGridView dataGridView))
			{
				return;
			}
			if (e.Button == MouseButtons.Right)
			{
				ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
				ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem("Удаление файлов из списка загрузки в БД");
				toolStripMenuItem.Click += button2_Click;
				ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem("Просмотр файла");
				toolStripMenuItem2.Click += viewDoc_Click;
				contextMenuStrip.Items.AddRange(new ToolStripItem[2] { toolStripMenuItem, toolStripMenuItem2 });
				Point position = dataGridView.PointToClient(Cursor.Position);
				contextMenuStrip.Show(dataGridView, position);
			}
		}

		private void viewDoc_Click(object sender, EventArgs e)
		{
			PreviewFile();
		}

		/// <summary>
		/// Opens the current row with its shell-associated program. Signature files are silently
		/// skipped.
		/// </summary>
		private void PreviewFile()
		{
			if (BindSource.Count == 0)
			{
				return;
			}
			FileToLoad fileToLoad = (FileToLoad)BindSource.Current;
			try
			{
				if (!Constants.DigSignatureExtention.Contains(fileToLoad.FileExt.ToLower()))
				{
					Process.Start(fileToLoad.FullPath);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Не удалось показать файл\n\n" + ex.Message, "Ошибка просмотра", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void dgvFilesToLoad_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				button2_Click(sender, new EventArgs());
			}
		}

		private void panelTarget_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.All;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Adds dropped files. Dropped folders contribute only their top-level files. Dropped items
		/// are never marked root, and no exclusion check or DCInfo lookup is done.
		/// </summary>
		private void panelTarget_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;
			}
			string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
			List<string> list = new List<string>();
			string[] array2 = array;
			foreach (string text in array2)
			{
				if (!Directory.Exists(text))
				{
					list.Add(text);
				}
				else
				{
					list.AddRange(Directory.GetFiles(text));
				}
			}
			foreach (string file in list)
			{
				if (!ListFilesToLoad.Any((FileToLoad f) => f.FullPath == file))
				{
					ListFilesToLoad.Add(new FileToLoad
					{
						FullPath = file,
						ToLoad = true,
						IsRoot = false
					});
				}
			}
			RefreshFilesToLoadGrid();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			SelectedInOne();
		}

		/// <summary>
		/// Like the single-document menu item, but it also saves the last owner and counteragent.
		/// Validation is left to the caller; buttonDo_Click verifies first.
		/// </summary>
		private void SelectedInOne()
		{
			FileToLoad fileToLoad = (FileToLoad)((BindingSource)dgvFilesToLoad.DataSource).Current;
			if (new DossierDocForm(fileToLoad.FullPath, OrgId, _counterId, (ScanDocumentType)comboBoxType.SelectedIndex, ((GeneralDocType)comboBoxDocType.Items[comboBoxDocType.SelectedIndex]).Id, (ScanDocumentDirection)comboBoxDirection.SelectedIndex).ShowDialog() == DialogResult.OK)
			{
				fileToLoad.LoadState = "Сохранен в БД";
			}
			((BindingSource)dgvFilesToLoad.DataSource).Remove(fileToLoad);
			LocalSettings.Instance.LastOrgChoice = OrgId.GetValueOrDefault();
			LocalSettings.Instance.LastCounteragentChoice = _counterId.GetValueOrDefault();
			RefreshFilesToLoadGrid();
		}

		private async void button3_Click(object sender, EventArgs e)
		{
			await LoadLotFiles();
		}

		private async void button4_Click(object sender, EventArgs e)
		{
			await AllInOne();
		}

		/// <summary>
		/// Loads files from the first root's folder as one document, named after that folder and
		/// dated by the root file's creation time.
		/// </summary>
		private async Task AllInOne()
		{
			dgvFilesToLoad.EndEdit();
			if (!ListFilesToLoad.Any((FileToLoad a) => a.IsRoot))
			{
				MessageBox.Show("Не отмечены файлы, содержимое которых будет распознано для поиска в дальнейшем.", "Загрузка документа", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			FileToLoad fileToLoad = ListFilesToLoad.FirstOrDefault((FileToLoad f) => f.IsRoot);
			FileInfo fileInfo = new FileInfo(fileToLoad.FullPath);
			if (MessageBox.Show("Все файлы из списка папки " + fileInfo.Directory.Name + "\nбудут загружены как один документ.\n\nПродолжить?", "Загрузка документа", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				fileToLoad.IsMaster = true;
				ScanFlowFactory scanFlowFactory = new ScanFlowFactory();
				ScanFlowRow scanFlowRow = new ScanFlowRow();
				scanFlowRow.ScanType = (byte)comboBoxType.SelectedIndex;
				scanFlowRow.OrganizationId = OrgId;
				scanFlowRow.CounteragentId = _counterId;
				scanFlowRow.Name = fileInfo.Directory.Name;
				scanFlowRow.DocDate = fileInfo.CreationTime;
				scanFlowRow.DocTypeId = ((GeneralDocType)comboBoxDocType.Items[comboBoxDocType.SelectedIndex]).Id;
				scanFlowRow.Direction = (ScanDocumentDirection)comboBoxDirection.SelectedIndex;
				scanFlowRow.DepartamentId = (comboBoxDepart.SelectedIndex < 0) ? null : ((int?)comboBoxDepart.SelectedValue);
				long num = scanFlowFactory.SetScanFlow(scanFlowRow);
				if (num > 0)
				{
					UserActionLogger.Obj.Write(UserActionType.ScanLoad, "Добавление скан-копии или документа с диска (" + fileInfo.Directory.Name + " от " + fileInfo.CreationTime.ToString("dd.MM.yyyy HH:mm:ss") + ")");
					ScanFlowRow scanFlow = scanFlowFactory.GetScanFlow(num);
					scanFlow.RootFolder = fileInfo.DirectoryName;
					LoadScans scanLoader = new LoadScans(scanFlow);
					List<FileToLoad> list = new List<FileToLoad>();
					foreach (FileToLoad item in ListFilesToLoad.Where((FileToLoad w) => w.ToLoad))
					{
						// Selection is a substring test on the path. A root in C:\docs takes
						// C:\docs\sub\x.pdf and leaves C:\other\y.pdf out.
						if (item.FullPath.Contains(fileInfo.DirectoryName))
						{
							item.ScanDocumentType = (byte)comboBoxType.SelectedIndex;
							item.IsMaster = item.IsRoot;
							list.Add(item);
						}
					}
					Progress<UploadFileProgress> pr = new Progress<UploadFileProgress>(delegate (UploadFileProgress prgrs)
					{
						FileToLoad loadingFile = ListFilesToLoad.FirstOrDefault((FileToLoad f) => f.FullPath == prgrs.FullPath.Replace("\\\\?\\", string.Empty) && f.ToLoad);
						if (loadingFile != null)
						{
							loadingFile.LoadState = prgrs.LoadState;
							RefreshFilesToLoadGrid();
						}
					});
					await scanLoader.LoadingOneDocAsync(pr, list);
					if (MessageBox.Show("Загрузка файлов в документ завершена.\nПродолжить ввод сведений о документе?", "Загрузка файлов", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						DossierDocForm dossierDocForm = new DossierDocForm(num, true);
						dossierDocForm.ShowDialog();
					}
					LocalSettings instance = LocalSettings.Instance;
					int? orgId = OrgId;
					instance.LastOrgChoice = orgId.GetValueOrDefault();
					LocalSettings instance2 = LocalSettings.Instance;
					orgId = _counterId;
					instance2.LastCounteragentChoice = orgId.GetValueOrDefault();
					((BindingSource)dgvFilesToLoad.DataSource).Clear();
					RefreshFilesToLoadGrid();
				}
			}
		}

		private void UploadFiles_Load(object sender, EventArgs e)
		{
			// The action buttons stay disabled until the bound list first reports rows.
			buttonAllInOne.Enabled = buttonSelectedInOne.Enabled = buttonForEach.Enabled = false;
		}

		private void checkBoxRecognizeBmpText_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			LocalSettings.Instance.RecognizeBmpText = checkBox.Checked;
			// Turning text extraction off also unchecks attribute extraction, and that checkbox's
			// handler stores the change.
			if (!checkBox.Checked)
			{
				checkBoxExtractInfo.Checked = false;
			}
		}

		private void dgvFilesToLoad_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (!(sender is DataGridView dataGridView))
			{
				return;
			}
			// A right click with exactly one row selected moves the selection to the clicked row,
			// so the context menu acts on it. With several rows selected, the selection is kept
			// for multi-row delete.
			if (e.ColumnIndex != -1 && e.RowIndex != -1 && e.Button == MouseButtons.Right && dataGridView.SelectedRows.Count == 1)
			{
				dataGridView.ClearSelection();
				dataGridView.Rows[e.RowIndex].Selected = true;
				dataGridView.CurrentCell = dataGridView.Rows[e.RowIndex].Cells[0];
			}
		}

		private void dgvFilesToLoad_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			PreviewFile();
		}

		private void UploadFiles_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The exit confirmation is asked only for user closes, and only when
			// NotViewInfoMessages is on.
			if (e.CloseReason == CloseReason.UserClosing && LocalSettings.Instance.NotViewInfoMessages && MessageBox.Show("Выйти из режима загрузки документов с диска?", "Выход из режима", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				e.Cancel = true;
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The single upload entry point. The checked radio chooses the mode.
		/// </summary>
		private async void buttonDo_Click(object sender, EventArgs e)
		{
			if (ListFilesToLoad == null || ListFilesToLoad.Count == 0)
			{
				MessageBox.Show("Список загрузки пуст. Необходимо выбрать файлы для загрузки.", "Нет файлов для загрузки", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// Full validation runs here for every mode. LoadLotFiles checks again by itself.
			if (!VerifyDossier())
			{
				return;
			}
			try
			{
				if (radioButtonAllInOne.Checked)
				{
					await LoadAllInOne();
				}
				else if (radioButtonSelectedInOne.Checked)
				{
					SelectedInOne();
				}
				else if (radioButtonForEach.Checked)
				{
					await LoadLotFiles();
				}
				// DcInfo is cleared after any mode, even when the mode returned early without
				// loading.
				DcInfo = null;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Ошибка при обработке файлов.\n" + ex.Message, "Ошибка загрузки", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// The root column and the hint label show only in all-in-one mode. The DCInfo indicator is
		/// hidden in each-file mode.
		/// </summary>
		private void radioButtonAll_CheckedChanged(object sender, EventArgs e)
		{
			if (!(sender is RadioButton))
			{
				return;
			}
			ColumnRoot.Visible = radioButtonAllInOne.Checked;
			labelFlags.Visible = radioButtonAllInOne.Checked;
			if (radioButtonForEach.Checked)
			{
				labelIsDcinfo.Visible = false;
			}
			else
			{
				labelIsDcinfo.Visible = DcInfo != null;
			}
		}

		/// <summary>
		/// Chooses a common folder for the listed files. With one distinct folder it returns that
		/// folder. Otherwise, when more than one folder shares the smallest backslash depth, it
		/// returns the parent of the first folder in list order; if not, it returns "None".
		/// Example: C:\a\x and C:\a\y give C:\a, while C:\a and C:\a\b give "None".
		/// </summary>
		private string DetectTopFolder()
		{
			List<string> list = ListFilesToLoad.Select((FileToLoad s) => new DirectoryInfo(Path.GetDirectoryName(s.FullPath)).FullName).Distinct().ToList();
			if (list.Count == 1)
			{
				return list.FirstOrDefault();
			}
			var items = from s in list
						select new
						{
							Level = s.Split(new char[] { '\\' }).Count(),
							Path = s
						};
			int minLevel = items.Min(m => m.Level);
			if (items.Count(c => c.Level == minLevel) > 1)
			{
				return new DirectoryInfo(items.First().Path).Parent.FullName;
			}
			return "None";
		}

		private void comboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Swallows typed characters, so the combos change only by picking from the list.
			e.Handled = true;
		}

		/// <summary>
		/// Derives attributes from the text stored for the scan. Empty text yields an info object
		/// with nothing set.
		/// </summary>
		private RecogDocInfo DocumentInfo(long scanId, int? orgId)
		{
			RecogDocInfo recogDocInfo = new RecogDocInfo();
			string documentInnerText = new ScanFlowFactory().GetDocumentInnerText(scanId);
			if (string.IsNullOrEmpty(documentInnerText))
			{
				return recogDocInfo;
			}
			List<(DateTime, int)> list = DateTimeHelper.GetLongDate(documentInnerText);
			list.AddRange(DateTimeHelper.GetShortDate(documentInnerText));
			if (list.Count > 0)
			{
				// Of all long and short date matches, the one with the smallest paired integer is
				// kept.
				recogDocInfo.DocDate = list.OrderBy<(DateTime, int), int>(((DateTime, int) o) => o.Item2).FirstOrDefault().Item1;
			}
			List<DossierDocTypeRow> list2 = DossierDocTypeFactory.GetList().OrderBy(o => o.TypeName).ToList();
			List<(int, string, string)> list3 = (from s in new GeneralDocumentTypeFactory().FetchGeneralDocTypeList()
												 select (s.Id, s.Name, s.Alias)).ToList();
			// The type is matched against every general type's id, name and alias, and the
			// counteragent is detected relative to the given owner.
			recogDocInfo.DocTypeId = TextMatchHelper.GetDocTypeId(documentInnerText, list3);
			recogDocInfo.CounterId = UploadFileHelper.DetectCounteragent(orgId, documentInnerText);
			recogDocInfo.DocNumber = TextMatchHelper.GetDocNumber(documentInnerText);
			return recogDocInfo;
		}

		private void checkBoxExtractInfo_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			LocalSettings.Instance.ExtractDocumentInfo = checkBox.Checked;
		}

		/// <summary>
		/// Finds the owner's license with the latest expiry and, if the document limit is not met,
		/// shows the current count and the limit. The before flag switches the verb between
		/// "exceeds" and "has exceeded". Failures such as a null owner, or no license for that INN,
		/// are logged.
		/// </summary>
		private void CheckMaxDocCount(bool before)
		{
			try
			{
				SubjectRow subject = new SubjectFactory().GetSubjectList(new int[1] { OrgId.Value }, true).FirstOrDefault();
				DateTime maxDate = Lics.Where(w => w.Inn == subject.Inn).Select(s => s.ValidToDate).Max();
				LicenseScheme licenseScheme = Lics.FirstOrDefault(f => f.Inn == subject.Inn && f.ValidToDate == maxDate);
				if (licenseScheme != null)
				{
					LicenseDocCount licenseDocCount = Licensing.CheckLicenseDocCount(licenseScheme);
					if (!(licenseDocCount is null) && !licenseDocCount.Meets)
					{
						int countDocument = licenseDocCount.CountDocument;
						int num = licenseScheme.MaxDocument;
						MessageBox.Show($"Количество документов в БД ({countDocument}) {((!before) ? "превысило" : "превышает")} ограничение ({num}), установленное в лицензии для ИНН {licenseScheme.Inn}.\nНеобходимо обратиться к Вашему менеджеру по предоставлению услуг данного ПО.", "Достигнут лимит количества документов", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception exception)
			{
				_logger.Error(exception);
			}
		}

		/// <summary>
		/// Builds and shows license warnings for the current owner. It reports a missing license,
		/// document use at 80, 90 or 100 percent of the combined limits, and expiry within 30 days.
		/// Errors are only logged.
		/// </summary>
		private void GetLicWarnings(int? orgId)
		{
			string text = string.Empty;
			try
			{
				SubjectRow subject = new SubjectFactory().GetSubjectList(new int[1] { OrgId.Value }, true).FirstOrDefault();
				IEnumerable<DateTime> validDates = from w in Lics
												   where w.Inn == subject.Inn
												   select w.ValidToDate;
				// Picks the owner's license with the latest ValidToDate.
				LicenseScheme licenseScheme = Lics.FirstOrDefault((LicenseScheme f) => f.Inn == subject.Inn && validDates != null && f.ValidToDate == validDates.Max());
				if (licenseScheme is null)
				{
					text = "Не найдена действующая лицензия для организации " + subject.ShortName + " " + subject.Inn + ((!string.IsNullOrEmpty(subject.Kpp)) ? ("/" + subject.Kpp) : string.Empty);
					LocalSettings.Instance.ShowLicenseInfo = true;
				}
				else
				{
					LicenseDocCount licenseDocCount = Licensing.CheckLicenseDocCount(licenseScheme);
					int totalPriorDocs = licenseScheme.MaxDocument + licenseScheme.MaxPriorDocument;
					if (totalPriorDocs > 0)
					{
						// Percent uses decimal Math.Round, which rounds halves to even. For
						// example, MaxDocument 800 plus MaxPriorDocument 200 gives 1000; 895
						// documents give 89.5, which rounds to 90 and falls in the "90%" band.
						decimal num = Math.Round((decimal)licenseDocCount.CountDocument / (decimal)totalPriorDocs * 100m);
						if (num >= 80m)
						{
							decimal num2 = num;
							text += $"Количество документов в БД {licenseDocCount.CountDocument} превышает пороговое значение {((num2 >= 80m && num2 < 90m) ? "80%" : ((num >= 90m && num < 100m) ? "90%" : "100%"))} для указанного в лицензионном соглашении {totalPriorDocs}.\n";
						}
						// At 100 percent or more, the contact line is added and the dialog is
						// forced on.
						if (num >= 100m)
						{
							text += "Необходимо обратиться к Вашему менеджеру по предоставлению услуг данного ПО.\n\n";
							LocalSettings.Instance.ShowLicenseInfo = true;
						}
					}
					TimeSpan timeSpan = licenseScheme.ValidToDate - DateTime.Today;
					if (timeSpan.Days <= 0)
					{
						text += "Срок действия лицензионного истек.\n";
					}
					else if (timeSpan.Days <= 30 || timeSpan.Days <= 14 || timeSpan.Days <= 4)
					{
						text += $"До истечения срока действия лицензионного соглашения остается немного ({timeSpan.Days}) дней.\n";
					}
					// Four days or fewer before expiry also forces the dialog to show.
					if (timeSpan.Days <= 4)
					{
						LocalSettings.Instance.ShowLicenseInfo = true;
					}
				}
				// The dialog appears only when showing is enabled and there is text. The user's
				// checkbox choice is saved back as the new setting.
				if (LocalSettings.Instance.ShowLicenseInfo && !string.IsNullOrEmpty(text))
				{
					MessageInfo messageInfo = new MessageInfo
					{
						Caption = "Лицензия " + subject.ShortName,
						Message = text,
						BoolProperty = LocalSettings.Instance.ShowLicenseInfo
					};
					new MessageForm(messageInfo).ShowDialog();
					LocalSettings.Instance.ShowLicenseInfo = messageInfo.BoolProperty;
				}
			}
			catch (Exception exception)
			{
				_logger.Error(exception);
			}
		}

		/// <summary>
		/// Makes the root checkbox read-only and grey, with a tooltip, for files that cannot be the
		/// main file.
		/// </summary>
		private void dgvFilesToLoad_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.ColumnIndex == 0 && e.RowIndex >= 0)
			{
				DataGridViewCell dataGridViewCell = (sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex];
				if (NotEnabledToMainMark(e.RowIndex))
				{
					dataGridViewCell.ReadOnly = true;
					dataGridViewCell.Style = new DataGridViewCellStyle
					{
						BackColor = SystemColors.Control
					};
					dataGridViewCell.ToolTipText = "Данный файл не может быть отмечен как основной файл документа";
				}
			}
		}

		/// <summary>
		/// Signature, certificate, WellarenExtention and web files cannot be marked as the main
		/// file.
		/// </summary>
		private bool NotEnabledToMainMark(int rowIndex)
		{
			// Besides "cer", the blocked extensions come from the signature, WellarenExtention and
			// web lists.
			string[] array = (from o in new string[1] { "cer" }.Concat(Constants.DigSignatureExtention).Concat(Constants.WellarenExtention).Concat(Constants.WebExtention)
							  select o).ToArray();
			FileToLoad fileToLoad = ListFilesToLoad[rowIndex];
			// The extension has its leading dot stripped and is lowered before comparison.
			return ((IEnumerable<string>)array).Contains(fileToLoad.FileExt.TrimStart(new char[] { '.' }).ToLower());
		}

		private void comboBoxDepart_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				// Delete clears the department, so the upload sends a null department id.
				comboBoxDepart.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// The designer container. Dispose releases it together with the tooltip registered in it.
		/// </summary>
		private IContainer components;

		private Panel panel1;

		private Button btnAddFile;

		private Button btnClear;

		private Button btnClose;

		private DataGridView dgvFilesToLoad;

		private Button btnRemove;

		private Button btnAddFolder;

		private Button btnRefresh;

		private Label lbTotal;

		private GroupBox groupBoxDocProperty;

		private TextBox tbCounter;

		private TextBox tbSender;

		private Button btnSelectCounter;

		private Button btnSelectOrg;

		private Label label7;

		private Label label5;

		private Label label8;

		private ComboBox comboBoxType;

		private CheckBox checkBoxSubFolder;

		private Label label9;

		private ComboBox comboBoxDocType;

		private Button buttonAllInOne;

		private Button buttonForEach;

		private Button buttonSelectedInOne;

		private Panel panel4;

		private Panel panel3;

		private GroupBox groupBox1;

		private CheckBox checkBoxRecognizeBmpText;

		private Label labelFlags;

		private ComboBox comboBoxDirection;

		private Label label6;

		private Button buttonDo;

		private RadioButton radioButtonForEach;

		private RadioButton radioButtonSelectedInOne;

		private RadioButton radioButtonAllInOne;

		private CheckBox checkBoxExtractInfo;

		private DataGridViewCheckBoxColumn ColumnRoot;

		private DataGridViewTextBoxColumn ColumnFolder;

		private DataGridViewTextBoxColumn FullPath;

		private DataGridViewTextBoxColumn FileExt;

		private DataGridViewTextBoxColumn LoadState;

		private Label labelIsDcinfo;

		private ToolTip toolTip1;

		private CheckBox checkBoxZip;

		private Button buttonAddZip;

		private Label label11;

		private ComboBox comboBoxDepart;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-built layout and event wiring. The separate action buttons and the
		/// selected-file radio are hidden, so uploads go through buttonDo and the visible radios.
		/// The items added to comboBoxDocType here are replaced when Init binds DocTypes.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(UploadFiles));
			panel1 = new Panel();
			dgvFilesToLoad = new DataGridView();
			ColumnRoot = new DataGridViewCheckBoxColumn();
			ColumnFolder = new DataGridViewTextBoxColumn();
			FullPath = new DataGridViewTextBoxColumn();
			FileExt = new DataGridViewTextBoxColumn();
			LoadState = new DataGridViewTextBoxColumn();
			checkBoxZip = new CheckBox();
			labelFlags = new Label();
			panel4 = new Panel();
			buttonDo = new Button();
			buttonAllInOne = new Button();
			buttonForEach = new Button();
			groupBox1 = new GroupBox();
			radioButtonForEach = new RadioButton();
			radioButtonSelectedInOne = new RadioButton();
			radioButtonAllInOne = new RadioButton();
			buttonSelectedInOne = new Button();
			btnClose = new Button();
			lbTotal = new Label();
			panel3 = new Panel();
			buttonAddZip = new Button();
			checkBoxExtractInfo = new CheckBox();
			checkBoxRecognizeBmpText = new CheckBox();
			btnAddFile = new Button();
			btnAddFolder = new Button();
			btnRemove = new Button();
			checkBoxSubFolder = new CheckBox();
			btnClear = new Button();
			btnRefresh = new Button();
			groupBoxDocProperty = new GroupBox();
			labelIsDcinfo = new Label();
			comboBoxDirection = new ComboBox();
			label6 = new Label();
			label9 = new Label();
			comboBoxDocType = new ComboBox();
			label8 = new Label();
			comboBoxType = new ComboBox();
			tbCounter = new TextBox();
			tbSender = new TextBox();
			btnSelectCounter = new Button();
			btnSelectOrg = new Button();
			label7 = new Label();
			label5 = new Label();
			toolTip1 = new ToolTip(components);
			label11 = new Label();
			comboBoxDepart = new ComboBox();
			panel1.SuspendLayout();
			((ISupportInitialize)dgvFilesToLoad).BeginInit();
			panel4.SuspendLayout();
			groupBox1.SuspendLayout();
			panel3.SuspendLayout();
			groupBoxDocProperty.SuspendLayout();
			SuspendLayout();
			// panel1
			panel1.Controls.Add(dgvFilesToLoad);
			panel1.Controls.Add(checkBoxZip);
			panel1.Controls.Add(labelFlags);
			panel1.Controls.Add(panel4);
			panel1.Controls.Add(panel3);
			panel1.Controls.Add(groupBoxDocProperty);
			panel1.Dock = DockStyle.Fill;
			panel1.Location = new Point(0, 0);
			panel1.Name = "panel1";
			panel1.Padding = new Padding(5);
			panel1.Size = new Size(1016, 699);
			panel1.TabIndex = 0;
			panel1.Paint += panel1_Paint;
			// dgvFilesToLoad
			dgvFilesToLoad.AllowDrop = true;
			dgvFilesToLoad.AllowUserToAddRows = false;
			dgvFilesToLoad.AllowUserToDeleteRows = false;
			dgvFilesToLoad.BackgroundColor = SystemColors.Control;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = SystemColors.Control;
			dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			dgvFilesToLoad.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			dgvFilesToLoad.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgvFilesToLoad.Columns.AddRange(new DataGridViewColumn[] { ColumnRoot, ColumnFolder, FullPath, FileExt, LoadState });
			dgvFilesToLoad.Dock = DockStyle.Fill;
			dgvFilesToLoad.Location = new Point(5, 244);
			dgvFilesToLoad.Name = "dgvFilesToLoad";
			dgvFilesToLoad.RowHeadersVisible = false;
			dgvFilesToLoad.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvFilesToLoad.Size = new Size(1006, 356);
			dgvFilesToLoad.TabIndex = 41;
			dgvFilesToLoad.CellContentClick += dgvFilesToLoad_CellContentClick;
			dgvFilesToLoad.CellFormatting += dgvFilesToLoad_CellFormatting;
			dgvFilesToLoad.CellMouseDoubleClick += dgvFilesToLoad_CellMouseDoubleClick;
			dgvFilesToLoad.CellMouseDown += dgvFilesToLoad_CellMouseDown;
			dgvFilesToLoad.DragDrop += panelTarget_DragDrop;
			dgvFilesToLoad.DragEnter += panelTarget_DragEnter;
			dgvFilesToLoad.KeyDown += dgvFilesToLoad_KeyDown;
			dgvFilesToLoad.MouseDown += dgvFilesToLoad_MouseDown;
			// ColumnRoot
			ColumnRoot.DataPropertyName = "IsRoot";
			ColumnRoot.HeaderText = "Основной файл";
			ColumnRoot.Name = "ColumnRoot";
			ColumnRoot.ToolTipText = "Определить один или несколько основных файлов при загрузке в один документ";
			ColumnRoot.Width = 60;
			// ColumnFolder
			ColumnFolder.DataPropertyName = "DisplayFileDirectory";
			ColumnFolder.HeaderText = "Папка";
			ColumnFolder.Name = "ColumnFolder";
			ColumnFolder.ReadOnly = true;
			ColumnFolder.Width = 200;
			// FullPath
			FullPath.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			FullPath.DataPropertyName = "DisplayFileName";
			FullPath.HeaderText = "Файл";
			FullPath.Name = "FullPath";
			FullPath.ReadOnly = true;
			// FileExt
			FileExt.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			FileExt.DataPropertyName = "FileExt";
			FileExt.FillWeight = 75.90361F;
			FileExt.HeaderText = "Тип";
			FileExt.Name = "FileExt";
			FileExt.ReadOnly = true;
			FileExt.Visible = false;
			FileExt.Width = 51;
			// LoadState
			LoadState.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			LoadState.DataPropertyName = "LoadState";
			LoadState.FillWeight = 76.14214F;
			LoadState.HeaderText = "Состояние загрузки";
			LoadState.Name = "LoadState";
			LoadState.ReadOnly = true;
			LoadState.Width = 124;
			// checkBoxZip
			checkBoxZip.AutoSize = true;
			checkBoxZip.Location = new Point(638, 369);
			checkBoxZip.Name = "checkBoxZip";
			checkBoxZip.Size = new Size(359, 17);
			checkBoxZip.TabIndex = 6;
			checkBoxZip.Text = "Выбирать и распаковывать архивированные файлы (формат .zip)";
			checkBoxZip.UseVisualStyleBackColor = true;
			checkBoxZip.Visible = false;
			// labelFlags
			labelFlags.BackColor = SystemColors.InactiveCaption;
			labelFlags.Dock = DockStyle.Top;
			labelFlags.Location = new Point(5, 221);
			labelFlags.Name = "labelFlags";
			labelFlags.Size = new Size(1006, 23);
			labelFlags.TabIndex = 52;
			labelFlags.Text = "При загрузке всех файлов как один документ, необходимо выбрать один или несколько основных файлов.";
			labelFlags.TextAlign = ContentAlignment.MiddleCenter;
			// panel4
			panel4.Controls.Add(buttonDo);
			panel4.Controls.Add(buttonAllInOne);
			panel4.Controls.Add(buttonForEach);
			panel4.Controls.Add(groupBox1);
			panel4.Controls.Add(buttonSelectedInOne);
			panel4.Controls.Add(btnClose);
			panel4.Controls.Add(lbTotal);
			panel4.Dock = DockStyle.Bottom;
			panel4.Location = new Point(5, 600);
			panel4.Name = "panel4";
			panel4.Size = new Size(1006, 94);
			panel4.TabIndex = 51;
			// buttonDo
			buttonDo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonDo.BackColor = Color.Moccasin;
			buttonDo.Image = Resources.Download_load_32x32;
			buttonDo.Location = new Point(892, 6);
			buttonDo.Name = "buttonDo";
			buttonDo.Size = new Size(100, 47);
			buttonDo.TabIndex = 0;
			buttonDo.Text = "Загрузить";
			buttonDo.TextImageRelation = TextImageRelation.ImageBeforeText;
			buttonDo.UseVisualStyleBackColor = false;
			buttonDo.Click += buttonDo_Click;
			// buttonAllInOne
			buttonAllInOne.Enabled = false;
			buttonAllInOne.Image = Resources.SaveAs_16x16;
			buttonAllInOne.Location = new Point(372, 6);
			buttonAllInOne.Name = "buttonAllInOne";
			buttonAllInOne.Size = new Size(108, 25);
			buttonAllInOne.TabIndex = 48;
			buttonAllInOne.Text = "Все файлы как один документ";
			buttonAllInOne.TextImageRelation = TextImageRelation.ImageBeforeText;
			buttonAllInOne.UseVisualStyleBackColor = true;
			buttonAllInOne.Visible = false;
			buttonAllInOne.Click += button4_Click;
			// buttonForEach
			buttonForEach.Enabled = false;
			buttonForEach.Image = Resources.SaveAll_16x16;
			buttonForEach.Location = new Point(609, 6);
			buttonForEach.Name = "buttonForEach";
			buttonForEach.Size = new Size(149, 25);
			buttonForEach.TabIndex = 47;
			buttonForEach.Text = "Каждый файл как отдельный документ";
			buttonForEach.TextImageRelation = TextImageRelation.ImageBeforeText;
			buttonForEach.UseVisualStyleBackColor = true;
			buttonForEach.Visible = false;
			buttonForEach.Click += button3_Click;
			// groupBox1
			groupBox1.Controls.Add(radioButtonForEach);
			groupBox1.Controls.Add(radioButtonSelectedInOne);
			groupBox1.Controls.Add(radioButtonAllInOne);
			groupBox1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			groupBox1.Location = new Point(3, 30);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(445, 55);
			groupBox1.TabIndex = 50;
			groupBox1.TabStop = false;
			groupBox1.Text = "Способ загрузки файлов:";
			// radioButtonForEach
			radioButtonForEach.AutoSize = true;
			radioButtonForEach.Location = new Point(206, 20);
			radioButtonForEach.Name = "radioButtonForEach";
			radioButtonForEach.Size = new Size(225, 17);
			radioButtonForEach.TabIndex = 1;
			radioButtonForEach.TabStop = true;
			radioButtonForEach.Text = "Каждый файл как отдельный документ";
			radioButtonForEach.UseVisualStyleBackColor = true;
			radioButtonForEach.CheckedChanged += radioButtonAll_CheckedChanged;
			// radioButtonSelectedInOne
			radioButtonSelectedInOne.AutoSize = true;
			radioButtonSelectedInOne.Location = new Point(378, 38);
			radioButtonSelectedInOne.Name = "radioButtonSelectedInOne";
			radioButtonSelectedInOne.Size = new Size(185, 17);
			radioButtonSelectedInOne.TabIndex = 1;
			radioButtonSelectedInOne.TabStop = true;
			radioButtonSelectedInOne.Text = "Выбранный файл как документ";
			radioButtonSelectedInOne.UseVisualStyleBackColor = true;
			radioButtonSelectedInOne.Visible = false;
			radioButtonSelectedInOne.CheckedChanged += radioButtonAll_CheckedChanged;
			// radioButtonAllInOne
			radioButtonAllInOne.AutoSize = true;
			radioButtonAllInOne.Checked = true;
			radioButtonAllInOne.Location = new Point(10, 20);
			radioButtonAllInOne.Name = "radioButtonAllInOne";
			radioButtonAllInOne.Size = new Size(180, 17);
			radioButtonAllInOne.TabIndex = 0;
			radioButtonAllInOne.TabStop = true;
			radioButtonAllInOne.Text = "Все файлы как один документ";
			radioButtonAllInOne.UseVisualStyleBackColor = true;
			radioButtonAllInOne.CheckedChanged += radioButtonAll_CheckedChanged;
			// buttonSelectedInOne
			buttonSelectedInOne.Enabled = false;
			buttonSelectedInOne.Image = Resources.SaveTo_16x16;
			buttonSelectedInOne.Location = new Point(492, 6);
			buttonSelectedInOne.Name = "buttonSelectedInOne";
			buttonSelectedInOne.Size = new Size(111, 25);
			buttonSelectedInOne.TabIndex = 45;
			buttonSelectedInOne.Text = "Выбранный файл как документ";
			buttonSelectedInOne.TextImageRelation = TextImageRelation.ImageBeforeText;
			buttonSelectedInOne.UseVisualStyleBackColor = true;
			buttonSelectedInOne.Visible = false;
			buttonSelectedInOne.Click += button1_Click;
			// btnClose
			btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Image = Resources.Close_16x16;
			btnClose.Location = new Point(892, 59);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(100, 25);
			btnClose.TabIndex = 1;
			btnClose.Text = "Выход";
			btnClose.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += btnClose_Click;
			// lbTotal
			lbTotal.AutoSize = true;
			lbTotal.Location = new Point(3, 6);
			lbTotal.Name = "lbTotal";
			lbTotal.Size = new Size(138, 13);
			lbTotal.TabIndex = 45;
			lbTotal.Text = "Всего файлов в списке: 0";
			// panel3
			panel3.Controls.Add(buttonAddZip);
			panel3.Controls.Add(checkBoxExtractInfo);
			panel3.Controls.Add(checkBoxRecognizeBmpText);
			panel3.Controls.Add(btnAddFile);
			panel3.Controls.Add(btnAddFolder);
			panel3.Controls.Add(btnRemove);
			panel3.Controls.Add(checkBoxSubFolder);
			panel3.Controls.Add(btnClear);
			panel3.Controls.Add(btnRefresh);
			panel3.Dock = DockStyle.Top;
			panel3.Location = new Point(5, 123);
			panel3.Name = "panel3";
			panel3.Size = new Size(1006, 98);
			panel3.TabIndex = 50;
			// buttonAddZip
			buttonAddZip.Image = Resources.File_zip_icon16x16;
			buttonAddZip.ImageAlign = ContentAlignment.TopCenter;
			buttonAddZip.Location = new Point(6, 65);
			buttonAddZip.Name = "buttonAddZip";
			buttonAddZip.Size = new Size(154, 25);
			buttonAddZip.TabIndex = 2;
			buttonAddZip.Text = "Добавить из zip-файла";
			buttonAddZip.TextImageRelation = TextImageRelation.ImageBeforeText;
			toolTip1.SetToolTip(buttonAddZip, "Выбрать и распаковать архивированный файл (формат .zip)");
			buttonAddZip.UseVisualStyleBackColor = true;
			buttonAddZip.Click += buttonChoiceFile_Click;
			// checkBoxExtractInfo
			checkBoxExtractInfo.AutoSize = true;
			checkBoxExtractInfo.Checked = true;
			checkBoxExtractInfo.CheckState = CheckState.Checked;
			checkBoxExtractInfo.Location = new Point(567, 34);
			checkBoxExtractInfo.Name = "checkBoxExtractInfo";
			checkBoxExtractInfo.Size = new Size(401, 17);
			checkBoxExtractInfo.TabIndex = 8;
			checkBoxExtractInfo.Text = "Определять атрибуты документа из извлеченного/распознанного текста";
			checkBoxExtractInfo.UseVisualStyleBackColor = true;
			checkBoxExtractInfo.CheckedChanged += checkBoxExtractInfo_CheckedChanged;
			// checkBoxRecognizeBmpText
			checkBoxRecognizeBmpText.AutoSize = true;
			checkBoxRecognizeBmpText.Location = new Point(567, 11);
			checkBoxRecognizeBmpText.Name = "checkBoxRecognizeBmpText";
			checkBoxRecognizeBmpText.Size = new Size(260, 17);
			checkBoxRecognizeBmpText.TabIndex = 7;
			checkBoxRecognizeBmpText.Text = "Извлекать текстовое содержимое документа";
			checkBoxRecognizeBmpText.UseVisualStyleBackColor = true;
			checkBoxRecognizeBmpText.CheckedChanged += checkBoxRecognizeBmpText_CheckedChanged;
			// btnAddFile
			btnAddFile.Image = Resources.Add_16x16;
			btnAddFile.ImageAlign = ContentAlignment.TopCenter;
			btnAddFile.Location = new Point(6, 34);
			btnAddFile.Name = "btnAddFile";
			btnAddFile.Size = new Size(154, 25);
			btnAddFile.TabIndex = 1;
			btnAddFile.Text = "Добавить файлы";
			btnAddFile.TextImageRelation = TextImageRelation.ImageBeforeText;
			toolTip1.SetToolTip(btnAddFile, "Открыть диалог выбора файлов");
			btnAddFile.UseVisualStyleBackColor = true;
			btnAddFile.Click += buttonChoiceFile_Click;
			// btnAddFolder
			btnAddFolder.Image = Resources.LoadFrom_16x16;
			btnAddFolder.ImageAlign = ContentAlignment.TopCenter;
			btnAddFolder.Location = new Point(6, 4);
			btnAddFolder.Name = "btnAddFolder";
			btnAddFolder.Size = new Size(154, 25);
			btnAddFolder.TabIndex = 0;
			btnAddFolder.Text = "Добавить папку";
			btnAddFolder.TextImageRelation = TextImageRelation.ImageBeforeText;
			toolTip1.SetToolTip(btnAddFolder, "Открыть диалог выбора папки");
			btnAddFolder.UseVisualStyleBackColor = true;
			btnAddFolder.Click += btnAddFolder_Click;
			// btnRemove
			btnRemove.Image = Resources.Remove_16x16;
			btnRemove.ImageAlign = ContentAlignment.TopCenter;
			btnRemove.Location = new Point(376, 34);
			btnRemove.Name = "btnRemove";
			btnRemove.Size = new Size(137, 25);
			btnRemove.TabIndex = 4;
			btnRemove.Text = "Удалить из списка";
			btnRemove.TextImageRelation = TextImageRelation.ImageBeforeText;
			toolTip1.SetToolTip(btnRemove, "Удалить из списка файлов выделенный элемент");
			btnRemove.UseVisualStyleBackColor = true;
			btnRemove.Click += button2_Click;
			// checkBoxSubFolder
			checkBoxSubFolder.AutoSize = true;
			checkBoxSubFolder.Checked = true;
			checkBoxSubFolder.CheckState = CheckState.Checked;
			checkBoxSubFolder.Location = new Point(567, 57);
			checkBoxSubFolder.Name = "checkBoxSubFolder";
			checkBoxSubFolder.Size = new Size(146, 17);
			checkBoxSubFolder.TabIndex = 9;
			checkBoxSubFolder.Text = "Загружать из подпапок";
			checkBoxSubFolder.UseVisualStyleBackColor = true;
			// btnClear
			btnClear.Image = Resources.Clear_16x16;
			btnClear.ImageAlign = ContentAlignment.TopCenter;
			btnClear.Location = new Point(376, 65);
			btnClear.Name = "btnClear";
			btnClear.Size = new Size(137, 25);
			btnClear.TabIndex = 5;
			btnClear.Text = "Очистить список";
			btnClear.TextImageRelation = TextImageRelation.ImageBeforeText;
			toolTip1.SetToolTip(btnClear, "Очистить список файлов");
			btnClear.UseVisualStyleBackColor = true;
			btnClear.Click += buttonClear_Click;
			// btnRefresh
			btnRefresh.Image = Resources.Refresh_16x16;
			btnRefresh.ImageAlign = ContentAlignment.TopCenter;
			btnRefresh.Location = new Point(376, 4);
			btnRefresh.Name = "btnRefresh";
			btnRefresh.Size = new Size(137, 25);
			btnRefresh.TabIndex = 3;
			btnRefresh.Text = "Обновить";
			btnRefresh.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnRefresh.UseVisualStyleBackColor = true;
			btnRefresh.Click += btnRefresh_Click;
			// groupBoxDocProperty
			groupBoxDocProperty.Controls.Add(label11);
			groupBoxDocProperty.Controls.Add(comboBoxDepart);
			groupBoxDocProperty.Controls.Add(labelIsDcinfo);
			groupBoxDocProperty.Controls.Add(comboBoxDirection);
			groupBoxDocProperty.Controls.Add(label6);
			groupBoxDocProperty.Controls.Add(label9);
			groupBoxDocProperty.Controls.Add(comboBoxDocType);
			groupBoxDocProperty.Controls.Add(label8);
			groupBoxDocProperty.Controls.Add(comboBoxType);
			groupBoxDocProperty.Controls.Add(tbCounter);
			groupBoxDocProperty.Controls.Add(tbSender);
			groupBoxDocProperty.Controls.Add(btnSelectCounter);
			groupBoxDocProperty.Controls.Add(btnSelectOrg);
			groupBoxDocProperty.Controls.Add(label7);
			groupBoxDocProperty.Controls.Add(label5);
			groupBoxDocProperty.Dock = DockStyle.Top;
			groupBoxDocProperty.Location = new Point(5, 5);
			groupBoxDocProperty.Name = "groupBoxDocProperty";
			groupBoxDocProperty.Size = new Size(1006, 118);
			groupBoxDocProperty.TabIndex = 42;
			groupBoxDocProperty.TabStop = false;
			groupBoxDocProperty.Text = "Присвоить документам следующие свойства:";
			// labelIsDcinfo
			labelIsDcinfo.BorderStyle = BorderStyle.FixedSingle;
			labelIsDcinfo.Image = Resources.Current_flash_electric32x32;
			labelIsDcinfo.Location = new Point(13, 82);
			labelIsDcinfo.Name = "labelIsDcinfo";
			labelIsDcinfo.Size = new Size(30, 25);
			labelIsDcinfo.TabIndex = 54;
			toolTip1.SetToolTip(labelIsDcinfo, "Обнаружен файл со сведениями о документе.");
			labelIsDcinfo.Visible = false;
			// comboBoxDirection
			comboBoxDirection.FormattingEnabled = true;
			comboBoxDirection.Items.AddRange(new object[] { "Не определен", "Входящий", "Исходящий", "Внутренний" });
			comboBoxDirection.Location = new Point(681, 80);
			comboBoxDirection.Name = "comboBoxDirection";
			comboBoxDirection.Size = new Size(287, 21);
			comboBoxDirection.TabIndex = 6;
			comboBoxDirection.KeyPress += comboBox_KeyPress;
			// label6
			label6.BackColor = Color.Transparent;
			label6.Location = new Point(599, 71);
			label6.Name = "label6";
			label6.Size = new Size(75, 44);
			label6.TabIndex = 52;
			label6.Text = "Входящий/\r\nИсходящий/\r\nВнутренний";
			// label9
			label9.AutoSize = true;
			label9.BackColor = Color.Transparent;
			label9.Location = new Point(591, 49);
			label9.Name = "label9";
			label9.Size = new Size(83, 13);
			label9.TabIndex = 51;
			label9.Text = "Тип документа";
			// comboBoxDocType
			comboBoxDocType.FormattingEnabled = true;
			comboBoxDocType.Items.AddRange(new object[] { "Скан-копия на диске", "Документ на диске" });
			comboBoxDocType.Location = new Point(681, 49);
			comboBoxDocType.Name = "comboBoxDocType";
			comboBoxDocType.Size = new Size(287, 21);
			comboBoxDocType.TabIndex = 5;
			comboBoxDocType.KeyPress += comboBox_KeyPress;
			// label8
			label8.AutoSize = true;
			label8.BackColor = Color.Transparent;
			label8.Location = new Point(562, 22);
			label8.Name = "label8";
			label8.Size = new Size(112, 13);
			label8.TabIndex = 48;
			label8.Text = "Источник документа";
			// comboBoxType
			comboBoxType.FormattingEnabled = true;
			comboBoxType.Items.AddRange(new object[] { "Скан-копия на диске", "Документ на диске" });
			comboBoxType.Location = new Point(681, 19);
			comboBoxType.Name = "comboBoxType";
			comboBoxType.Size = new Size(287, 21);
			comboBoxType.TabIndex = 4;
			comboBoxType.KeyPress += comboBox_KeyPress;
			// tbCounter
			tbCounter.BackColor = SystemColors.Window;
			tbCounter.Location = new Point(138, 68);
			tbCounter.Name = "tbCounter";
			tbCounter.ReadOnly = true;
			tbCounter.Size = new Size(342, 20);
			tbCounter.TabIndex = 2;
			tbCounter.KeyDown += tbCounter_KeyDown;
			// tbSender
			tbSender.BackColor = SystemColors.Window;
			tbSender.Location = new Point(138, 20);
			tbSender.Name = "tbSender";
			tbSender.ReadOnly = true;
			tbSender.Size = new Size(342, 20);
			tbSender.TabIndex = 0;
			tbSender.KeyDown += tbSender_KeyDown;
			// btnSelectCounter
			btnSelectCounter.Location = new Point(486, 67);
			btnSelectCounter.Name = "btnSelectCounter";
			btnSelectCounter.Size = new Size(27, 21);
			btnSelectCounter.TabIndex = 3;
			btnSelectCounter.Text = "...";
			btnSelectCounter.UseVisualStyleBackColor = true;
			btnSelectCounter.Click += btnSelectCounter_Click;
			// btnSelectOrg
			btnSelectOrg.Location = new Point(486, 19);
			btnSelectOrg.Name = "btnSelectOrg";
			btnSelectOrg.Size = new Size(27, 21);
			btnSelectOrg.TabIndex = 1;
			btnSelectOrg.Text = "...";
			btnSelectOrg.UseVisualStyleBackColor = true;
			btnSelectOrg.Click += btnSelectOrg_Click;
			// label7
			label7.AutoSize = true;
			label7.BackColor = Color.Transparent;
			label7.Location = new Point(67, 71);
			label7.Name = "label7";
			label7.Size = new Size(65, 13);
			label7.TabIndex = 37;
			label7.Text = "Контрагент";
			label7.TextAlign = ContentAlignment.MiddleLeft;
			// label5
			label5.BackColor = Color.Transparent;
			label5.Location = new Point(10, 20);
			label5.Name = "label5";
			label5.Size = new Size(123, 30);
			label5.TabIndex = 36;
			label5.Text = "Владелец документа (организация или ИП)";
			label5.TextAlign = ContentAlignment.TopRight;
			// label11
			label11.AutoSize = true;
			label11.BackColor = Color.Transparent;
			label11.Location = new Point(45, 49);
			label11.Name = "label11";
			label11.Size = new Size(87, 13);
			label11.TabIndex = 56;
			label11.Text = "Подразделение";
			// comboBoxDepart
			comboBoxDepart.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDepart.FormattingEnabled = true;
			comboBoxDepart.Location = new Point(139, 44);
			comboBoxDepart.Name = "comboBoxDepart";
			comboBoxDepart.Size = new Size(341, 21);
			comboBoxDepart.TabIndex = 1;
			comboBoxDepart.KeyDown += comboBoxDepart_KeyDown;
			// UploadFiles
			AcceptButton = buttonDo;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(1016, 699);
			Controls.Add(panel1);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "UploadFiles";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Загрузка скан-копий и документов с диска";
			FormClosing += UploadFiles_FormClosing;
			Load += UploadFiles_Load;
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((ISupportInitialize)dgvFilesToLoad).EndInit();
			panel4.ResumeLayout(false);
			panel4.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			groupBoxDocProperty.ResumeLayout(false);
			groupBoxDocProperty.PerformLayout();
			ResumeLayout(false);
		}
	}
}
