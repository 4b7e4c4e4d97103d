/*
 * Downloads documents from the external document service into the program's database for the
 * organisations the user ticks in a tree. Setting IsConnect refreshes the connection status and
 * rebuilds the tree from SbisApiFactory.Obj, and it saves each organisation and its branches along
 * the way. buttonLoad_Click either cancels a running load or starts LoadAsync with a fresh
 * CancellationTokenSource, a one-second timer and a stopwatch that drive the status label.
 * LoadAsync collects change lists per checked organisation on a worker thread and sorts them into
 * new, changed and up-to-date documents. It then adds and updates documents through
 * SbisFlowFactory, while Progress callbacks refresh the bar and counters on the UI thread.
 * InProgress is the shared state that locks the controls and turns the load button into a cancel
 * button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NLog;
using RENBERIO.QuasaNex.SbisApi;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Sbis;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Download.Diadoc;
using QuasaNex.Forms.DiadocDownloadForms;
using QuasaNex.Core.Licensing;
using QuasaNex.Domain.Items.Department;
using QuasaNex.Domain.Items.License;
using QuasaNex.Domain.Items.Sbis;
using QuasaNex.Domain.Items.Sbis.Api;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.UserActivity.Logger;
using QuasaNex.Properties;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using RalleRo.Data.Factories.License;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Interface;
using Timer = System.Windows.Forms.Timer;

namespace QuasaNex.Forms.Sbis
{
	public partial class SbisDownloadForm : Form
	{
		private bool _isConnect;
		/// <summary>
		/// The setter refreshes everything that depends on the connection: colour, icon, status
		/// text copied from the API object, and the organisation tree. Assigning the same value
		/// again still rebuilds the tree in full.
		/// </summary>
		public bool IsConnect
		{
			get => _isConnect;
			set
			{
				_isConnect = value;
				labelConnection.ForeColor = _isConnect ? Color.Green : Color.Black;
				pictureBox2.Image = _isConnect ? Resources.State_Validation_Valid_48x48 : Resources.State_Validation_Warning_48x48;
				labelConnection.Text = SbisApiFactory.Obj.ConnectStatus;
				GetSbisOrgsAndBuildTree();
			}
		}

		/// <summary>
		/// A new timer is created for every load. Its Tick writes ProccessMessage plus the
		/// stopwatch time to labelStepsAndTiming once a second, so a change to ProccessMessage
		/// appears within a second.
		/// </summary>
		private Timer _timer { get; set; }
		private Stopwatch stopwatch { get; set; }

		/// <summary>
		/// Recreated at the start of each load and appended to by LoadAsync and by the error
		/// handlers in buttonLoad_Click.
		/// </summary>
		private StringBuilder Log { get; set; }
		/// <summary>
		/// Cancelling this source while a load runs surfaces as OperationCanceledException at the
		/// next ThrowIfCancellationRequested, or inside the add step that receives the token.
		/// </summary>
		private CancellationTokenSource cancelTokenSource;
		private CancellationToken loadToken;
		/// <summary>
		/// Written from both the UI thread and the worker inside LoadAsync; only the timer tick
		/// reads it.
		/// </summary>
		private string ProccessMessage;

		private bool inProgress;

		/// <summary>
		/// Assign through this property rather than the field, because the setter is what locks and
		/// unlocks the controls.
		/// </summary>
		private bool InProgress
		{
			get => inProgress;
			set
			{
				inProgress = value;
				TuningControls(inProgress);
			}
		}
		/// <summary>
		/// Loaded once in the constructor; CheckMaxDocCount looks licences up here by INN.
		/// </summary>
		private List<LicenseScheme> Lics { get; set; }

		/// <summary>
		/// buttonLoad stays enabled while the others are disabled, so the same button can cancel
		/// the running load.
		/// </summary>
		private void TuningControls(bool flag)
		{
			buttonConnect.Enabled = !flag;
			OrgTreeView.Enabled = !flag;
			dateTimePickerBegin.Enabled = dateTimePickerEnd.Enabled = btnClose.Enabled = !flag;
			buttonLoad.Text = flag ? "Отменить получение" : "Получить документы";
			pictureBoxProgress.Image = flag ? Resources.Гифка_СБИС : Resources.Сбис_статика_3;
		}
		/// <summary>
		/// Called from the IsConnect setter. When disconnected it shows a placeholder node; when
		/// GetOrganizations returns an error it returns and leaves the tree as it was.
		/// </summary>
		private async void GetSbisOrgsAndBuildTree()
		{
			if (!_isConnect)
			{
				ClearTreeView();
				return;
			}

			var (list, err) = await SbisApiFactory.Obj.GetOrganizations();
			if (!string.IsNullOrEmpty(err))
				return;

			SbisApiFactory.Obj.ApplyLicenses(list);

			OrgTreeView.CheckBoxes = true;
			OrgTreeView.Nodes.Clear();
			OrgTreeView.CheckBoxes = true;
			OrgTreeView.Nodes.Add(BuildTreeView(list));
			// Every node whose tag forbids checking gets image index 1. The root is tagged as
			// checkable, so it keeps its image.
			OrgTreeView.Nodes
				.Descendants()
				.Where(w => !((NodeTag)w.Tag).CanChecked)
				.ToList()
				.ForEach(fe =>
				{
					fe.ImageIndex = 1;
					fe.SelectedImageIndex = 1;
				});
			OrgTreeView.Nodes[0].Expand();

			// Each organisation is saved as a master subject. Its branches are fetched and saved
			// only when SubjectFactory returns an id greater than zero for that INN/KPP, and each
			// branch is linked to that id.
			foreach (var org in SbisApiOrganization.ToSubjectSbisRowList(list))
			{
				org.Master = true;
				SbisSubjectFactory.Save(org);
				var subjId = new SubjectFactory().GetSubject(new SubjectRow
				{
					Inn = org.Inn, Kpp = org.Kpp
				}, false);
				if (subjId > 0)
				{
					var (list2, err2) = await SbisApiFactory.Obj.GetBranches(org.Inn, org.Kpp);
					foreach (var dep in SbisApiDepartment.ToDepartmentSbisRowList(list2))
					{
						dep.SubjectId = subjId;
						SbisDepartmentFactory.Save(dep);
					}
				}
			}

			// The warning appears only when an organisation-level node (level 1) is uncheckable.
			// The load button's enabled state is computed here from the initial checks.
			labelWarningLicense.Visible = OrgTreeView.Nodes.Descendants().Any(w => !((NodeTag)w.Tag).CanChecked && w.Level == 1);
			buttonLoad.Enabled = OrgTreeView.Nodes.Descendants().Where(w => w.Level == 1).Any(c => c.Checked);
		}

		/// <summary>
		/// Builds one root node with empty INN/KPP and one child per organisation. LoadAsync only
		/// reads level-1 nodes, so the root is never loaded as an organisation.
		/// </summary>
		private TreeNode BuildTreeView(List<SbisApiOrganization> list)
		{
			var treeNode = new TreeNode("Организации-подразделения в СБИС (Saby Docs)") { Checked = true, Tag = new NodeTag { Inn = string.Empty, Kpp = string.Empty, CanChecked = true } };
			foreach (var item in list)
			{
				// Only a valid licence (Licensed) makes a node checkable and checked. NoLicense and
				// Expired are highlighted with the licence description as tooltip and
				// stay uncheckable.
				var tag = new NodeTag { Inn = item.Inn, Kpp = item.Kpp, CanChecked = item.Licensed == LicState.Licensed };
				var node = new TreeNode(item.Name) { Tag = tag, Checked = item.Licensed == LicState.Licensed };
				if (item.Licensed == LicState.NoLicense || item.Licensed == LicState.Expired)
				{
					node.BackColor = Color.PaleTurquoise;
					node.ToolTipText = item.LicStateDesc;
				}

				if (item.Licensed == LicState.NoLicense)
					node.Tag = new NodeTag { Inn = item.Inn, Kpp = item.Kpp, CanChecked = false };

				treeNode.Nodes.Add(node);
			}
			return treeNode;
		}

		/// <summary>
		/// With CheckBoxes off, the placeholder node, which has no Tag, gets no checkbox.
		/// </summary>
		private void ClearTreeView()
		{
			OrgTreeView.Nodes.Clear();
			OrgTreeView.CheckBoxes = false;
			OrgTreeView.Nodes.Add("Список организаций пуст");
		}

		/// <summary>
		/// IsConnect is assigned after InitializeComponent because its setter writes to labels and
		/// the tree.
		/// </summary>
		public SbisDownloadForm()
		{
			InitializeComponent();
			panel1.BackColor = Constants.ColorPanelBackground;
			BackColor = Constants.ColorPanelBackground;

			IsConnect = SbisApiFactory.Obj.IsConnect;
			var dateBegin = LocalSettings.Instance.SbisLoadDateBegin;
			var dateEnd = LocalSettings.Instance.SbisLoadDateEnd;
			labelEarlyStart.Text = dateBegin.HasValue ? "c " + dateBegin.Value.ToLongDateString() : "c (нет даты)";
			labelEarlyFinish.Text = dateEnd.HasValue ? "по " + dateEnd.Value.ToLongDateString() : "по (нет даты)";
			if (dateEnd.HasValue)
			{
				// The end date is always a week before today, and the begin date is the earlier of
				// that day and seven days before the stored end. Example: today is day 30. A
				// stored end of day 10 gives begin day 3 and end day 23; a stored end of day 25
				// gives begin and end both day 23. With no stored end, the pickers keep their
				// default values.
				dateTimePickerBegin.Value = DateTime.Compare(dateEnd.Value, DateTime.Today.AddDays(-7)) < 0 ? dateEnd.Value.AddDays(-7) : DateTime.Today.AddDays(-7);
				dateTimePickerEnd.Value = DateTime.Today.AddDays(-7);
			}		
			checkBoxRecognizeBmpText.Checked = LocalSettings.Instance.RecognizeBmpText;
			Lics = Licensing.GetAccessibleLicenses();
			progressBar.Visible = false;
		}

		/// <summary>
		/// Shows the login dialog modally, then re-reads the flag. The IsConnect setter rebuilds
		/// the tree even when the state did not change.
		/// </summary>
		private void buttonConnect_ClickAsync(object sender, EventArgs e)
		{
			new LoginTypeForm().ShowDialog(this);
			IsConnect = SbisApiFactory.Obj.IsConnect;
		}

		/// <summary>
		/// A Windows Forms timer, so this runs on the UI thread and may touch the label directly.
		/// </summary>
		private void _timer_Tick(object sender, EventArgs e)
        {
			labelStepsAndTiming.Text = $"{ProccessMessage} {stopwatch.Elapsed:dd\\:mm\\:ss}";
		}

		/// <summary>
		/// A second press during a load only requests cancellation. The first invocation of this
		/// handler, still awaiting LoadAsync, then catches the resulting
		/// OperationCanceledException.
		/// </summary>
		private async void buttonLoad_Click(object sender, EventArgs e)
		{
			// если запущен процесс выгрузки, то нельзя запустить новый для другой организации
			if (InProgress)
			{
				cancelTokenSource?.Cancel();
				return;
			}

			_timer = new Timer { Interval = 1000 };
			_timer.Tick += _timer_Tick;
			_timer.Start();
			stopwatch = new Stopwatch();
			stopwatch.Start();
			// если запущен процесс выгрузки и пришла команда отмены 
			if (InProgress)
			{
				if (loadToken != null)
					cancelTokenSource.Cancel();
			}
			else
			{
				if (dateTimePickerBegin.Value > dateTimePickerEnd.Value)
				{
					MessageBox.Show("Начальная дата диапазона выборки больше конечной.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				cancelTokenSource = new CancellationTokenSource();
				loadToken = cancelTokenSource.Token;

				groupBoxMessages.Visible = true;

				Log = new StringBuilder();
				try
				{
					progressBar.Visible = false;
					// The bar stays hidden until the add step sends its first Reset report.
					await LoadAsync(loadToken);
				}
				catch (OperationCanceledException)
				{
					const string message = "Получение документов из СБИС (Saby Docs) прервано пользователем.";
					// Both catch blocks reset InProgress so the controls unlock; on success
					// LoadAsync resets it itself.
					InProgress = false;
					ProccessMessage = message;
					MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					Log.AppendLine($"---{message}");
				}
				catch (Exception ex)
				{
					_logger.Error(ex);
					InProgress = false;
					ProccessMessage = ex.Message;
					MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					Log.AppendLine($"---{ex.Message}");
				}
				finally
				{
					// Runs on success, cancel and error, so timing always stops when the handler
					// finishes.
					stopwatch.Stop();
					_timer.Stop();
				}
			}
		}

		private void ClearLabels()
		{
			labelQueue.Text = string.Empty;
			labelAdded.Text = string.Empty;
			labelSkipped.Text = string.Empty;
			labelAddError.Text = string.Empty;
			labelToDownload.Text = string.Empty;
			labelActual.Text = string.Empty;
			labelUpdate.Text = string.Empty;
			labelStepsAndTiming.Text = string.Empty;
		}

		/// <summary>
		/// Returns all descendants of node in depth-first pre-order, without node itself. For
		/// example, a root with org1 (one child c) and org2 gives [org1, c, org2].
		/// </summary>
		private List<TreeNode> GetNodes(TreeNode node)
		{
			var result = new List<TreeNode>();
			foreach (TreeNode child in node.Nodes)
			{
				result.Add(child);
				result.AddRange(GetNodes(child));
			}
			return result;
		}

		private async Task LoadAsync(CancellationToken token)
		{
			var cache = ServiceLocator.Container.Resolve<IDbCacheService>();
			cache.ClearSbisCache();

			ProccessMessage = "Начат процесс получения документов из СБИС (Saby Docs)";
			ClearLabels();
			// Set after ClearLabels, so the controls lock once the labels are blank.
			InProgress = true;

			List<TreeNode> nodes = null;
			// The built tree has a single root, so nodes ends up holding all of that root's
			// descendants.
			foreach (TreeNode node in OrgTreeView.Nodes)
			{
				nodes = GetNodes(node);
			}
			var selectedOrgs = new List<(string Inn, string Kpp, string Name)>();
			foreach (var treeNode in nodes.Where(w => w.Checked && w.Level == 1))
			{
				var item = ((string)((NodeTag)treeNode.Tag).Inn, (string)((NodeTag)treeNode.Tag).Kpp, treeNode.Name);
				selectedOrgs.Add(item);
				var result = CheckMaxDocCount(((NodeTag)treeNode.Tag).Inn, true);
			}

			labelToDownload.Text = $"Запрос к системе СБИС (Saby Docs)...";
			Refresh();

			var docCount = 0;
			// Constructed on the UI thread, so Report calls from the Task.Run worker run this
			// callback on the UI thread. An empty field leaves its label unchanged.
			var progress = new Progress<ProgressInfo>(info =>
			{
				if (!string.IsNullOrEmpty(info.LabelToDownload))
				{
					labelToDownload.Text = info.LabelToDownload;
				}
				if (!string.IsNullOrEmpty(info.LabelCurrent))
				{
					labelActual.Text = info.LabelCurrent;
				}
			});

			var listToAdd = new List<SbisApiDocEvent>();
			var listToUpd = new List<SbisApiDocEvent>();
			int actual = 0;
			var sbisFlowFact = new SbisFlowFactory();

			// The per-organisation work runs off the UI thread. listToAdd, listToUpd and actual
			// accumulate across all selected organisations.
			await Task.Run(async () =>
			{
				foreach (var selOrg in selectedOrgs)
				{
					UserActionLogger.Obj.Write(UserActionType.SbisDownload, "Получение документов из СБИС для организации " + selOrg.Name);
					// Uses the licence with the latest ValidToDate for this INN. An organisation
					// already over its document limit is skipped, with a status message.
					var maxValidTo = Licensing.GetAccessibleLicenses(selOrg.Inn).Max(s => s.ValidToDate);
					var maxLic = Licensing.GetAccessibleLicenses(selOrg.Inn).FirstOrDefault(f => f.ValidToDate == maxValidTo);
					var checkLicCount = Licensing.CheckLicenseDocCount(maxLic);
					if (!checkLicCount.Meets)
					{
						ProccessMessage = $"Для ящика {selOrg.Name} с ИНН {selOrg.Inn} количество документов в БД ({checkLicCount.CountDocument})\nпревысило лимит по условиям лицензии ({checkLicCount.MaxDocument}). Загрузка для ящика не будет производится.";
						continue;
					}

					var sw = new Stopwatch();
					sw.Start();
					ProccessMessage = $"Получение списка изменений для {selOrg.Name}";
					Log.AppendLine("");
					var (dictAll, err) =
						await SbisApiFactory.Obj.GetChangesList(selOrg.Inn, selOrg.Kpp, dateTimePickerBegin.Value, dateTimePickerEnd.Value);
					// An error skips only this organisation. docCount is a running total across
					// organisations, so 40 and then 15 documents are reported as 55.
					if (!string.IsNullOrEmpty(err))
					{
						ProccessMessage = err;
						continue;
					}
					else
					{
						((IProgress<ProgressInfo>)progress).Report(new ProgressInfo
						{
							LabelToDownload = $"Найдено в системе СБИС (Saby Docs) {docCount += dictAll.Count} документов"
						});
						token.ThrowIfCancellationRequested();
					}

					// контрагенты
					ProccessMessage = $"Сохранение данных о контрагентах";
					SaveCounteragents(dictAll.Values);

					ProccessMessage = "Проверка актуальности документов в БД";
					var checkedCount = 0;
					var allCount = dictAll.Values.Count;
					var listToAddCurrent = new List<SbisApiDocEvent>();
					foreach (var apiDocEventEx in dictAll.Values)
					{
						var elapsing = new Elapsing
						{
							Info = "doc " + apiDocEventEx.SbisDocId,
							Start = DateTime.Now
						};

						// A document absent from the DB is new. A present document whose stored
						// modification date is earlier than the event time is queued for update.
						// Anything else, including equal times, counts as actual.
						var (exists, mDate) = sbisFlowFact.ExistsDocument(apiDocEventEx.SbisDocId, apiDocEventEx.OrgInn, apiDocEventEx.OrgKpp);
						// если документ есть в БД
						var checkModifiedInDb = exists == SubjectPresence.Presence && mDate.Value < apiDocEventEx.EventDateTime;
						if (exists == SubjectPresence.None || checkModifiedInDb) 
						{
							// если документ есть в БД
							if (checkModifiedInDb)
							{
								listToUpd.Add(apiDocEventEx);
							}
							else
							{
								listToAddCurrent.Add(apiDocEventEx);
							}
						}
						else
						{
							actual++;
						}
						// Records, per document, the time elapsed since this organisation's
						// processing began.
						elapsing.ElapsePoint.Add("doc " + apiDocEventEx.SbisDocId, sw.Elapsed.ToString());
						WatchFact.Elapsings.Add(elapsing);

						((IProgress<ProgressInfo>)progress).Report(new ProgressInfo
						{
							LabelToDownload = $"Проверено состояние документов: {++checkedCount} из {allCount}"
						});
						token.ThrowIfCancellationRequested();
					}
					// New documents are accepted per organisation, all or nothing. With
					// CountDocument 950, MaxDocument 1000 and 60 new documents, 1010 exceeds 1000,
					// so none are added and a log line is written. Updates for that organisation
					// stay queued.
					if ((checkLicCount.NonLimit || checkLicCount.CountDocument + listToAddCurrent.Count() <= checkLicCount.MaxDocument))
					{
						listToAdd.AddRange(listToAddCurrent);
					}
					else
					{
						Log.AppendLine($"Загрузка документов для {selOrg.Name} производится не будет. Количество документов в БД составляет ({checkLicCount.CountDocument}). Добавление {listToAddCurrent.Count()} превысит лимит по условиям лицензии ({checkLicCount.MaxDocument})");
					}
				}
			});

			// Back on the UI thread after the await, so labels are set directly here.
			labelActual.Text = $"Не нуждается в обновлении: {actual}";
			ProccessMessage = "Получение новых документов и сохранение в БД";

			// A Reset report starts a fresh bar with the given Maximum. Other reports move the
			// bar, and a Complete report hides it; the counters refresh on every report.
			var progress2 = new Progress<SbisDownloadProgressInfo>(info =>
			{
					if (info.Reset)
					{
						progressBar.Visible = true;
						progressBar.Value = 0;
						progressBar.Maximum = info.Maximum;
					}
					else
					{
						progressBar.Value = info.Current;
						if (info.Complete)
							progressBar.Visible = false;
					}
					labelAdded.Text = $"Документов добавлено: {info.Success}";
					labelAddError.Text = $"Не удалось добавить: {info.Error}";
					labelSkipped.Text = $"Пропущено: {info.Skipped}";
			});
			var okAdded = await sbisFlowFact.AddDocumentsAsync(progress2, listToAdd, token);

			ProccessMessage = "Обновление существующих документов и сохранение в БД";
			var progress3 = new Progress<SbisDownloadProgressInfo>(info =>
			{
				if (info.Reset)
				{
					progressBar.Visible = true;
					progressBar.Value = 0;
					progressBar.Maximum = info.Maximum;
				}
				else
				{
					progressBar.Value = info.Current;
					if (info.Complete)
						progressBar.Visible = false;
				}
				labelUpdate.Text = $"Документов обновлено: {info.Success}";
			});
			// The update call receives the literal true rather than the cancellation token.
			var okUpdD = await sbisFlowFact.UpdDocumentsAsync(progress3, listToUpd, true);
			// The range is stored only after both steps finish, and the next opening of the form
			// derives its default dates from it. A cancelled or failed load leaves the stored
			// range unchanged.
			LocalSettings.Instance.SbisLoadDateBegin = dateTimePickerBegin.Value;
			LocalSettings.Instance.SbisLoadDateEnd = dateTimePickerEnd.Value;
			ProccessMessage = "Получение документов из СБИС (Saby Docs) завершено за: ";
			InProgress = false;			
			// Freezes the elapsed time that the still-running timer appends to the message above,
			// until the finally block in buttonLoad_Click stops the timer.
			stopwatch.Stop();
			MessageBox.Show("Получение документов из СБИС (Saby Docs) завершено.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			Log.AppendLine($"Результат обработки документов - добавлено: {okAdded}, обновлено: {okUpdD}, актуальны в БД: {actual}");
			Log.AppendLine("---");			
		}

		/// <summary>
		/// Сохранение информации о контрагентах полученных документов в справочник СБ
		/// </summary>
		/// <param name="docs">Коллекция документов</param>
		private void SaveCounteragents(IEnumerable<SbisApiDocEvent> docs)
		{
			// Distinct compares the anonymous INN/KPP pairs by value, so each counteragent is
			// looked up once.
			var counteragentList = docs.Select(d => new {Inn = d.CounteragentInn, Kpp = d.CounteragentKpp}).Distinct();
			foreach (var counteragent in counteragentList)
			{
				// Runs on the worker thread of LoadAsync and blocks on each lookup. Counteragents
				// whose lookup reports an error are skipped.
				var (sbisSubject, err) = SbisApiFactory.Obj.GetCounteragentAsync(counteragent.Inn, counteragent.Kpp).Result;
				if (string.IsNullOrEmpty(err))
				{
					SbisSubjectFactory.Save(sbisSubject);
				}
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Picks the licence in Lics with the latest ValidToDate for the INN. It returns null when
		/// no licence matches or the lookup throws; the exception is logged.
		/// </summary>
		private RalleRo.Data.Factories.License.LicenseDocCount CheckMaxDocCount(string inn, bool before)
		{
			try
			{
				var maxValidTo = Lics.Where(w => w.Inn == inn).Max(s => s.ValidToDate);
				var maxLic = Lics.FirstOrDefault(f => f.Inn == inn && f.ValidToDate == maxValidTo);
				return maxLic == null ? null : RalleRo.Data.Factories.License.Licensing.CheckLicenseDocCount(maxLic);
			}
			catch (Exception e)
			{
				_logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Starts FillStatus on a background task, and the form closes without waiting for it.
		/// </summary>
		private void SbisDownloadForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			Task.Run(() =>
			{
				var docStatusFactory = new DocStatusFactory();
				docStatusFactory.FillStatus();
			});
		}

		/// <summary>
		/// Programmatic changes, including the reset below, arrive with Action Unknown and return
		/// early, so the handler does not re-enter itself. User checks on uncheckable nodes are
		/// undone.
		/// </summary>
		private void OrgTreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Action == TreeViewAction.Unknown)
				return;

			if (!((NodeTag)e.Node.Tag).CanChecked)
			{
				e.Node.Checked = false;
				return;
			}
		}
	}
}
