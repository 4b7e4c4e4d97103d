using System;
using System.Diagnostics;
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
            var watch = Stopwatch.StartNew();
            while (task.State != AppBackgroundTaskStateEnum.Success && watch.Elapsed < TimeSpan.FromSeconds(70))
                Thread.Sleep(200);

            Assert.Equal(AppBackgroundTaskStateEnum.Success, task.State);
            Assert.Equal(100, task.Progress);
            Assert.Equal("Завершена успешно", task.Description);
        }
    }
}
