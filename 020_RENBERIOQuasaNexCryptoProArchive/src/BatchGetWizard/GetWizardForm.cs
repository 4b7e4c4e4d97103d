/*
 * Drives a three-step wizard (document list, archive settings, retrieval) that fetches enriched
 * signatures from an archive service for the documents passed to the constructor. The Prev and
 * Next buttons move CurrentStep by one enum value, and TryToChangeStep initializes the matching
 * cached view and docks it in contentPanel. Entering the retrieval step runs ProcessItems in two
 * background phases: first the stored archive container ids are looked up for each document, then
 * each container's status is polled and its signatures are fetched once it is ready. Both phases
 * report through one IProgress callback, which writes the colored log, moves the progress bar and
 * updates the success and error counters that the summary lines read.
 */
using Autofac;
using NLog;
using RENBERIO.QuasaNex.CryptoProArchive.BatchSendWizard;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using QuasaNex.Core.Extensions;
using QuasaNex.Domain.Items.CryptoProArchive;
using QuasaNex.Domain.Items.MainTreeView;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace RENBERIO.QuasaNex.CryptoProArchive.BatchGetWizard
{
  public partial class GetWizardForm : Form
  {
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private GetWizardStep _prevStep;
    private GetWizardStep _currentStep;

    /// <summary>
    /// Текущий шаг пошаговой загрузки подписей из КриптоПро Архив
    /// </summary>
    public GetWizardStep CurrentStep
    {
      get => _currentStep;
      // Assigning the same step is ignored, so _prevStep keeps the step from before the last real
      // change.
      set
      {
        if (_currentStep != value)
        {
          _prevStep = _currentStep;
          _currentStep = value;
        }
      }
    }

    /// <summary>
    /// Минимальный шаг пошаговой процедуры
    /// </summary>
    private GetWizardStep MinStep
    { get; set; }

    /// <summary>
    /// Максимальный шаг пошаговой процедуры
    /// </summary>
    private GetWizardStep MaxStep
    { get; set; }

    /// <summary>
    /// Сконфигурированный стэк из UserControl-контролов, используемых в форме
    /// </summary>
    private readonly Dictionary<GetWizardStep, UserControl> steps = new Dictionary<GetWizardStep, UserControl>
    {
      { GetWizardStep.DocsToGet, new DocsToGetView() },
      { GetWizardStep.CpArchiveSettings, new CryptoProArchSettingsView() },
      { GetWizardStep.GettingProcess, new GettingProcessView() },
    };

    /// <summary>
    /// Контекст выполнения процедуры отправки. Используется для передачи параметров из одного шага пошаговой процедуры в другой
    /// </summary>
    private readonly WizardContext _wizardCtx;

    /// <summary>
    /// Список выбранных для загрузки документов.
    /// </summary>
    private List<DocReview> _list;

    /// <summary>
    /// These counters are filled by the progress callback. Each reset report zeroes them, so after
    /// a phase they hold only that phase's results, which its summary lines read.
    /// </summary>
    private int _successCount;
    private int _errorCount;

    /// <summary>
    /// Guards the body of the progress callback, which updates the bar, the log and the counters.
    /// </summary>
    private object _lock = new object();

    /// <summary>
    /// Инициализация новой формы.
    /// </summary>
    /// <param name="list">Список выбранных для загрузки документов.</param>
    public GetWizardForm(List<DocReview> list)
    {
      InitializeComponent();

      _list = list;

      // None comes before any real step, so the first ChangeView below is a real change away from
      // it.
      _currentStep = GetWizardStep.None;
      _wizardCtx = new WizardContext();

      // MinStep and MaxStep bound Prev/Next navigation and decide when Next closes the form.
      MinStep = GetWizardStep.DocsToGet;
      MaxStep = GetWizardStep.GettingProcess;

      // Shows the document list step at once. TryToChangeStep is async void, but this branch has
      // no await, so it completes synchronously inside the constructor.
      TryToChangeStep(GetWizardStep.DocsToGet);
    }

    /// <summary>
    /// Обработка перехода к следующему шагу процедуры.
    /// </summary>
    /// <param name="newStep">Номер нового шага процедуры.</param>
    private async void TryToChangeStep(GetWizardStep newStep)
    {

      // Each branch calls Init on the cached view before showing it. The view therefore reflects
      // the current list or context every time its step is entered, including when the user goes
      // back.
      if (newStep == GetWizardStep.DocsToGet)
      {
        var view = steps[GetWizardStep.DocsToGet] as DocsToGetView;
        view.Init(_list);

        ChangeView(view, newStep);
      }
      else if (newStep == GetWizardStep.CpArchiveSettings)
      {
        var view = steps[GetWizardStep.CpArchiveSettings] as CryptoProArchSettingsView;
        view.Init(_wizardCtx);
        
        ChangeView(view, newStep);
      }
      else if (newStep == GetWizardStep.GettingProcess && CurrentStep == GetWizardStep.CpArchiveSettings)
      {
        // The retrieval step is entered only from the settings step, and only if that step's
        // validation passes; otherwise nothing changes.
        if (!(steps[GetWizardStep.CpArchiveSettings] as CryptoProArchSettingsView).ValidateStep())
        {
          return;
        }

        var view = steps[GetWizardStep.GettingProcess] as GettingProcessView;

        view.Init();
 
        try
        {
          // With an empty list, the message goes to the retrieval view's log while the settings
          // view stays shown. The finally block still runs.
          if (!_list.Any())
          {
            WriteToLog(view.LogBox, "Не выбрано ни одного документа для обработки.", Color.Black);
            return;
          }
          
          ChangeView(view, newStep);

          // Navigation is locked while processing. The finally block re-enables it, and because
          // CurrentStep is now MaxStep, Next reads "Готово" and closes the form.
          buttonPrev.Enabled = false;
          buttonNext.Enabled = false;

          // Exceptions escaping ProcessItems land in the catch below, because this method is async
          // void and no caller can observe them.
          await ProcessItems(view, _list);
        }
        catch (Exception ex)
        {
          var msg = "Ошибка при получении подписей из КриптоПро Архив";
          _logger.Error(ex, msg);

          MessageBox.Show(msg + ":\n" + ex.Message, "Получение подписей из КриптоПро Архив", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        finally
        {
          buttonPrev.Enabled = true;
          buttonNext.Enabled = true;

          // Runs on every exit path, including an empty list and an error.
          view.ProgressBar.Visible = false;
        }
      }
    }


    /// <summary>
    /// Изменение отображаемого UserControl.
    /// </summary>
    /// <param name="view">UserControl - отображаемый контрол.</param>
    /// <param name="newStep">Номер нового шага процедуры.</param>
    private void ChangeView(UserControl view, GetWizardStep newStep)
    {
      // A null view leaves both the step and the panel unchanged.
      if (view != null)
      {
        CurrentStep = newStep;

        // Only one step view is hosted at a time. Clearing removes the previous view without
        // disposing it, so the cached instance in steps can be added again later.
        contentPanel.Controls.Clear();

        view.Dock = DockStyle.Fill;
        contentPanel.Controls.Add(view);

        // Runs after CurrentStep is set, because button state is derived from it.
        ButtonsChanged();
      }
    }


    /// <summary>
    /// Непосредственная обработка выбранных для загрузки документов.
    /// </summary>
    /// <param name="obj">Контрол процесса загрузки.</param>
    /// <param name="list">Список выбранных для загрузки документов.</param>
    private async Task ProcessItems(GettingProcessView obj, List<DocReview> list)
    {
      obj.LogBox.Clear();

      obj.BreakProcess.Enabled = true;
      
      obj.ProgressBar.Visible = true;

      // This Progress<T> is created on the UI thread and posts each report back to that thread.
      // The callback may therefore touch controls even when Report is called from the Task.Run
      // workers below.
      IProgress<ProgressInfo> progress = new Progress<ProgressInfo>(info =>
      {
        lock (_lock)
        {
          // A reset report starts a phase: it rescales the bar to the phase's item count, shows
          // the phase title and zeroes the counters, ignoring any other fields.
          if (info.Reset)
          {
            obj.ProgressBar.Value = 0;
            obj.ProgressBar.Maximum = info.Maximum;
            obj.CurrentProcessLabel.Text = info.CurrentProcess;

            _successCount = 0;
            _errorCount = 0;
            
            return;
          }
  
          // Messages are colored by kind: errors dark red, headers and info black, anything else
          // green.
          if (!string.IsNullOrEmpty(info.Msg))
          {
            Color color = Color.Black;
            
            if (info.IsError)
            {
              color = Color.DarkRed;
            }
            else if(info.IsHeader)
            {
              color = Color.Black;
            }
            else if (info.IsInfo)
            {
              color = Color.Black;
            }
            else
            {
              color = Color.Green;
            }

            // Headers get a blank line before them, so each document or container starts a new
            // block in the log.
            if (info.IsHeader)
            {
              WriteToLog(obj.LogBox, "", Color.Black, true);
            }

            WriteToLog(obj.LogBox, info.Msg, color, true);
            // Only non-header messages are counted. Errors count as failures, and messages without
            // IsInfo count as successes; info lines such as the wait notices are not counted.
            // Counting is per message, not per container.
            if (!info.IsHeader)
            {
              WriteToLog(obj.LogBox, "", Color.Black, false);
              
              if (info.IsError)
              {
                _errorCount++;
              }
              else if(!info.IsInfo)
              {
                _successCount++;
              }
            }
          }

          // Position 0 means no position, so message-only reports leave the bar alone. The workers
          // send i, which runs from 1 to Count, within the Maximum set by the reset.
          if (info.Position != 0)
          {
            obj.ProgressBar.Value = info.Position;
          }
        }
      });

      var cpaApi = new CryptoProArchApi();

      // If the service is not ready for auth, neither phase runs and only the connection-parameter
      // error is logged.
      if (cpaApi.ReadyForAuth())
      {
        var batchServ = new CpArchBatchService();

        // First phase: the bar spans the number of documents.
        progress.Report(new ProgressInfo
        {
          Reset = true,
          Maximum = list.Count,
          CurrentProcess = "Получение из БД данных о ранее отправленных КриптоПро Архив подписях"
        });

        WriteToLog(obj.LogBox, "Получение из БД данных о ранее отправленных КриптоПро Архив подписях".ToUpper(), Color.Blue, true);            
        // Runs the database lookup off the UI thread. The result may hold more entries than there
        // are documents, because each document can add several containers.
        var allDocSendResults = await Task.Run(() => SelectCryptoProArchIdsFromDbAsync(list, progress, batchServ));        
        
        WriteToLog(obj.LogBox, " ", Color.Black, true);            
        // At this point _successCount is the number of success messages from the first phase,
        // shown here as containers found.
        WriteToLog(obj.LogBox, $"Найдено контейнеров: {_successCount}.", Color.Blue);        
        
        // Second phase: the bar is rescaled to the number of containers found, and the counters
        // are reset.
        progress.Report(new ProgressInfo
        {
          Reset = true,
          Maximum = allDocSendResults.Count,
          CurrentProcess = "Получение обогащенных подписей из КриптоПро Архив"
        });

        WriteToLog(obj.LogBox, "", Color.Black, true);
        WriteToLog(obj.LogBox, "", Color.Black, true);
        WriteToLog(obj.LogBox, "Получение обогащенных подписей из КриптоПро Архив".ToUpper(), Color.Blue, true);

        await Task.Run(() => ReceivingEnrichSignsAsync(allDocSendResults, cpaApi, progress));
        
        WriteToLog(obj.LogBox, " ", Color.Black, true);
        WriteToLog(obj.LogBox, "Получено контейнеров с подписями:", Color.Blue);            
        // Total is the second phase's successes plus its errors.
        WriteToLog(obj.LogBox, "\n    Всего:     \t" + (_successCount + _errorCount), Color.Blue);            
        WriteToLog(obj.LogBox, "\n    Успешно:   \t" + _successCount, Color.Green);            
        WriteToLog(obj.LogBox, "\n    С ошибками:\t" + _errorCount, Color.DarkRed);                                
      }
      else
      {
        WriteToLog(obj.LogBox, $"Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).", Color.DarkRed);
      }
      
      WriteToLog(obj.LogBox, "\n\nЗагрузка завершена. Нажмите кнопку \"Готово\".", Color.Blue);
      WriteToLog(obj.LogBox, "", Color.Blue);      
      
      // Hides the phase label and disables the break control; the caller's finally block hides the
      // progress bar.
      obj.CurrentProcessLabel.Visible = false;              
      obj.BreakProcess.Enabled = false;
    }


    /// <summary>
    /// Looks up archive ids for each document in turn. A failure for one document is logged as an
    /// error and the loop continues with the next.
    /// </summary>
    private async Task<List<SendToCpaResult>> SelectCryptoProArchIdsFromDbAsync(List<DocReview> list, IProgress<ProgressInfo> progress, CpArchBatchService batchServ)
    {
      var i = 0;
      var allDocSendResults = new List<SendToCpaResult>();
      
      foreach (var doc in list)
      {
        try
        {                                                        
          // The ++i inside the message makes i the 1-based index, which is later reported as the
          // bar position even when the lookup throws.
          progress.Report(new ProgressInfo { Msg = $"Документ {++i} из {list.Count} - {doc.DocName}", IsHeader = true});          
          var docSendResult = await batchServ.SelectCryptoProArchIdFromDbAsync(doc.DocId, doc.DocName, _wizardCtx, progress);                    
          // A null result adds nothing for that document.
          if (docSendResult != null)
          {
            allDocSendResults.AddRange(docSendResult);                          
          }          
        }
        catch (Exception ex)
        {
          progress.Report(new ProgressInfo { Msg = $"Ошибка: {ex.Message}.", IsError = true});          
        }
        
        progress.Report(new ProgressInfo { Position = i });          
        
      }     

      return allDocSendResults;      
    }    

    /// <summary>
    /// Processes each container in turn. It reads the container's status, waits while the service
    /// is still applying changes, and fetches enriched signatures only when the status is Prepared.
    /// Every failure is logged as an error and the loop moves on.
    /// </summary>
    private async Task ReceivingEnrichSignsAsync (List<SendToCpaResult> allDocSendResults, CryptoProArchApi cpaApi, IProgress<ProgressInfo> progress)
    {
      var i = 0;
      var batchSrv = new CpArchBatchService();

      foreach (var sendedDoc in allDocSendResults)
      {
        try                                         
        { 
          progress.Report(new ProgressInfo { Msg = $"Контейнер {++i} из {allDocSendResults.Count} - {sendedDoc.DocName}", IsHeader = true});          

          var result = await cpaApi.GetDocStatus(sendedDoc.CpaDocId);
          if (string.IsNullOrEmpty(result.errStr))
          {
            if (result.status == ContainerStatus.ChangesMade || result.status == ContainerStatus.ChangesMadeAfterEmail)
            {
              // Polling runs while loopCount passes the test with values 1 to 19, so there are at
              // most 19 rechecks, each after a 10-second sleep, about 190 seconds in all. Any
              // status other than the two change states ends it early.
              var loopCount = 1;
              while (loopCount++ < 20)
              {
                System.Threading.Thread.Sleep(10000);

                result = await cpaApi.GetDocStatus(sendedDoc.CpaDocId);
                if (string.IsNullOrEmpty(result.errStr))
                {
                  if (result.status == ContainerStatus.ChangesMade || result.status == ContainerStatus.ChangesMadeAfterEmail)
                  {
                    progress.Report(new ProgressInfo { Msg = $"    подождите, данные обрабатываются в КриптоПро Архив [{DateTime.Now.ToString("HH:mm:ss")}]", IsInfo = true});          
                  }
                  else
                  {
                    break;
                  }
                }
                else
                {
                  progress.Report(new ProgressInfo { Msg = $"Ошибка: не получен статуса контейнера: {result.errStr}.", IsError = true});                            
                  // After breaking on a status error, the status check below still runs on that
                  // failed result.
                  break;
                }
              }                                          
            }
            
            // Also reached when polling runs out while changes are still in progress. That case is
            // logged as an error with the status description.
            if (result.status == ContainerStatus.Prepared)
            {
              await batchSrv.ReceivingEnrichSignsAsync(cpaApi, sendedDoc.CpaDocId, progress);                                          
            }
            else
            {                                          
              progress.Report(new ProgressInfo { Msg = $"Ошибка: контейнер находится в статусе \"{result.status.GetDescription()}\".", IsError = true});          
            }                                          
          }
          else
          {
            progress.Report(new ProgressInfo { Msg = $"Ошибка: не получен статуса контейнера: {result.errStr}.", IsError = true});                            
          }
        }
        catch(Exception ex)
        {        
          progress.Report(new ProgressInfo { Msg = $"Ошибка: {ex.Message}.", IsError = true});          
        }
                                                              
        // Moves the bar even after a failure, so it always reaches the container count.
        progress.Report(new ProgressInfo { Position = i });
      }      
    }

    /// <summary>
    /// Вывести информацию в журнал загрузки.
    /// </summary>
    /// <param name="logBox">Контрол журнала.</param>
    /// <param name="text">Добавляемый текст.</param>
    /// <param name="color">Цвет добавленного текста.</param>
    /// <param name="addNewLine">Признак добавления символа перехода на новую строку.</param>
    private void WriteToLog(RichTextBox logBox, string text, Color color, bool addNewLine = false)
    {
      // Setting SelectionColor before AppendText gives the appended text that color, and
      // ScrollToCaret keeps the newest line in view.
      logBox.SuspendLayout();
      logBox.SelectionColor = color;
      logBox.AppendText(addNewLine ? $"{text}{Environment.NewLine}" : text);
      logBox.ScrollToCaret();
      logBox.ResumeLayout();
    }

    /// <summary>
    /// Установить доступность кнопок навигации по пошаговой процедуре.
    /// </summary>
    private void ButtonsChanged()
    {
      // Steps are compared as integers, so the enum's declared order defines navigation. On the
      // first step Prev is disabled, and on the last step Next shows "Готово".
      buttonPrev.Enabled = (int)CurrentStep > (int)MinStep;
      buttonNext.Text = (CurrentStep == MaxStep) ? "Готово" : "Далее";
    }

    /// <summary>
    /// Обработка нажатия кнопки [ДАЛЕЕ].
    /// </summary>
    private void buttonNext_Click(object sender, EventArgs e)
    {
      // On the last step, Next closes the form instead of moving on.
      if (CurrentStep == MaxStep)
      {
        Close();
      }
      else
      {
        // Relies on neighbouring steps having neighbouring enum values. TryToChangeStep ignores
        // the retrieval step unless the move comes from the settings step.
        TryToChangeStep(CurrentStep + 1);
      }
    }

    /// <summary>
    /// Обработка нажатия кнопки [НАЗАД].
    /// </summary>
    private void buttonPrev_Click(object sender, EventArgs e)
    {
      // Never moves below MinStep; Prev is disabled there in any case by ButtonsChanged.
      if (CurrentStep > MinStep)
      {
        TryToChangeStep(CurrentStep - 1);
      }
    }

    /// <summary>
    /// Empty handler, wired to FormClosed in the designer.
    /// </summary>
    private void SendWizardForm_FormClosed(object sender, FormClosedEventArgs e)
    {}    
  }
}
