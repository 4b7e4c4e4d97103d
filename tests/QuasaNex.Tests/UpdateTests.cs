using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using QuasaNex.Core;
using Xunit;
using static QuasaNex.Tests.Ui;
using Timer = System.Windows.Forms.Timer;

namespace QuasaNex.Tests
{
    [Collection("main")]
    public class UpdateTests
    {
        /// <summary>
        /// Настройки и сведения → "Проверить наличие обновления" (the default web mode) in QuasaNex.exe as the user starts
        /// it (the check takes the program's version from the entry assembly, so the program runs in a domain of its own)
        /// against the update site's stand-in, stubs/UpdateSite served by python3 -m http.server on the address of the
        /// settings: the site's version is above the program's, so the check offers it; "No" leaves the program running.
        /// </summary>
        [Fact]
        public void CheckForUpdate_OffersTheSitesNewerVersion()
        {
            LocalSettings.Instance.LastBackupMessage = true;
            LocalSettings.Instance.BackupDbLastCheckDate = DateTime.Today.AddDays(-1);
            var site = new Uri(ConfigurationManager.AppSettings["B2SEWebUpdateCheckUrl"]);
            var folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "UpdateSite"));
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m http.server {site.Port} --directory \"{folder}\" --bind 127.0.0.1")
                { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            var domain = AppDomain.CreateDomain("QuasaNex", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                for (var until = DateTime.Now.AddSeconds(20); ; System.Threading.Thread.Sleep(100))
                    try { new TcpClient(site.Host, site.Port).Close(); break; }
                    catch (SocketException) when (DateTime.Now < until) { }

                RunProgram(domain, CheckFromTheMenu);

                Assert.Equal("Доступно обновление программы Баланс-2: Архив ЭДО до версии 1.0.0.1.\nЗагрузить и установить обновление?", domain.GetData("offer"));
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                AppDomain.Unload(domain);
            }
        }

        /// <summary>In the program's domain: once the main window is up, clicks the menu item, keeps the update offer it shows (answered "No") and closes the window; the other dialogs are passed, the backup reminder (the last of the start) first.</summary>
        static void CheckFromTheMenu()
        {
            var dialogs = new List<string>();
            var until = DateTime.Now.AddSeconds(90);
            var clicked = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dialog != null)
                {
                    dialogs.Add(dialog.Text);
                    if (dialog.GetType().Name != "MessageBoxForm") dialog.DialogResult = DialogResult.OK;
                    else if (dialog.Text == "Баланс-2: Архив ЭДО") dialog.DialogResult = DialogResult.Yes;
                    else
                    {
                        if (clicked && dialog.Text == "Проверка наличия на сайте обновления Баланс-2: Архив ЭДО")
                            AppDomain.CurrentDomain.SetData("offer", Get<string>(dialog, "msgbox_text"));
                        dialog.DialogResult = DialogResult.No;
                    }
                    return;
                }
                var main = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                if (clicked || main == null || !dialogs.Contains("Резервное копирование базы данных") && DateTime.Now < until) return;
                clicked = true;
                // Clicked from the message loop once the window's start dialogs are through, so that this timer answers the dialogs of the check.
                main.BeginInvoke(new Action(() => { Click(main, "miCheckForUpdate_Click"); main.Close(); }));
            };
            timer.Start();
        }
    }
}
