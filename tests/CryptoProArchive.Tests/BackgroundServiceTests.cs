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
            // Constructing the task does not start it.
            Assert.Equal(AppBackgroundTaskStateEnum.NotStarted, task.State);

            task.Run();
            // The run is over once its state is past InProgress (Success, Fail or Canceled); its stages take 15 to 60 s.
            var until = DateTime.Now.AddMinutes(5);
            // The five-minute cap turns a hung task into a failed assert instead of a test that
            // never ends.
            while (task.State <= AppBackgroundTaskStateEnum.InProgress && DateTime.Now < until)
                Thread.Sleep(100);

            Assert.Equal(AppBackgroundTaskStateEnum.Success, task.State);
            Assert.Equal(100, task.Progress);
            Assert.Equal("Завершена успешно", task.Description);
        }
    }
}
