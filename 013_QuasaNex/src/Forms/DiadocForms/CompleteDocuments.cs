/*
 * A form for maintaining downloaded Diadoc documents that runs one of three jobs: re-fetch
 * documents with incomplete file sets or docx files that fail the signature check, extract text
 * for media that has none, or fill empty document dates. Each job starts from a button handler
 * that checks InProcess, sets it and runs; the job itself sets it back to false. The InProcess
 * setter enables or disables the buttons and the connection control. The inProcess field also
 * makes FormClosing refuse a user close while a job is running.
 */
using DiadocApiAction.ApiCommand;
using NLog;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.License;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Download.Diadoc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace QuasaNex.Forms.DiadocForms
{
	public partial class CompleteDocuments : Form
	{
		protected readonly Logger _logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Ids from ExamineComplectFiles; set through NotComplectDoc so the label count follows,
		/// and reset to an empty array after a successful update.
		/// </summary>
		private long[] notComplectDoc;
		private List<(long number, byte[] content, string uri)> nonInnerList;
		/// <summary>
		/// Read directly by FormClosing and ControlEnabled; writing through InProcess also toggles
		/// the controls.
		/// </summary>
		private bool inProcess;
		private bool readyForAction;

		public CompleteDocuments()
		{
			InitializeComponent();
			Init();
		}

		/// <summary>
		/// Runs after InitializeComponent, so the connection control docked at the top is added
		/// over the already built panel.
		/// </summary>
		private void Init()
		{
			diadocConnect = new UserControls.DiadocConnect() { Dock = DockStyle.Top };
			Controls.Add(diadocConnect);

			labelComplect.Text = string.Empty;
			labelUpddoc.Text = string.Empty;
			labelRecognize.Text = string.Empty;
			labelDocDate.Text = string.Empty;

			// The date group is 58 pixels high and hidden by default, so showing it grows the form
			// by 60 to keep it inside the client area.
			if (ApplicationProperty.IsDebug
				|| Licensing.HasVelrolorLicense)
			{
				groupBoxGetDocDate.Visible = true;
				Height += 60;
			}
		}

		private bool ReadyForAction
		{
			get { return readyForAction; }
			set { readyForAction = value; }
		}

		private long[] NotComplectDoc
		{
			get { return notComplectDoc; }
			set {
				notComplectDoc = value;
				// Count() runs on the new value, so assigning null throws here.
				labelComplect.Text = $@"Документы требующие обработки: {notComplectDoc.Count()}";
				ReadyForAction = true;
			}
		}

		private List<(long number, byte[] content, string uri)> NonInnerList
		{
			get { return nonInnerList; }
			set { nonInnerList = value;
				ReadyForAction = true;
			}
		}

		private UserControls.DiadocConnect diadocConnect { get; set; }

		private bool InProcess
		{
			get { return inProcess; }
			set { inProcess = value;
				ControlEnabled(inProcess);
			}
		}

		private void buttonTest_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Gathers candidates locally, checks the connection, fetches fresh data for documents of
		/// the connected organizations, then updates them in one UpdateAsync call.
		/// </summary>
		private async void buttonRun_ClickAsync(object sender, EventArgs e)
		{
			if (InProcess) return;

			inProcess = true;
			Cursor = Cursors.WaitCursor;

			labelUpddoc.Text = $@"Выборка сведений из Диадок";
			var orgCommand = new OrganizationCommand();
			var docCommand = new DocumentCommand();
			var upddoc = new DiadocDocument(null);
			var myOrg = orgCommand.GetMyOrganizations();

			NotComplectDoc = new DiadocFlowFactory().ExamineComplectFiles();
			var diadocMinimal = new DiadocFlowFactory().GetMinimalDiadocFlowList(NotComplectDoc);
			var invalidDocx = new DiadocFlowFactory().GetDocIdByFileExtension("docx");
			// Docx documents whose signature check fails are added to the same list as the
			// incomplete ones.
			var failedCheckSignature = new DiadocFlowFactory().MassiveCheckSignature(invalidDocx);
			diadocMinimal.AddRange(failedCheckSignature);

			_logger.Info($"Обновление документов с недополученными архивами файлов: {NotComplectDoc.Count()} и с \"битыми\" docx: {failedCheckSignature.Count()}");

			if (diadocMinimal.Count()==0)
			{
				labelUpddoc.Text = $@"Нет документов для обработки";
				InProcess = false;
				Cursor = Cursors.Default;
				return;
			}
			labelUpddoc.Text = $@"Документов для обработки: {diadocMinimal.Count()}";

			// If the check fails the handler stops without showing a message.
			var checkConnection = new ApiCommand().CheckClientId(null);
			if (!checkConnection)
			{
				InProcess = false;
				Cursor = Cursors.Default;
				return;
			}

			// Only documents whose organization belongs to the current connection can be fetched;
			// the rest are named in the final summary.
			var actual = diadocMinimal.Where(w => myOrg.Organizations.Exists(ex => ex.OrgId == w.DiadocOrg.OrgId))
				.ToList();

			var items = new List<DiadocRow>();
			var request = 0;
			foreach (var act in actual)
			{
				// The box for fetching comes from the connection's organization list, while
				// PrepareDocument gets the first box stored on the document's own organization.
				var box = myOrg.Organizations.FirstOrDefault(f => f.OrgId == act.DiadocOrg.OrgId).Boxes;
				var doc = docCommand.GetDocument(box.FirstOrDefault().BoxId, act.DiadocMessageId, act.DiadocEntityId);
				var row = upddoc.PrepareDocument(doc, act.DiadocOrg.Boxes.FirstOrDefault());
				// Rows that PrepareDocument rejects are skipped and not counted in request.
				if (row == null) continue;
				items.Add(row);
				labelUpddoc.Text = string.Format("Выбрано сведений из Диадок для документов: {0}", ++request);
				labelUpddoc.Refresh();
			}

			var curUpd = 0;
			var progress = new Progress<int>((pre) =>
			{
				labelUpddoc.Text = string.Format("Документов обновлено: {0} из {1}", pre, diadocMinimal.Count);
				curUpd = pre;
			});

			var maxRequestDiadocZipFiles = LocalSettings.Instance.MaxRequestDiadocZipFiles;
			// The zip request limit is forced to 10 for this run and restored afterwards, also
			// when UpdateAsync throws.
			LocalSettings.Instance.MaxRequestDiadocZipFiles = 10;
			try
			{
				await upddoc.UpdateAsync(progress, items, true);
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
				InProcess = false;
				Cursor = Cursors.Default;
				return;
			}
			finally
			{
				LocalSettings.Instance.MaxRequestDiadocZipFiles = maxRequestDiadocZipFiles;
			}

			var strBuilder = new StringBuilder();
			strBuilder.AppendLine($"Документов обработано {request} из {diadocMinimal.Count()}\n");
			// Example: 5 candidates, 3 from connected organizations: the summary reads 3 of 5 at
			// most, then lists each distinct short name of the other organizations once.
			if (diadocMinimal.Count()!=actual.Count())
			{
				strBuilder.AppendLine("Для обновления документов следующих организаций выберите другое соединение с Диадок.");
				diadocMinimal.Where(w => !myOrg.Organizations.Any(a => a.OrgId == w.DiadocOrg.OrgId))
					.Select(s => s.DiadocOrg.ShortName)
					.Distinct()
					.ToList()
					.ForEach(f=> strBuilder.AppendLine($" - {f}"));
			}

			MessageBox.Show(strBuilder.ToString(),"Обновление документов");

			NotComplectDoc = new long[] { };
			InProcess = false;
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// The InProcess setter assigns the field before calling this, so the field and the
		/// parameter agree.
		/// </summary>
		private void ControlEnabled(bool inProgress)
		{
			diadocConnect.Enabled = !inProcess;
			this.GetAllControls<Button>().ForEach(c => c.Enabled = !inProgress);
		}

		private void CompleteDocuments_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only closes started by the user are cancelled; other close reasons still close the
			// form during a job.
			if (inProcess && e.CloseReason== CloseReason.UserClosing)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The finally block clears InProcess even when fetching or writing throws.
		/// </summary>
		private async void ProcessRecognize()
		{
			try
			{
				NonInnerList = new MediaFactory().FetchListMediaNonInnerText();
				var progress = new Progress<int>((pre) =>
				{
					// Reads the field that the NonInnerList assignment above has just set.
					labelRecognize.Text = $@"Извлечено текстовое содержимое для документов: {pre} из {nonInnerList.Count}";
				});

				var recognize = new DiadocDocument(null);
				await recognize.WriteInnerTextsAsync(progress, NonInnerList);
			}
			finally
			{
				InProcess = false;
			}
		}

		/// <summary>
		/// ProcessRecognize is async void and is not awaited; it returns InProcess to false itself
		/// when extraction has finished.
		/// </summary>
		private void buttonRecognize_Click(object sender, EventArgs e)
		{
			if (InProcess) return;
			InProcess = true;
			ProcessRecognize();
		}

		/// <summary>
		/// As with text extraction, the date fill runs without being awaited and returns InProcess
		/// to false itself when it has finished.
		/// </summary>
		private void buttonGetDocDate_Click(object sender, EventArgs e)
		{
			if (InProcess) return;
			InProcess = true;
			ProcessUpdateDocDateAsync();
		}

		private async void ProcessUpdateDocDateAsync()
		{
			// The fixed explanatory text in labelInfo is replaced for the rest of the form's life.
			labelInfo.Text = "Будет произведен поиск и заполнение даты для неформализованных документов, у которых в Диадок не заполнено значение даты документа.";
			var progress = new Progress<string>((pre) =>
			{
				labelDocDate.Text = pre;
			});

			var upddoc = new DiadocDocument(null);
			try
			{
				await upddoc.WriteEmptyDocDateAsync(progress);
			}
			finally
			{
				InProcess = false;
			}
		}
	}
}
