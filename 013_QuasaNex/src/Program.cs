/*
 * Starts the desktop client as a single instance guarded by a named mutex, then registers services
 * in a container and runs the start form. A second launch looks up the running process by
 * executable name, brings its window forward and exits with code 1. Unhandled exceptions from the
 * UI thread, the app domain and unobserved tasks are logged and flushed before the process is
 * killed. The UI-thread and app-domain paths first ask whether to build an error report archive,
 * which is then shown in Explorer.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using DiadocApiAction;
using DiadocSenderThree;
using RalleRo;
using QuasaNex.Forms.Other;
using QuasaNex.Interface;
using QuasaNex.Interface.DomainLogic;
using QuasaNex.Services.AppBackgroundTask;
using QuasaNex.Services.AppReport;
using QuasaNex.UserActivity.Logger;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading.Tasks;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using RENBERIO.QuasaNex.DomainLogic.CryptoProArch;
using QuasaNex.Services.Tag;
using LogManager = NLog.LogManager;

namespace QuasaNex
{
    internal static class Program
    {
        /// <summary>
        /// Name of the mutex whose first creator becomes the running instance; processes using a
        /// different name would not see each other.
        /// </summary>
        private const string MutexName = "OI.B2QuasaNex";

        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        internal static extern IntPtr SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [STAThread]
        private static void Main(string[] args)
        {
            // Assigns rather than adds, so HTTPS connections made through ServicePointManager use
            // TLS 1.2 only.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // The handlers are attached before startup continues, so failures from this point on
            // are logged.
            Application.ThreadException += ApplicationOnThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;

            Logger.Info("Старт программы. Версия: " + Assembly.GetExecutingAssembly().GetName().Version);

            // With initiallyOwned true, createdNew is true only for the process that created the
            // mutex; a later launch gets false while the first still holds it.
            using (var mutex = new Mutex(true, MutexName, out bool createdNew))
            {
                if (createdNew)
                {
                    var builder = new ContainerBuilder();
                    builder.RegisterModule<DiadocApiActionModule>();
                    builder.RegisterModule<DiadocSenderModule>();
                    builder.RegisterModule<RalleRoActionModule>();
                    // The background task service is one shared instance, also exposed under every
                    // interface it implements; the other types registered here get a new instance
                    // per resolve.
                    builder.RegisterType<AppBackgroundTaskService>().As<IAppBackgroundTaskService>().AsImplementedInterfaces().SingleInstance();
                    builder.RegisterType<CpArchBackgroundService>().As<ICpArchBackgroundService>();
                    builder.RegisterType<TagDocumentService>().As<ITagDocumentService>();
                    builder.RegisterType<CryptoProLogic>().As<ICryptoProLogic>();
                    builder.RegisterType<UserActionLoggerService>().As<IUserActionLogger>();
                    ServiceLocator.SetContainer(builder);

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new ApplicationStart());
                    return;
                }

                try
                {
                    // Takes the first process with this executable's file name and a different id;
                    // if none is found, otherProcess is null and the next line throws into the
                    // catch.
                    var otherProcess = Process
                        .GetProcessesByName(Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.ModuleName))
                        .FirstOrDefault(p => p.Id != Process.GetCurrentProcess().Id);
                    SetForegroundWindow(otherProcess.MainWindowHandle);
                    // nCmdShow 1 restores the window if minimized and shows it.
                    ShowWindow(otherProcess.MainWindowHandle, 1);
                }
                catch
                {
                    MessageBox.Show("Клиентская часть приложения \"Баланс-2: Архив ЭДО\" уже запущена.", "Клиентская часть приложения уже запущена", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                finally
                {
                    // Runs whether activation worked or not, ending the second instance with exit
                    // code 1.
                    Environment.Exit(1);
                }
            }
        }

        private static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Only exceptions that no handler has marked observed go on to logging and
            // termination.
            if (e.Observed)
            {
                return;
            }

            Logger.Error(e.Exception, "Непредвиденная ошибка (TaskSchedulerOnUnobservedTaskException)");
            // Flushing comes before Kill because Kill ends the process at once and buffered log
            // entries would be lost.
            LogManager.Flush();
            Process.GetCurrentProcess().Kill();
        }

        private static void ApplicationOnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception, "ApplicationOnThreadException");
        }

        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed object and may not derive from Exception; such a value is
            // wrapped so HandleException always gets an Exception carrying its text.
            HandleException(e.ExceptionObject as Exception ?? new Exception("Необработанное исключение не унаследованное от System.Exception: " + e.ExceptionObject), "CurrentDomainOnUnhandledException");
        }

        private static void HandleException(Exception ex, string suffix)
        {
            // The empty catch lets any failure while logging, showing the form or building the
            // report still reach Kill in finally.
            try
            {
                Logger.Error(ex, "Непредвиденная ошибка (" + suffix + ")");
                LogManager.Flush();
                // A report is built only when the user answers Yes.
                if (ErrorForm.ShowForm("К сожалению, произошла непредвиденная ошибка.\n\n" + ex.Message + "\n\nСформировать отчет об ошибке для передачи разработчикам?", "Непредвиденная ошибка", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    CreateErrorReport();
                }
            }
            catch
            {
            }
            finally
            {
                // Kill ends the process without running further handlers, so the application never
                // continues after an unhandled exception.
                Process.GetCurrentProcess().Kill();
            }
        }

        private static void CreateErrorReport()
        {
            var previousCursor = Cursor.Current;
            // A wait cursor is shown while the archive is built, and finally restores the previous
            // cursor even if building throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var archivePath = AppReportService.GetArchived(out string error);
                // An empty error string means success; otherwise only the error text is shown.
                if (string.IsNullOrEmpty(error))
                {
                    // Explorer opens only when both the archive and its folder exist; /select
                    // opens the folder with the file highlighted.
                    if (File.Exists(archivePath) && Directory.Exists(Path.GetDirectoryName(archivePath)))
                    {
                        Process.Start("explorer.exe", "/select, \"" + archivePath + "\"");
                    }
                }
                else
                {
                    MessageBox.Show(error, "Ошибка при формировании отчета о работе программы", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                Cursor.Current = previousCursor;
            }
        }
    }
}
