/*
 * Opens a detached signature together with its data file in an external signing application for
 * verification, and checks the Windows registry to find which version of that application is
 * installed. An instance is built either from paths on disk, which are used where they are, or
 * from a name plus data and signature bytes. In the second case, View or ViewByJson first writes
 * the bytes into the directory returned by TempFiles.PrepareWorkingDir. Both methods then describe
 * one VERIFYSIGN operation as a JSON-RPC request whose uploader is a separate result directory.
 * View puts that JSON inside a custom-scheme URI, while ViewByJson writes it to a file and passes
 * that file's URI instead. The static Detect methods do not touch instance state and return a
 * detection level with a prompt text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace QuasaNex.Forms.Crypto
{
    public class CryptoArm7View
    {
        /// <summary>
        /// Directory name given to TempFiles for the data and signature files handed to the
        /// external application.
        /// </summary>
        private const string target = "ClientEdoTarget";
        /// <summary>
        /// Directory name given to TempFiles for the folder passed as the request's uploader.
        /// </summary>
        private const string result = "ClientEdoResult";

        /// <summary>
        /// Перезаписывать ли файлы при открытии в КриптоАрм7
        /// </summary>
        private bool TheNameRemainTheSame { get; set; }

        /// <summary>
        /// Словарь файлов, где key - имя файла, value - массив подписей в строчном представлении в формате base64
        /// </summary>
        private Dictionary<string, string> _files;

        private string _attCommand;
        private string _rezDir;

        /// <summary>
        /// Set by View or ViewByJson; dataFile and signFile are either the constructor's paths or
        /// paths built inside _fileDir.
        /// </summary>
        private string _fileDir;
        private string dataFile;
        private string signFile;
        private string dataFileName;
        private readonly byte[] data;
        private readonly byte[] sign;
        private string _dettCommand = 
            @"cryptoarm://signAndEncrypt/{\""jsonrpc\"":\""2.0\"",\""result\"":{\""operation\"":[\""VERIFYSIGN\""],\""props\"":{\""license\"":\""\"",\""files\"":[{\""name\"":\""file:///@@@n@@@\"",\""url\"":\""file:///@@@fi@@@\"",\""id\"":2,\""urlDetached\"":\""file:///@@@fd@@@\""}],\""extra\"":{\""token\"":\""@@@t@@@\""},\""uploader\"":\""@@@fo@@@\""}},\""id\"":\""\""}";

        /// <summary>
        /// Просмотр свойств
        /// </summary>
        /// <param name="files">Словарь с файлами на просмотр</param>
        public CryptoArm7View(Dictionary<string, string> files)
        {
            _files = files;
            TempFiles.ClearDirs(target);
            TempFiles.ClearDirs(result);
        }

        /// <summary>
        /// Просмотр свойств
        /// </summary>
        /// <param name="dataFile">Путь к файлу на диске</param>
        /// <param name="signFile">Путь к файлу подписи</param>
        public CryptoArm7View(string dataFile, string signFile)
        {
            TempFiles.ClearDirs(target);
            TempFiles.ClearDirs(result);
            this.dataFile = dataFile;
            this.signFile = signFile;
            // True means View and ViewByJson use the given files in place and only derive the
            // display name from dataFile.
            this.TheNameRemainTheSame = true;
        }

        /// <summary>
        /// Просмотр свойств
        /// </summary>
        /// <param name="dataFileName">Имя файла просмотра</param>
        /// <param name="data">Содержимое файла</param>
        /// <param name="sign">Файл подписи</param>
        public CryptoArm7View(string dataFileName, byte[] data, byte[] sign)
        {
            TempFiles.ClearDirs(target);
            TempFiles.ClearDirs(result);
            this.dataFileName = dataFileName;
            this.data = data;
            this.sign = sign;
            // False makes View and ViewByJson write data and sign into the target directory as
            // dataFileName and dataFileName + ".sig".
            TheNameRemainTheSame = false;
        }

        /// <summary>
        /// Процедура просмотра файлов подписи
        /// </summary>
        public void View()
        {
            //подготовка пути для перенаправления папки с результатами работы
            this._rezDir = TempFiles.PrepareWorkingDir(result, false);
            // Both directories are prepared first, because the byte-array branch below combines
            // _fileDir into the paths it writes.
            this._fileDir = TempFiles.PrepareWorkingDir(target, false);
            // For C:\docs\act.pdf the split on backslashes gives act.pdf; a path that uses only
            // forward slashes is kept whole.
            if (TheNameRemainTheSame)
                this.dataFileName = dataFile.Split('\\').LastOrDefault();
            else
            {
                // Example: dataFileName act.pdf gives act.pdf and act.pdf.sig side by side;
                // WriteAllBytes overwrites any existing file with those names.
                dataFile = Path.Combine(_fileDir, dataFileName);
                File.WriteAllBytes(dataFile, data);
                signFile = Path.Combine(_fileDir, dataFileName+".sig");
                File.WriteAllBytes(signFile, sign);
            }
               
            //Подготовка команды запуска

            _attCommand = _dettCommand.Replace(@"@@@n@@@", dataFileName+".sig")
                .Replace(@"@@@fi@@@", signFile.Replace(@"\", @"\\\\"))
                .Replace(@"@@@fd@@@", dataFile.Replace(@"\", @"\\\\"))
                .Replace(@"@@@fo@@@", _rezDir.Replace(@"\", @"\\\\"))
                .Replace(@"@@@t@@@", Guid.NewGuid().ToString())
                .Replace(@"@@@id@@@", Guid.NewGuid().ToString());

            // Before this point each backslash in the three paths was replaced by four backslash
            // characters, so C:\tmp became C:\\\\tmp inside the escaped JSON. The name field
            // received dataFileName + ".sig", and the token received a new GUID on each call.
            try
            {
                // The whole request travels inside the string given to Process.Start; any
                // exception raised while starting it becomes the message box below instead of
                // reaching the caller.
                Process.Start(_attCommand);
            }
            catch (Exception)
            {
                MessageBox.Show("Ошибка открытия приложения. Проверьте правильность установки КриптоАрм", "Свойства в КриптоАрм", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Prepares files the same way as View, but serialises the request with Newtonsoft.Json
        /// into a .json file, so the serializer escapes the paths instead of manual replacement.
        /// </summary>
        public void ViewByJson()
        {
            //подготовка пути для перенаправления папки с результатами работы
            this._rezDir = TempFiles.PrepareWorkingDir(result, false);
            this._fileDir = TempFiles.PrepareWorkingDir(target, false);
            if (TheNameRemainTheSame)
                this.dataFileName = dataFile.Split('\\').LastOrDefault();
            else
            {
                dataFile = Path.Combine(_fileDir, dataFileName);
                File.WriteAllBytes(dataFile, data);
                signFile = Path.Combine(_fileDir, dataFileName + ".sig");
                File.WriteAllBytes(signFile, sign);
            }

            // tok goes into extra.token; the request id is a separate GUID, and both are new on
            // every call.
            var tok = Guid.NewGuid().ToString();
            var j2 = JObject.FromObject
                (
                new
                {
                    jsonrpc = "2.0",
                    result = new
                    {
                        operation = new string[] { "VERIFYSIGN" },
                        props = new
                        {
                            license = "",
                            files = new object[] { new { name = "file:///" + dataFileName + ".sig", url = "file:///" + signFile, id = 2, urlDetached = "file:///" + dataFile } },
                            extra = new
                            {
                                token = tok
                            },
                            uploader = @"file:///" + _rezDir
                        }
                    },
                    id = Guid.NewGuid().ToString()
                }
                );
            // Named after the data file, e.g. act.pdf.json, and always placed in the target
            // directory, even when the data file stays at its original path.
            string tempScript = Path.Combine(_fileDir, dataFileName + ".json");
            File.WriteAllText(tempScript, j2.ToString());

            try
            {
                // Only the request file's URI follows the scheme prefix; failure to start is
                // reported as in View.
                Process.Start(@"cryptoarm://signAndEncrypt/file:///" + tempScript);
            }
            catch (Exception)
            {
                MessageBox.Show("Ошибка открытия приложения. Проверьте правильность установки КриптоАрм", "Свойства в КриптоАрм", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

    #region Доработки в реестр системы
    /// <summary>
    /// Проверяет наличие установленной программы на компьютере
    /// </summary>
    public static (CryptoArmDetect nomberOfVersion, string Description) DetectCryptoArm()
    {
      (CryptoArmDetect nomberOfVersion, string Description) result = (CryptoArmDetect.None, String.Empty);
      //Детектирование через реестр
      string keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{925D0144-729E-42CD-BE89-EC875594036A}";
      // The first uninstall entry marks an older install and supplies the version shown in the
      // prompt; the second marks version 6. The first entry is looked up in the 32-bit registry
      // view, then in the 64-bit view.
      string key2Name = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{5F427BCD-9785-4DCE-9536-E6E20F29D0EC}";

      //Определяем версию если устанвлена
      bool isV5 = false;
      bool isV6 = false;
      string trueVersion = "";
      using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
      using (RegistryKey key = localKey.OpenSubKey(keyName))
      {
        if (key != null)
        {
          // A missing Version value becomes an empty string, so the prompt then shows no number.
          trueVersion = (key.GetValue("Version") ?? "").ToString();
          isV5 = true;
        }

      }
      // The 64-bit view is consulted only when the 32-bit view had no entry.
      if (!isV5)
      {
        using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        using (RegistryKey key = localKey.OpenSubKey(keyName))
        {
          if (key != null)
          {
            trueVersion = (key.GetValue("Version") ?? "").ToString();
            isV5 = true;
          }
        }
      }

      using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
      using (RegistryKey key = localKey.OpenSubKey(key2Name))
      {
        if (key != null)
        {
          string version = (key.GetValue("Version") ?? "").ToString();
          isV6 = true;
        }

      }

      if (!isV5)
      {
        using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        using (RegistryKey key = localKey.OpenSubKey(key2Name))
        {
          if (key != null)
          {
            string version = (key.GetValue("Version") ?? "").ToString();
            isV6 = true;
          }
        }
      }
      // Version 6 wins: if both entries exist, the result is Version6 with an empty Description.
      if (isV6) result.nomberOfVersion = CryptoArmDetect.Version6; else
    if (isV5)
      {
        result.nomberOfVersion = CryptoArmDetect.OldVersion;
        // The text ends by asking whether to continue, with trueVersion placed after the first
        // sentence.
        result.Description = $"Версия КриптоАрм на вашем компьютере ниже, чем требуется {trueVersion}"
                             + Environment.NewLine
                             + "Установите версию 6 иначе возможна некорректная работа. Продолжить?";
      }
      else
      {
        result.nomberOfVersion = CryptoArmDetect.None;
        result.Description = @"Убедитесь, что на вашем компьютере установлен КриптоАрм 6 версии. Продолжить?";
      }

      return result;
    }

    /// <summary>
    /// Проверяет наличие установленной программы на компьютере
    /// </summary>
    public static (CryptoArmDetect nomberOfVersion, string Description) DetectCryptoArm7()
    {
      (CryptoArmDetect nomberOfVersion, string Description) result = (CryptoArmDetect.None, String.Empty);
      //Детектирование через реестр
      string keyName = @"Applications\cryptoarm.exe\shell\open\command";
      //Определяем версию если устанвлена
      using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Default).OpenSubKey(keyName))
      {
        // Checks the open command registered under HKEY_CLASSES_ROOT; its default value, read with
        // an empty name, must contain the executable name for Version7.
        if (key != null)
        {
          if (key.GetValue("").ToString().Contains("cryptoarm.exe"))
          {
            result.nomberOfVersion = CryptoArmDetect.Version7;
          }
        }
        else
        {
          // A missing key yields None with a prompt asking whether to continue.
          result.nomberOfVersion = CryptoArmDetect.None;
          result.Description = @"Убедитесь, что на вашем компьютере установлен КриптоАрм 7 версии. Продолжить?";
        }
      }
        

      return result;
    }

    /// <summary>
    /// Reads the per-user handler command under HKEY_CURRENT_USER. A command naming the version 6
    /// executable gives Version6, any other command gives OldVersion with an install hint, and no
    /// key gives None with a prompt.
    /// </summary>
    public static (CryptoArmDetect nomberOfVersion, string Description) DetectCryptoArm1()
    {
      (CryptoArmDetect nomberOfVersion, string Description) result = (CryptoArmDetect.None, String.Empty);
      //Детектирование через реестр
      string keyName = @"SOFTWARE\Classes\cryptoarm\shell\open\command";
      //Определяем версию если устанвлена
      using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default).OpenSubKey(keyName))
      {
        if (key != null)
        {
          if (key.GetValue("").ToString().Contains("cryptoarm6.exe"))
          {
            result.nomberOfVersion = CryptoArmDetect.Version6;
          }
          else
          {
            result.nomberOfVersion = CryptoArmDetect.OldVersion;
            result.Description = @"Установите версию КриптоАрм 6, иначе возможна некорректная работа.";
          }
        }
        else
        {
          result.nomberOfVersion = CryptoArmDetect.None;
          result.Description = @"Убедитесь, что на вашем компьютере установлен КриптоАрм 6 версии. Продолжить?";
        }
      }

      return result;
    }
    #endregion

  }
}
