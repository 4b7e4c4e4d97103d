/*
 * Checks the background task by polling its state and progress from the test thread, since Run
 * returns while the stages are still going. One test expects a full run to end in Success at 100
 * percent. The other cancels once progress reaches 66 and expects the task to stay at Canceled
 * with that progress.
 */
using System;
using System.Linq;
using System.Threading;
using QuasaNex.Domain.Items.CryptoProArchive.BackgroundService;
using QuasaNex.Interface;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using Xunit;

namespace CryptoProArchive.Tests
{
    public class BackgroundServiceTests
    {
        [Fact]
        public void TaskRunsItsThreeStagesToSuccess()
        {
            var task = new CpArchBackgroundService(new CpArchBackgroundOpts { Id = Guid.NewGuid(), Name = "Тестовая фоновая задача" });
            Assert.Equal(AppBackgroundTaskStateEnum.NotStarted, task.State);

            task.Run();
            // The run is over once its state is past InProgress (Success, Fail or Canceled); its stages take 15 to 60 s.
            var until = DateTime.Now.AddMinutes(5);
            while (task.State <= AppBackgroundTaskStateEnum.InProgress && DateTime.Now < until)
                Thread.Sleep(100);

            Assert.Equal(AppBackgroundTaskStateEnum.Success, task.State);
            Assert.Equal(100, task.Progress);
            Assert.Equal("Завершена успешно", task.Description);
        }

        [Fact]
        public void TaskCancelledInItsLastStageStaysCancelled()
        {
            var task = new CpArchBackgroundService(new CpArchBackgroundOpts { Id = Guid.NewGuid(), Name = "Тестовая фоновая задача" });
            task.Run();
            // The two-minute limit keeps a stuck task from hanging the run, so the assert below
            // fails instead.
            var until = DateTime.Now.AddMinutes(2);
            // Waits until progress reaches 66, which the test takes as the start of the last of
            // the three stages.
            while (task.Progress < 66 && DateTime.Now < until)
                Thread.Sleep(100);

            task.CancelExecute();
            // The last stage lasts under 20 s.
            Thread.Sleep(21000);

            // Comparing one tuple reports state, progress and description together when any of
            // them differs.
            Assert.Equal((AppBackgroundTaskStateEnum.Canceled, 66, "Задача отменена"), (task.State, task.Progress, task.Description));
        }
    }
}
