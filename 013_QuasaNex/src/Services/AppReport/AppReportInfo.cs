/*
 * Gathers diagnostic details about the client machine, the installed application and its database
 * server, turns them into a plain-text report, and can pack that report with the config, log and
 * user-settings files into a zip in the temp folder. FetchData fills the public properties.
 * FetchSystemData and FetchServerData then only read those properties and append formatted
 * sections to the shared Sb builder. CreateArch and RetrieveAboutData each create a fresh builder
 * before calling the two writers, so that call order is required. Most probes and sections sit in
 * their own try with an empty catch, so one failing check leaves its property at its default or
 * its section partial instead of stopping the report.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using RalleRo.Data.Factories.Db;
using QuasaNex.Core.Classes;
using QuasaNex.Services.AppReport;
using Win = System.Windows.Forms;
using _Environment = System.Environment;
using _System = System;
using _SafeKeeperCore = QuasaNex.Core;

namespace QuasaNex.Services.AppReport
{
    /// <summary>
    /// Актуализирует информацию о работе программы.
    /// Предоставляет отчет о работе программы.
    /// </summary>
    public class AppReportInfo
    {
        /// <summary>
        /// Shared report buffer. FetchSystemData and FetchServerData dereference it without a null
        /// check, so a public entry point must assign a new builder before calling them. Each call
        /// of CreateArch or RetrieveAboutData therefore starts from an empty report.
        /// </summary>
        private StringBuilder Sb { get; set; }

        /// <summary>
        /// Returns the full path of the created zip, or null. When an exception occurs, msg holds a
        /// message built from it. When the staging-folder check fails, both the result and msg stay
        /// null.
        /// </summary>
        public string CreateArch(out string msg)
        {
            // Properties must be filled before any file or section is written, because everything
            // below only reads them.
            FetchData();
            string arch = null;
            msg = null;
            try
            {
                // A random name under the temp path gives each call its own staging folder, so
                // files from other runs cannot end up in the archive.
                var tmpDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                var tmpDirInfo = Directory.CreateDirectory(tmpDir);
                if (Directory.Exists(tmpDirInfo.FullName))
                {
                    Sb = new StringBuilder();
                    try
                    {
                        try
                        {
                            // Each attachment has its own try. A null array from a failed probe
                            // makes WriteAllBytes throw, which drops only that one file while the
                            // remaining steps continue.
                            File.WriteAllBytes(Path.Combine(tmpDirInfo.FullName, "Client.config"), Config);
                        }
                        catch
                        {
                        }

                        try
                        {
                            File.WriteAllBytes(Path.Combine(tmpDirInfo.FullName, "ClientLog.zip"), Log);
                        }
                        catch
                        {
                        }

                        try
                        {
                            File.WriteAllBytes(Path.Combine(tmpDirInfo.FullName, "UserSettings.config"), LocalSettingsFile);
                        }
                        catch
                        {
                        }

                        // Runs after the attachment writes. Its user-settings section reports
                        // whether LocalSettingsFile was captured, which matches whether
                        // UserSettings.config could be written above.
                        FetchSystemData();
                    }
                    catch
                    {
                    }

                    // Sits outside the inner try, so the server sections are appended even if an
                    // attachment write or the client section failed.
                    FetchServerData();

                    // From here on, an exception goes to the outer catch, so the method returns
                    // null with a message and no archive path.
                    File.WriteAllText(Path.Combine(tmpDirInfo.FullName, "report.txt"), Sb.ToString());

                    var stampInfo = FetchStampInfo();
                    File.WriteAllText(Path.Combine(tmpDirInfo.FullName, "stampinfo.txt"), stampInfo);
                    
                    // The archive is placed in the temp root rather than inside the folder being
                    // zipped. The day-first timestamp plus a new GUID make the name unique, which
                    // matters because CreateFromDirectory throws when the target file already
                    // exists.
                    var archPath =
                        Path.Combine(Path.GetTempPath(),
                            $"B2ClientEdo_Report_{DateTime.Now.ToString("ddMMyyyyHHmmss")}-{Guid.NewGuid().ToString()}.zip");

                    // The two-argument overload stores the folder's files at the root of the zip,
                    // without the staging folder's random name as a parent entry.
                    ZipFile.CreateFromDirectory(tmpDirInfo.FullName, archPath);

                    arch = archPath;
                }
            }
            catch (Exception ex)
            {
                msg = "Ошибка при создании отчета о работе программы: " + ex.Message;
                arch = null;
            }

            return arch;
        }

        /// <summary>
        /// Produces stampinfo.txt from WatchFact.Elapsings. Each entry gets a header line with
        /// Info, Start and Count, then one line per ElapsePoint key/value pair, then a blank line.
        /// An empty collection yields an empty string.
        /// </summary>
        private string FetchStampInfo()
        {
            var sb = new StringBuilder();

            foreach (Elapsing e in WatchFact.Elapsings)
            {
                // Negative widths left-align and pad: Info fills 80 columns and Start 20, so
                // entries line up in columns. Longer values are not cut; they push the later
                // columns to the right.
                sb.AppendLine(string.Format("{0,-80} {1,-20} {2,-10}", e.Info, e.Start, e.Count));
                foreach (var k in e.ElapsePoint)
                {
                    sb.AppendLine(string.Format("{0,-80} {1,-20}", k.Key, k.Value));
                }

                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Database details are fetched once and shared by all subsections. If Fetch throws, the
        /// whole server part is missing from the report. Each subsection has its own try, so a
        /// failing property or a null list drops only the rest of that subsection, while lines
        /// already appended before the failure stay.
        /// </summary>
        private void FetchServerData()
        {
            try
            {
                var dbInfo = DbInfoFactory.Fetch();

                try
                {
                    Sb.AppendLine();
                    Sb.AppendLine("Серверная часть, информация о Баланс-2: Архив ЭДО");
                    Sb.AppendLine(new string('=', 50));

                    // "{0,-50} {1}" pads the label to 50 characters and adds a space. With the
                    // four-space indent, every value starts after 55 characters, the same layout
                    // the client section uses.
                    Sb.AppendLine("    " + string.Format("{0,-50} {1}", "Версия БД Баланс-2: Архив ЭДО", dbInfo.DbVersion));
                    Sb.AppendLine("    " + string.Format("{0,-50} {1}", "Количество документов в БД", dbInfo.DbDocumentCount));
                }
                catch
                {
                }

                try
                {
                    Sb.AppendLine();
                    Sb.AppendLine("    " + "Информация о подключении к БД Баланс-2: Архив ЭДО");
                    Sb.AppendLine("    " + new string('-', 50));
                    Sb.AppendLine("    " + string.Format("{0,-50} {1}", "Сервер БД", dbInfo.DbSQLServerName));
                    Sb.AppendLine("    " + string.Format("{0,-50} {1}", "База данных", dbInfo.DbName));
                    Sb.AppendLine("    " + string.Format("{0,-50} {1}", "Пользователь БД", dbInfo.DbUserName));
                }
                catch
                {
                }

                try
                {
                    Sb.AppendLine();
                    Sb.AppendLine("    " + "Информация о размерах файлов БД Баланс-2: Архив ЭДО");
                    Sb.AppendLine("    " + new string('-', 52));
                    // The list items arrive already formatted and are only indented here.
                    foreach (var db in dbInfo.DbFileGroupSizes)
                    {
                        Sb.AppendLine("    " + db);
                    }
                }
                catch
                {
                }

                try
                {
                    Sb.AppendLine();
                    Sb.AppendLine("Серверная часть, информация о SQL Server");
                    Sb.AppendLine(new string('=', 40));
                    Sb.AppendLine("    " + string.Format("{0,-50} {1}", "Редакция SQL Server", dbInfo.SqlEdition));
                    Sb.AppendLine("    " + string.Format("{0,-50} {1}", "Версия SQL Server", dbInfo.SqlVersion));
                    Sb.AppendLine("    " + string.Format("{0,-50} {1}", "Режим сравнения (Collation)", dbInfo.SqlCollation));
                }
                catch
                {
                }

                try
                {
                    Sb.AppendLine();
                    Sb.AppendLine("    " + "Информация о базах данных SQL Server");
                    Sb.AppendLine("    " + new string('-', 36));
                    foreach (var db in dbInfo.DbSizes)
                    {
                        Sb.AppendLine("    " + db);
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Получить информацию о программе.
        /// </summary>
        /// <returns>Информации о программе.</returns>
        public string RetrieveAboutData()
        {
            // Builds the same text that goes into report.txt but returns it directly and writes no
            // files. The settings-file line still reflects whether FetchData could read that file.
            FetchData();
            Sb = new StringBuilder();

            // The client part is appended before the server part, in the same order as report.txt.
            FetchSystemData();
            FetchServerData();

            return Sb.ToString();
        }

        /// <summary>
        /// Appends the client sections, each in its own try, reading only properties that FetchData
        /// set. A property left at its default prints as empty text, 0 or False rather than
        /// failing.
        /// </summary>
        private void FetchSystemData()
        {
            try
            {
                Sb.AppendLine("Клиентская часть, системная информация:");
                Sb.AppendLine(new string('=', 39));

                // Local and UTC times are taken when the line is written, not during FetchData, so
                // the report shows the machine's offset from UTC at report time.
                Sb.AppendLine($"    {string.Format("{0,-50} {1:dd.MM.yyyy HH:mm:ss}", "Дата и время (локальные)", _System.DateTime.Now)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1:dd.MM.yyyy HH:mm:ss}", "Дата и время (UTC)", _System.DateTime.UtcNow)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Операционная система", Os)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "64 - битная ОС", Is64Bit)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Папка Windows", WindowsDirectory)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Количество процессоров", ProcessorCount)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Оперативная память", TotalVisibleMemorySize)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Свободная оперативная память", FreePhysicalMemory)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Виртуальная память", TotalVirtualMemorySize)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Свободная виртуальная память", FreeVirtualMemory)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Память, занимаемая процессом", ProcessMemorySize)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Имя компьютера", MachineName)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Имя пользователя", UserName)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Версия .NET Framework", NetFrameworkFriendly)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Версия русского языкового пакета.NET Framework", RussianLangPackVersion)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Разрешение экрана", ScreenResolution)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Масштаб шрифта", DpiX)}");

                Sb.AppendLine();
                Sb.AppendLine("    Информация о дисках");
                Sb.AppendLine($"    {new string('-', 19)}");
                // Drives is already an indented multi-line block ending in a newline, so
                // AppendLine leaves one blank line before the next heading.
                Sb.AppendLine(Drives);

                Sb.AppendLine("    Безопасность");
                Sb.AppendLine($"    {new string('-', 12)}");
                // A null flag means the check failed or was never reached. It prints "нет данных"
                // instead of False, so an unknown answer is not reported as a negative one.
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Пользователь в группе администраторов", IsUserInAdminGroup.HasValue ? IsUserInAdminGroup.Value.ToString() : "нет данных")}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Запущен от имени администратора", IsRunAsAdmin.HasValue ? IsRunAsAdmin.Value.ToString() : "нет данных")}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Привилегии повышены", IsProcessElevated.HasValue ? IsProcessElevated.Value.ToString() : "нет данных")}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "UAC включен", IsUacEnabled.HasValue ? IsUacEnabled.Value.ToString() : "нет данных")}");
            }
            catch
            {
            }

            try
            {
                Sb.AppendLine();
                Sb.AppendLine("Клиентская часть, информация о Баланс-2: Архив ЭДО");
                Sb.AppendLine(new string('=', 51));
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Номер версии Баланс-2", Version)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "64-битное приложение", Is64BitApp)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Тип установки", SetupType)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Установленные компоненты Баланс-2", Components)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Директория установки", InstallLocation)}");
            }
            catch
            {
            }


            try
            {
                // Written only while ToVisual is false, its default. The user-settings block below
                // uses the same condition.
                if (ToVisual == false)
                {
                    Sb.AppendLine();

                    Sb.AppendLine("    Информация о Контур.Экстерн Лайт");
                    Sb.AppendLine($"    {new string('-', 32)}");
                    Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Корневая папка Контурн.Экстерн Лайт", KeLiteRootDir)}");
                    Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Номер версии Контурн.Экстерн Лайт", KeLiteVersion)}");
                }
            }
            catch
            {
            }

            try
            {
                Sb.AppendLine();
                Sb.AppendLine("    Информация о КриптоПро");
                Sb.AppendLine($"    {new string('-', 22)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Информация о КриптоПро в реестре", CryptoPro)}");
            }
            catch
            {
            }

            try
            {
                Sb.AppendLine();
                Sb.AppendLine("    Модуль двухмерной печати (pdf117)");
                Sb.AppendLine($"    {new string('-', 33)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Проверка наличия модуля двухмерной печати", Pdf117)}");
            }
            catch
            {
            }

            try
            {
                Sb.AppendLine();
                Sb.AppendLine("    Информация об установленном Office.Excel");
                Sb.AppendLine($"    {new string('-', 40)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Версия Excel", ExcelInfo)}");
            }
            catch
            {
            }

            try
            {
                if (ToVisual == false)
                {
                    Sb.AppendLine();
                    Sb.AppendLine("    Файл информации о пользовательских настройках");
                    Sb.AppendLine($"    {new string('-', 45)}");
                    // A null LocalSettingsFile means the file was absent or unreadable; in that
                    // case CreateArch also leaves it out of the archive.
                    Sb.AppendLine($"    {(LocalSettingsFile == null ? "Неудача при копировании файла пользовательских настроек в отчет" : "Файл скопирован в архив отчета")}");
                }
            }
            catch
            {
            }

            try
            {
                Sb.AppendLine();
                Sb.AppendLine("    Информация о режиме отладки");
                Sb.AppendLine($"    {new string('-', 27)}");
                Sb.AppendLine($"    {string.Format("{0,-50} {1}", "Режим отладки", IsDebug)}");
            }
            catch
            {
            }

        }

        /// <summary>
        /// Контент файла журнала.
        /// </summary>
        public byte[] Log { get; set; }
        /// <summary>
        /// Операционная система.
        /// </summary>
        public string Os { get; set; }
        /// <summary>
        /// Папка Windows.
        /// </summary>
        public string WindowsDirectory { get; set; }
        /// <summary>
        /// 64-битная ОС.
        /// </summary>
        public bool Is64Bit { get; set; }
        /// <summary>
        /// Имя машины.
        /// </summary>
        public string MachineName { get; set; }
        /// <summary>
        /// Количество процессоров.
        /// </summary>
        public int ProcessorCount { get; set; }
        /// <summary>
        /// Версия .NET Framework.
        /// </summary>
        public string NetFrameworkFriendly { get; set; }
        /// <summary>
        /// Версия русского языкового пакета .NET Framework.
        /// </summary>
        public string RussianLangPackVersion { get; set; }
        /// <summary>
        /// Имя пользователя.
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Оставшаяся доступная физическая память (в Кб).
        /// </summary>
        public ulong FreePhysicalMemory { get; set; }
        /// <summary>
        /// Оставшаяся доступная виртуальная память
        /// (в Кб).
        /// </summary>
        public ulong FreeVirtualMemory { get; set; }
        /// <summary>
        /// Общий размер физической памяти
        /// (в Кб).
        /// </summary>
        public ulong TotalVisibleMemorySize { get; set; }
        /// <summary>
        /// Общий размер виртуальной памяти
        /// (в Кб).
        /// </summary>
        public ulong TotalVirtualMemorySize { get; set; }
        /// <summary>
        /// Размер занимаемой процессом памяти
        /// (в КБ).
        /// </summary>
        public long ProcessMemorySize { get; set; }
        /// <summary>
        /// Масштаб шрифта.
        /// </summary>
        public string DpiX { get; set; }
        /// <summary>
        /// Разрешение экрана.
        /// </summary>
        public string ScreenResolution { get; set; }
        /// <summary>
        /// Информация о дисках.
        /// </summary>
        public string Drives { get; set; }
        /// <summary>
        /// Пользователь в группе администраторов.
        /// </summary>
        public bool? IsUserInAdminGroup { get; set; }
        /// <summary>
        /// Запущен от имени администратора.
        /// </summary>
        public bool? IsRunAsAdmin { get; set; }
        /// <summary>
        /// Привилегии повышены.
        /// </summary>
        public bool? IsProcessElevated { get; set; }
        /// <summary>
        /// UAC включен.
        /// </summary>
        public bool? IsUacEnabled { get; set; }
        /// <summary>
        /// Корневая папка Контурн Экстерн Лайт
        /// </summary>
        public string KeLiteRootDir { get; set; }
        /// <summary>
        /// Номер версии Контурн.Экстерн Лайт
        /// </summary>
        public string KeLiteVersion { get; set; }
        /// <summary>
        /// Приложение запущено в 64-битном режиме.
        /// </summary>
        public bool Is64BitApp { get; set; }
        /// <summary>
        /// Файл конфигурации клиента.
        /// </summary>
        public byte[] Config { get; set; }
        /// <summary>
        /// Версия Баланс-2.
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Установленные компоненты Баланс-2.
        /// </summary>
        public string Components { get; set; }
        /// <summary>
        /// Тип установки Баланс-2.
        /// </summary>
        public string SetupType { get; set; }
        /// <summary>
        /// Директория установки.
        /// </summary>
        public string InstallLocation { get; set; }
        /// <summary>
        /// Информация о КриптоПро в реестре.
        /// </summary>
        public string CryptoPro { get; set; }
        /// <summary>
        /// Модуль двухмерной печати.
        /// </summary>
        public string Pdf117 { get; set; }
        /// <summary>
        /// Информация об установленном Excel.
        /// </summary>
        public string ExcelInfo { get; set; }
        /// <summary>
        /// Файл пользовательских настоек.
        /// </summary>
        public byte[] LocalSettingsFile { get; set; }
        /// <summary>
        /// Режим отладки.
        /// </summary>
        public string IsDebug { get; set; }
        /// <summary>
        /// Редакция SQL Server.
        /// </summary>
        public string SqlEdition { get; set; }
        /// <summary>
        /// Версия SQL Server.
        /// </summary>
        public string SqlVersion { get; set; }
        /// <summary>
        /// Режим сравнения SQL Server.
        /// </summary>
        public string SqlCollation { get; set; }
        /// <summary>
        /// Список баз данных.
        /// </summary>
        public List<string> DbSizes { get; set; }
        /// <summary>
        /// Формат вывода.
        /// </summary>
        public bool ToVisual { get; private set; }

        /// <summary>
        /// Writes one line per drive returned by DriveInfo.GetDrives. Label, format and sizes are
        /// read only for ready drives, since those reads throw an IOException on a drive that is
        /// not ready, such as an empty optical drive.
        /// </summary>
        private static string GetDrivesInfo()
        {
            var sb = new StringBuilder();

            var driveList = DriveInfo.GetDrives();
            foreach (var d in driveList)
            {
                sb.Append($"    Диск: " + d.Name);
                sb.Append($", тип: {d.DriveType}");
                if (d.IsReady)
                {
                    sb.Append(", метка диска: " + d.VolumeLabel);
                    sb.Append(", файловая система: " + d.DriveFormat);
                    // Integer division by 1,000,000 gives truncated decimal megabytes:
                    // 256,060,514,304 bytes becomes 256060 Мб. AvailableFreeSpace honours the
                    // current user's disk quota, while TotalFreeSpace does not.
                    sb.Append($", доступно пользователю: {d.AvailableFreeSpace / 1000000L} Мб");
                    sb.Append($", доступно всего: {d.TotalFreeSpace / 1000000L} Мб");
                    sb.Append($", размер диска: {d.TotalSize / 1000000L} Мб");
                }

                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Актуализировать информацию.
        /// </summary>
        private void FetchData()
        {

            // Each probe below has its own try, so a failure leaves only its own properties at
            // null, 0 or false. The log folder is the directory of the "logfile" target's file
            // name, rendered for the current time so a date-based layout resolves to today's path.
            // That whole folder is zipped into a random temp file whose bytes become Log. A
            // missing target or one that is not a file target throws, leaving Log null.
            try
            {
                string logPath = Path.GetDirectoryName(((NLog.Targets.FileTarget)NLog.LogManager.Configuration.FindTargetByName("logfile")).FileName.Render(new NLog.LogEventInfo { TimeStamp = _System.DateTime.Now }));
                if (Directory.Exists(logPath))
                {
                    var arch = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

                    ZipFile.CreateFromDirectory(logPath, arch);
                    Log = File.ReadAllBytes(arch);
                }
            }
            catch
            {
            }

            try
            {
                // GetEntryAssembly can return null when no managed entry point exists. The null
                // dereference then lands in the catch, and Version stays null.
                Version = Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
            catch
            {
            }

            try
            {
                B2SysInfo.Instance.RefreshMemoryInfo();

                Os = B2SysInfo.Instance.Os;
                WindowsDirectory = B2SysInfo.Instance.WindowsDirectory;
                FreePhysicalMemory = B2SysInfo.Instance.FreePhysicalMemory;
                FreeVirtualMemory = B2SysInfo.Instance.FreeVirtualMemory;
                TotalVisibleMemorySize = B2SysInfo.Instance.TotalPhysicalMemory;
                TotalVirtualMemorySize = B2SysInfo.Instance.TotalVirtualMemory;
                Is64Bit = B2SysInfo.Instance.Is64Bit;
                MachineName = B2SysInfo.Instance.MachineName;
                ProcessorCount = B2SysInfo.Instance.ProcessorCount;
                NetFrameworkFriendly = B2SysInfo.Instance.NetFrameworkFriendly;
                RussianLangPackVersion = B2SysInfo.Instance.RussianLangPackVersion;
                UserName = B2SysInfo.Instance.UserName;
                ProcessMemorySize = B2SysInfo.Instance.MemoryUsage;
                // Set inside the same try as the system values, so an earlier failure here leaves
                // Drives null and the drive block prints as an empty line.
                Drives = GetDrivesInfo();

                try
                {
                    // A nested try keeps the system values already assigned above if a privilege
                    // check throws. Flags not yet reached stay null and print as "нет данных".
                    IsUserInAdminGroup = B2Uac.CheckUserInAdminGroup;
                    IsRunAsAdmin = B2Uac.CheckIsRunAsAdmin;
                    IsProcessElevated = B2Uac.CheckIsProcessElevated;
                    IsUacEnabled = B2Uac.CheckIsUacEnabled;
                }
                catch
                {
                }
            }
            catch
            {
            }

            try
            {
                InstallLocation = _System.AppDomain.CurrentDomain.BaseDirectory;
            }
            catch
            {
            }

            try
            {
                // Installer mode with greedy set also searches the Wow6432Node views. If no
                // uninstall entry is found, the getters dereference a null key and throw, so
                // Components and SetupType stay null.
                var r = new B2Registry(B2Registry.Mode.Installer, true);
                Components = r.InstalledComponents;
                SetupType = r.SetupType;
            }
            catch
            {
            }

            try
            {
                // Config, screen resolution and DPI share one try. A failed config read skips the
                // other two. When no form is open, OpenForms[0] throws after ScreenResolution was
                // set, leaving only DpiX null.
                Config = File.ReadAllBytes(_System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                var screen = Win.Screen.PrimaryScreen.Bounds;
                ScreenResolution = $"{screen.Width} x {screen.Height}";

                using (var graph = Win.Application.OpenForms[0].CreateGraphics())
                {
                    // "F" formats with two decimals in the current culture, so 96 becomes "96.00"
                    // or "96,00".
                    DpiX = graph.DpiX.ToString("F");
                }
            }
            catch
            {
            }

            try
            {
                GetKeLiteInfoFromRegistry();
            }
            catch
            {
            }

            try
            {
                CryptoPro = GetCryptoProInfo();
            }
            catch
            {
            }

            try
            {
                Pdf117 = IsPdf417LibraryInstalled() ? "Установлен" : "Не обнаружен";
            }
            catch
            {
            }

            try
            {
                ExcelInfo = GetExcelInfo();
            }
            catch
            {
            }

            try
            {
                LocalSettingsFile = CopyContextFile();
            }
            catch
            {
            }

            try
            {
                Is64BitApp = _Environment.Is64BitProcess;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Locates the COM server registered for the ProgID and derives its folder and file
        /// version. It returns early, leaving both properties null, when the ProgID is not
        /// registered or when an in-process server other than mscoree.dll is registered.
        /// </summary>
        private void GetKeLiteInfoFromRegistry()
        {
            try
            {
                // A null value name reads the key's default value. An empty result means the
                // ProgID has no CLSID entry.
                string keClsid = ReadClassesRootKeyValue("SKBKontur.LIT.KELite.Core.KELiteCoreInfo\\CLSID", null);
                if (string.IsNullOrEmpty(keClsid))
                {
                    return;
                }

                string keServerKey = $"CLSID\\{keClsid}\\InprocServer32";
                string keServerKeySubKey = ReadClassesRootKeyValue(keServerKey, null);
                string keRootDir;
                if (string.IsNullOrEmpty(keServerKeySubKey))
                {
                    // With no in-process server entry, the LocalServer32 default value is taken as
                    // the path.
                    keRootDir = ReadClassesRootKeyValue($"CLSID\\{keClsid}\\LocalServer32", null);
                }
                else
                {
                    // mscoree.dll as the in-process server marks a .NET class registered for COM.
                    // Only that registration form provides the CodeBase value read next.
                    if (keServerKeySubKey.ToLower() != "mscoree.dll")
                    {
                        return;
                    }

                    keRootDir = ReadClassesRootKeyValue(keServerKey, "CodeBase");
                }

                if (!string.IsNullOrEmpty(keRootDir))
                {
                    if (keRootDir.StartsWith("file:///"))
                    {
                        keRootDir = keRootDir.Substring(8);
                        string fullFileName = Path.GetFullPath(keRootDir);
                        KeLiteRootDir = Path.GetDirectoryName(fullFileName);
                        // The root directory is reported even when the file is missing; the
                        // version is read only when the file exists.
                        if (File.Exists(fullFileName))
                        {
                            KeLiteVersion = FileVersionInfo.GetVersionInfo(fullFileName).FileVersion;
                        }
                    }
                }
            }
            catch
            {
                // Any exception resets both properties to empty strings, so a value read halfway
                // is not reported.
                KeLiteRootDir = KeLiteVersion = string.Empty;
            }
        }

        /// <summary>
        /// Returns the value's text from HKEY_CLASSES_ROOT, or an empty string when the key or the
        /// value is missing. Callers therefore check only IsNullOrEmpty. A null valueName reads the
        /// default value.
        /// </summary>
        private string ReadClassesRootKeyValue(
            string keyName,
            string valueName)
        {
            var k = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(keyName);

            if (k == null)
            {
                return string.Empty;
            }

            var value = k.GetValue(valueName);
            if (value != null)
            {
                return value.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// The {0} slot is filled with nothing for the native registry view, then with
        /// "Wow6432Node\" for the 32-bit view. The result is the Version text, a fallback message
        /// when that value is missing, or a not-installed message when neither key exists.
        /// </summary>
        private string GetCryptoProInfo()
        {
            string key = "SOFTWARE\\{0}Crypto Pro\\Settings";
            var keyInfo = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(string.Format(key, string.Empty));

            if (keyInfo == null)
            {
                keyInfo = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(string.Format(key, "Wow6432Node\\"));
            }

            if (keyInfo == null)
            {
                return "КриптоПро не установлена.";
            }

            return keyInfo.GetValue("Version", "не удалось прочитать ключ реестра Version").ToString();
        }

        /// <summary>
        /// The result starts as true and is set to false by any exception, so reaching the end
        /// without an error counts as installed.
        /// </summary>
        private bool IsPdf417LibraryInstalled()
        {
            bool result = true;
            try
            {
                if (!_Environment.Is64BitProcess)
                {
                    // In a 32-bit process the ProgID is instantiated directly. With throwOnError
                    // set to true, an unregistered ProgID throws, and the catch reports false.
                    _System.Activator.CreateInstance(_System.Type.GetTypeFromProgID("TAXDOCPrt.TAXDOCPrint", true));
                }
                else
                {
                    // In a 64-bit process a helper executable is run with "/iscom", and exit code
                    // 0 counts as installed. If the executable cannot be started, Start throws and
                    // the result is false. The loop repeats 300 ms waits until the process exits,
                    // so this call has no overall time limit.
                    using (var p = Process.Start("Pdf417Print.exe", "/iscom"))
                    {
                        do
                        {
                        }
                        while (!p.WaitForExit(300));

                        result = p.ExitCode == 0;
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        private string GetExcelInfo()
        {
            string r = null;

            try
            {
                var kc = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Excel.Application\\CurVer");
                if (kc == null)
                {
                    return "Excel не установлен";
                }

                // CurVer's default value holds the versioned ProgID. For example,
                // "Excel.Application.16" is lowercased, matched to "Excel 2016" and returned as
                // "установленная версия: Excel 2016.". Ids not listed, such as ".13", are shown as
                // they are. A missing default value makes ToString throw, and the exception text
                // is returned instead.
                string id = kc.GetValue(null).ToString();

                switch (id.ToLower())
                {
                    case "excel.application.9":
                        id = "Excel 2000";
                        break;
                    case "excel.application.10":
                        id = "Excel 2002";
                        break;
                    case "excel.application.11":
                        id = "Excel 2003";
                        break;
                    case "excel.application.12":
                        id = "Excel 2007";
                        break;
                    case "excel.application.14":
                        id = "Excel 2010";
                        break;
                    case "excel.application.15":
                        id = "Excel 2013";
                        break;
                    case "excel.application.16":
                        id = "Excel 2016";
                        break;
                    case "excel.application.17":
                        id = "Excel 2019";
                        break;
                }

                r = $"установленная версия: {id}.";
            }
            catch (_System.Exception e)
            {
                r = $"Ошибка при проверке наличия установленной программы Excel: {e.Message}";
            }

            return r;
        }

        /// <summary>
        /// Reads the user-settings file at a fixed path under the roaming ApplicationData folder.
        /// It returns null when the file is missing or cannot be read, so no exception from the
        /// read escapes.
        /// </summary>
        private byte[] CopyContextFile()
        {
            byte[] r = null;

            string p = Path.Combine(_Environment.GetFolderPath(_Environment.SpecialFolder.ApplicationData), "WELLAREN INFORM\\SafeKeeper\\UserSettings.config");

            if (File.Exists(p))
            {
                try
                {
                    r = File.ReadAllBytes(p);
                }
                catch (_System.Exception)
                {
                }
            }

            return r;
        }
    }
}
