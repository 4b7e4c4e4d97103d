using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NLog;
using QuasaNex.Core.Helpers;

namespace QuasaNex.Core.Update
{
	/// <summary>
	/// Проверка обновления.
	/// </summary>
	public class AppUpdater
	{
		private const string AppName = "Баланс-2: Архив ЭДО";
		protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();// NLog

		private readonly bool _explicit;

		#region Конструкторы

		/// <summary>
		/// Базовый конструктор.
		/// </summary>
		/// <param name="mode">True - явный запуск, False - запуск при следующей загрузке программы.</param>
		public AppUpdater(bool mode = false)
		{
			// ClientVersion is set at construction, before any check. In explicit mode a "no
			// update" result is also shown in a message box.
			_explicit = mode; GetVersionInfo();
		}
		#endregion

		/// <summary>
		/// Проверить есть ли обновление, в зависимости от способа обновления.
		/// </summary>
		public void CheckForUpdate()
		{
			try
			{

				// Update modes other than LocalNet and Web do nothing.
				switch (LocalSettings.Instance.UpdateMode)
				{
					case AppUpdateMode.LocalNet:
						CheckLocalNetUpdate();
						break;
					case AppUpdateMode.Web:
						CheckWebUpdate();
						break;
				}
			}
			catch (Exception e)
			{
				// Failures here are only logged and never shown to the user.
				string updmode = string.Empty;
				if (LocalSettings.Instance.UpdateMode == AppUpdateMode.Web)
					updmode = "с сайта";
				else if (LocalSettings.Instance.UpdateMode == AppUpdateMode.LocalNet)
					updmode = "из директории в локальной сети";

				Logger.Error(e, "Ошибка при проверке обновления " + updmode + ".");
			}
		}

