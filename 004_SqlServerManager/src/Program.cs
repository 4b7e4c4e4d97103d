/*
 * Starts a Windows Forms app that builds the main form from the command-line arguments, launches
 * its asynchronous work and shows the window unless a /verysilent argument is present.
 * Application.Run has no main form, so closing the window does not end the message loop.
 * UI-thread, domain-wide and unobserved task exceptions all go to one routine that logs to the
 * temp folder, may show a message box, and exits with code 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SqlServerManager
{

    internal static class Program
    {

        [STAThread]
        private static void Main(string[] args)
        {

            // Handlers are attached before the form is built, so failures in its constructor or
            // startup work are also caught.
            Application.ThreadException +=
                ApplicationOnThreadException;
            AppDomain.CurrentDomain.UnhandledException +=
                CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException +=
                TaskSchedulerOnUnobservedTaskException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var form = new MainForm(args);

            // Not awaited: Main carries on to show the form while form.Do is still running.
            Do(form);

            // ToLower makes the match case-insensitive, so "/VERYSILENT" also hides the window.
            if (args.All(a => a.ToLower() != "/verysilent"))
            {
                form.Show();
            }

            Application.Run();
        }

        private static async void Do(MainForm form)
        {
            await form.Do();

        }

        private static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            if (e.Observed)
            {
                return;
            }

            HandleException(e.Exception, false);
        }

        private static void ApplicationOnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            
            HandleException(e.Exception);
        }

        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException(e.ExceptionObject as Exception
                            ??
                            new Exception("Необработанное исключение не унаследованное от System.Exception: " + e.ExceptionObject));
        }

        private static void HandleException(Exception ex, bool showDialog = true)
        {

            // WriteAllText replaces any earlier log, so only the latest error is kept.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "MIVEBEX_Database_Setup_Error.txt"), DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss")+"\n"+ ex.ToString());

            if (showDialog)
            {
                MessageBox.Show(
                    "К сожалению, произошла непредвиденная ошибка (подробная информация доступна в журнале).\n\nОписание ошибки:\n" +
                    ex.Message, "Непредвиденная ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Environment.Exit(1);
        }

    }
}
