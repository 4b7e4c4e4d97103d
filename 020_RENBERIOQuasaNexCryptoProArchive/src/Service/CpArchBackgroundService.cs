/*
 * Simulates a long background job whose three stages are timed waits rather than real work. Run
 * hands Do to the thread pool and returns at once. Do then updates State, Description, Progress
 * and ObjectName and appends to Log, which callers read to follow the job. CancelExecute only
 * changes State, and Do reacts to that between stages. Any exception inside Do is logged and
 * leaves State as Fail.
 */
using System;
using System.Threading.Tasks;

using NLog;
using QuasaNex.Domain.Items.BackgroundService.Log;
using QuasaNex.Domain.Items.CryptoProArchive.BackgroundService;
using QuasaNex.Interface;


namespace RENBERIO.QuasaNex.CryptoProArchive.Service
{
    /// <summary>
    /// Background task with three timed stages. State moves from NotStarted to InProgress, then to
    /// Success, Fail or Canceled; the other members report progress and status while it runs.
    /// </summary>
    public class CpArchBackgroundService : ICpArchBackgroundService, IAppBackgroundTask
    {
        public Guid Id { get; set; }
        public string ActionName { get; set; }
        public string ObjectName { get; set; }
        public AppBackgroundTaskStateEnum State { get; set; }
        public string Description { get; set; }
        public int Progress { get; set; }
        public DateTime CreationDateTime { get; set; }
      
        public void CancelExecute()
        {
            State = AppBackgroundTaskStateEnum.Canceled;
            Description = "Задача отменена";
        }

        /// <summary>
        /// The task from Task.Run is discarded, so callers learn the outcome only through State,
        /// Description and Log.
        /// </summary>
        public async void Run()
        {
            _ = Task.Run(Do);
        }
        
        public AppBackgroundLog Log { get; set; } = new();

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// ObjectName and Progress keep their defaults, null and 0, until Do starts.
        /// </summary>
        public CpArchBackgroundService(CpArchBackgroundOpts opts)
        {
            Options = opts;
            Id = opts.Id;
            ActionName = opts.Name;
            State = AppBackgroundTaskStateEnum.NotStarted;
            Description = "Не запускалась";
            CreationDateTime = DateTime.Now;

        }

        public CpArchBackgroundOpts Options { get; set; }

        private void Do()
        {
            try
            {
                // Next excludes its upper bound, so rate is 5000 to 19999 ms. All three delays use
                // the same rate, so a rate of 8000 gives a run of about 24 seconds.
                Random random = new(DateTime.Now.Millisecond);
                var rateMin = 5000;
                var rateMax = 20000;
                var rate = random.Next(rateMin,rateMax);
                State = AppBackgroundTaskStateEnum.InProgress;
                Description = "Выполняется";
                Progress = 0;
                Log.AddInfo("Начало выполнения");
                Log.AddInfo("Выполняется первый этап");
                ObjectName = "Этап 1";
                Task.Delay(rate).Wait();
                Log.AddInfo("Первый этап завершен");
                Progress = 33;
                // Cancellation is checked after each stage, so a cancel request still waits out
                // the current delay.
                if (State == AppBackgroundTaskStateEnum.Canceled)
                {
                    return;
                }
                
                Log.AddInfo("Выполняется второй этап");
                ObjectName = "Этап 2";
                Task.Delay(rate).Wait();
                Log.AddInfo("Второй этап завершен");
                Progress = 66;
                
                if (State == AppBackgroundTaskStateEnum.Canceled)
                {
                    return;
                }
                // The third stage writes no log entry and leaves ObjectName and Progress at their
                // stage-two values.
                Task.Delay(rate).Wait();
                if (State == AppBackgroundTaskStateEnum.Canceled)
                {
                    return;
                }
                Log.AddInfo("Завершение работы");
                Log.AddInfo("Конец выполнения");
                Progress = 100;
                Description = "Завершена успешно";
                ObjectName = "";
                // Success is set last, so anyone who sees it also sees Progress at 100.
                State = AppBackgroundTaskStateEnum.Success;

            }

            catch (Exception e)
            {
                // Progress and ObjectName keep whatever values the failing stage left.
                _logger.Error(e, $"Ошибка при выполнении фоновой задачи {ActionName}.");
                State = AppBackgroundTaskStateEnum.Fail;
                Description = "Завершена с ошибкой";
            }

        }

    }
}