		/// <summary>
		/// Проверка обновлений в локальной сети.
		/// </summary>
		private void CheckLocalNetUpdate()
		{
			// Every failure on this path is swallowed without logging, so the catch in
			// CheckForUpdate never sees it.
			try
			{
				// @ver@ marks where the version sits in the name. It becomes * for the directory
				// search, and its index is where the version starts in each name found.
				string file = @"Setup_x64_B2QuasaNex_@ver@.exe";
				string dir = LocalSettings.Instance.UpdateDir;
				// ClientVersion must have four parts for the part-by-part comparison below.
				if (string.IsNullOrWhiteSpace(dir) || !Directory.Exists(dir) || ClientVersion.Split('.').Count() != 4)
					return;
				FileInfo[] filse = new DirectoryInfo(dir).GetFiles(file.Replace("@ver@", "*"));
				bool up = false;
				string newver = null;
				FileInfo ffile = null;
				if (filse.Any())
				{
					// Files are ordered by parsed Version rather than by name, so 1.10 ranks above
					// 1.9. Names that do not parse count as 0.0 and sort last.
					ffile = filse.OrderByDescending(f => GetFileVersion(f.Name, file.IndexOf("@ver@", StringComparison.Ordinal))).FirstOrDefault();
					newver = ffile.Name.Substring(file.IndexOf("@ver@", StringComparison.Ordinal));
					if (newver.EndsWith(".exe"))
						newver = newver.Substring(0, newver.Length - 4);
					if (newver.Split('.').Count() != 4)
						return;
					// The first differing part decides the result, so equal versions leave up
					// false.
					for (int i = 0; i < 4; i++)
					{
						if (Convert.ToInt16(ClientVersion.Split('.')[i]) < Convert.ToInt16(newver.Split('.')[i]))
						{
							up = true;
							break;
						}
						if (Convert.ToInt16(ClientVersion.Split('.')[i]) > Convert.ToInt16(newver.Split('.')[i]))
							break;
					}
				}
				if (!up)
				{
					if (_explicit)
						MessageBox.Show("Вы используете последнюю версию " + AppName + ".\nОбновление не требуется.", "Проверка наличия в папке обновления " + AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (MessageBox.Show("В директории \"" + dir + "\" обнаружено обновление программы до версии " + newver + ".\n\nЗапустить процесс обновления?",
							"Проверка наличия в папке обновления " + AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
				// The copy in the temp folder is run, not the file in the shared directory. An
				// older copy with the same name is replaced.
				string tempDir = Path.GetTempPath();
				string path = ffile.FullName;
				string tempPath = Path.Combine(tempDir, ffile.Name);
				if (File.Exists(tempPath))
					File.Delete(tempPath);
				File.Copy(path, tempPath);
				Process.Start("B2SESetupLocalNetRun", QuoteArgument(tempPath));
				// The application exits right after starting the installer, without waiting for
				// it.
				Environment.Exit(0);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Получить номер версии из имени файла обновления.
		/// </summary>
		private static Version GetFileVersion(string name, int start)
		{
			// The prefix before @ver@ has a fixed length, so the same start index works for every
			// matched name. E.g. Setup_x64_B2QuasaNex_1.2.3.4.exe gives 1.2.3.4.
			string ver = name.Substring(start);
			if (ver.EndsWith(".exe"))
				ver = ver.Substring(0, ver.Length - 4);
			Version result;
			return Version.TryParse(ver, out result) ? result : new Version();
		}

		/// <summary>
		/// Получение информации о версии клиента.
		/// </summary>
		public void GetVersionInfo()
		{
			Assembly assem = Assembly.GetEntryAssembly();
			ClientVersion = assem.GetName().Version.ToString();
		}

		/// <summary>
		/// Текущая версия программы.
		/// </summary>
		public string ClientVersion { get; set; }

		/// <summary>
		/// Проверка обновлений на сайте.
		/// </summary>
		public void CheckWebUpdate()
		{
			bool forceToUpdate = false;
			UpdateCheckerResult result = Check();
			//проверка не удалась - выводим соответствующее сообщение и выходим
			if (!result.Success)
			{
				Logger.Error("{0} {1}\n{2}", "При проверке наличия на сайте обновления " + AppName + " произошла ошибка.", result.Error, result.StackTrace);
				if (_explicit)
				{
					if (result.NotFound)
						MessageBox.Show(result.Error, "Проверка наличия на сайте обновления " + AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					else
					{
						MessageBox.Show("Не удалось проверить наличие обновления " + AppName + ". Повторите попытку позднее." + Environment.NewLine + Environment.NewLine + result.Error, "Проверка наличия на сайте обновления " + AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				return;
			}
			int compareResult;
			try
			{
				//сравниваем номера версий, и если обновление есть, то сообщаем об этом и предлагаем загрузить и установить его
				compareResult = VersionComparer.Compare(result.Version, ClientVersion);
			}
			catch (Exception ex)
			{
				compareResult = -2; //ошибка сравнения
				Logger.Error(ex, "Ошибка при попытке сравнить номер версии обновления на сайте (" + result.Version + ") и номер установленной версии " + AppName + " (" + ClientVersion + ").");
			}
			// A malformed version makes Compare return -2 or throw, and either way it is handled
			// as "no update".
			if (compareResult <= 0)
			{
				if (_explicit)
					if (ApplicationProperty.IsDebug)
					{
						if (MessageBox.Show("Вы используете последнюю версию " + AppName + ".\nОбновление не требуется." +
												Environment.NewLine + "Вы уверены, что хотите скачать и установить текущую версию?",
											"Проверка наличия на сайте обновления " + AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
							return;
						forceToUpdate = true;
					}
					else
					{
						MessageBox.Show("Вы используете последнюю версию " + AppName + ".\nОбновление не требуется.", "Проверка наличия на сайте обновления " + AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
			}
			// Continues only if the site version is newer, or if it is equal and the debug prompt
			// was accepted. A result of -2 never forces an update.
			if (compareResult <= 0 && (!forceToUpdate || compareResult != 0)) return;
			//что-то нашли - спрашиваем пользователя, качать или нет
			if (MessageBox.Show("Доступно обновление программы " + AppName + " до версии " + result.Version + ".\nЗагрузить и установить обновление?",
						"Проверка наличия на сайте обновления " + AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			string dir = GetTemporaryDirectory();

			var t = new AppSettingsReader();
			// The configured base URL is joined directly to the file name from the check reply,
			// with no separator added.
			string url = ((t.GetValue("B2SEWebUpdateDownloadUrl", typeof(string))) ?? string.Empty) + result.FileName;

			//запускаем B2SESetupDownload.exe для скачивания обновления и установки его
			//передаем ему имя файла обновления, версию, хеш, путь для сохранения файла и адрес загрузки
			Process.Start("B2SESetupDownload", QuoteArgument(result.FileName) + " " + QuoteArgument(result.Version) + " " + QuoteArgument(result.Hash) + " " + QuoteArgument(dir) + " " + QuoteArgument(url));

			//закрываем текущее приложение
			Environment.Exit(0);
		}

		/// <summary>
		/// Заключить аргумент командной строки в кавычки по правилам разбора командной строки Windows.
		/// </summary>
		private static string QuoteArgument(string value)
		{
			// Follows the Windows argument rules: each quote is escaped, and backslashes are
			// doubled only before a quote or the closing quote. E.g. C:\a b\ becomes "C:\a b\\",
			// and a"b becomes "a\"b".
			var sb = new StringBuilder("\"");
			int backslashes = 0;
			foreach (char c in value ?? string.Empty)
			{
				if (c == '\\')
				{
					backslashes++;
					continue;
				}
				if (c == '"')
					sb.Append('\\', backslashes * 2 + 1);
				else
					sb.Append('\\', backslashes);
				backslashes = 0;
				sb.Append(c);
			}
			sb.Append('\\', backslashes * 2);
			sb.Append('"');
			return sb.ToString();
		}

		/// <summary>
		/// Получить путь к временной директории.
		/// </summary>
		public static string GetTemporaryDirectory()
		{
			// A random name under the temp path gives a new folder on every call.
			string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(tempDirectory);
			return tempDirectory;
		}

		/// <summary>
		/// Проверить наличие обновления на сайте.
		/// </summary>
		private UpdateCheckerResult Check()
		{
			// Success starts as true and is cleared on a malformed reply or on any exception.
			var result = new UpdateCheckerResult
			{
				Success = true,
				NotFound = false
			};
			try
			{
				var t = new AppSettingsReader();
				// запрос версии с сервера
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create((t.GetValue("B2SEWebUpdateCheckUrl", typeof(string)) ?? string.Empty).ToString());

				// Сообщаем серверу, что нужно использовать данные о доступе текущего пользователя (для обхода прокси)
				request.Credentials = CredentialCache.DefaultCredentials;

				// Сообщаем серверу, что нужно использовать прокси установленный в системе (для обхода прокси)
				request.Proxy = WebRequest.GetSystemWebProxy();

				// Сообщаем серверу, что нужно использовать данные о доступе текущего пользователя к прокси серверу в случае использования обхода прокси.
				if (request.Proxy != null)
					request.Proxy.Credentials = CredentialCache.DefaultCredentials;

				//получение ответа
				WebResponse response = request.GetResponse();

				//читаем ответ
				Stream stream = response.GetResponseStream();
				if (stream != null)
				{
					var reader = new StreamReader(stream);
					// Only the first line is read, in the form version|file name|size|hash. An
					// empty first line leaves Success true with Version null, and the comparison
					// in CheckWebUpdate then falls back to -2.
					string version = reader.ReadLine();
					if (!string.IsNullOrEmpty(version))
					{
						string[] resArr = version.Split('|');
						// версия|имя файла|размер|хеш
						if (resArr.Count() != 4)
						{
							result.Success = false;
							result.Error = "Неверный формат информации об обновлении";
						}
						else
						{
							result.Version = resArr[0];
							result.FileName = resArr[1];
							result.UpdateSize = resArr[2];
							result.Hash = resArr[3];
						}
					}
					reader.Close();
				}
				//если нет потока, считаем версию на сайте равной текущей
				else
				{
					result.Version = Assembly.GetEntryAssembly().GetName().Version.ToString();
				}
				response.Close();
			}
			catch (Exception ex)
			{
				result.Error = ex.Message;

				// NotFound is set when the exception message contains "(404)". An explicit check
				// then shows only this short text.
				if (ex.Message.Contains("(404)"))
				{
					result.Error = "Обновление не найдено.";
					result.NotFound = true;
				}
				result.StackTrace = ex.StackTrace;
				result.Success = false;
			}
			return result;
		}
	}
}
