/*
 * Wraps registry lookup, HTTP download, GZip and ZIP handling, string helpers and CAdESCOM COM
 * calls for signing, encrypting and decrypting data with certificates from the Windows store. The
 * four COM objects live in static fields that cades_present fills and clear_memory empties, so
 * cades_present must succeed before any cades_* method or GetCertBySerialNum runs, and again after
 * clear_memory. cades_sign and cades_cypher find certificates through GetCertBySerialNum, then
 * drive the shared signer, signed-data or enveloped-data object. Failures in the crypto and zip
 * paths show a message box and return "" or false rather than throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace QuasaNex.Forms.KiasForm
{
    /// <summary>
    /// Stateless helpers apart from the four shared COM objects below; every method is static and
    /// the COM objects are reused across calls.
    /// </summary>
    public static class B2Utils
    {
        /// <summary>
        /// OID keys that GetCertValueByOID looks up in a subject string, each with its own fallback
        /// field names.
        /// </summary>
        public const string OID_Inn = "1.2.643.3.131.1.1";
        public const string OID_InnLe = "1.2.643.100.4";
        public const string OID_NonStruct = "1.2.840.113549.1.9.2";

        /// <summary>
        /// Held as dynamic so members are resolved at run time on the COM instances; null until
        /// cades_present creates them.
        /// </summary>
        private static dynamic CPEnvelopedData;
        private static dynamic CPSigner;
        private static dynamic CadesSignedData;
        private static dynamic CPStore;

        /// <summary>
        /// Returns the install root read from the RootPath value with a trailing backslash, or ""
        /// when neither key exists or any registry call throws.
        /// </summary>
        public static string B2W_Path()
        {
            string path = "";

            try
            {
                // The 64-bit view is tried first; the Wow6432Node path is read only when that key
                // is absent.
                string keyPath = @"SOFTWARE\Wellaren Inform\Balance2\General"; //64x
                string keyPath2 = @"SOFTWARE\Wow6432Node\Wellaren Inform\Balance2\General"; //32x

                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    if (key != null)
                    {
                        path = key.GetValue("RootPath").ToString();
                    }
                    else
                    {
                        RegistryKey key2 = Registry.LocalMachine.OpenSubKey(keyPath2);
                        if (key2 != null)
                        {
                            path = key2.GetValue("RootPath").ToString();
                        }
                    }
                }
            }
            catch (Exception) { return ""; }

            // slash turns an empty path into "" and adds a backslash otherwise, e.g. "C:\App"
            // becomes "C:\App\".
            return slash(path);
        }

        /// <summary>
        /// After this call every cades_* method needs cades_present again, since the shared objects
        /// are null.
        /// </summary>
        public static void clear_memory()
        {
            CPEnvelopedData = null;
            CPSigner = null;
            CadesSignedData = null;
            CPStore = null;
        }

        /// <summary>
        /// Returns the body bytes, or null when the status is not OK (after a message box) or when
        /// any exception occurs, which is swallowed.
        /// </summary>
        public static byte[] DownloadFile(string url)
        {
            byte[] output_bytes = null;
            int contentLen = 0;
            int num = 0;
            int b = 0;
            ArrayList bytes_array = new ArrayList();
            try
            {
                using (HttpWebResponse webresponse = (HttpWebResponse)((HttpWebRequest)WebRequest.Create(url)).GetResponse())
                {
                    if (webresponse.StatusCode != HttpStatusCode.OK)
                    {
                        MessageBox.Show("Ошибка при скачивании файла с сервера.", "Ошибка");
                        return output_bytes;
                    }
                    else
                    {
                        // The long ContentLength is narrowed to int; -1 marks an unknown length
                        // and switches the loop to read until end of stream.
                        contentLen = (int)webresponse.ContentLength;
                        Stream responseStream = ((HttpWebResponse)webresponse).GetResponseStream();
                        // Reading stops at end of stream or once Count exceeds ContentLength. When
                        // the header is absent, ContentLength is -1, so reading runs to the end
                        // of the stream.
                        while ((num != -1) & ((contentLen < 0) | (bytes_array.Count <= contentLen)))
                        {
                            num = responseStream.ReadByte();
                            if ((num >= 0) & (num <= 255))
                                bytes_array.Add(num);
                        }
                        // Bytes were collected one by one as boxed ints, so they are copied into a
                        // plain array in read order.
                        output_bytes = new byte[bytes_array.Count];
                        b = 0;
                        foreach (int NextByte in bytes_array)
                        {
                            output_bytes[b] = (byte)NextByte;
                            b = b + 1;
                        }
                        return output_bytes;
                    }
                }
            }
            catch
            { }
            return output_bytes;
        }

        /// <summary>
        /// Null, empty or whitespace-only input gives ""; otherwise exactly one trailing backslash
        /// is ensured.
        /// </summary>
        public static string slash(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return "";
            if (str.len(path) == 0)
                return "";
            if (str.right(path, 1) == @"\")
                return path;
            else
                return path + @"\";
        }

        /// <summary>
        /// Gives the 32 hex digits of a new GUID, e.g. for unique names where hyphens are not
        /// wanted.
        /// </summary>
        public static string GetNewGuidWithoutHyphens()
        {
            return Guid.NewGuid().ToString().Replace("-", "");
        }
        public static string GetNewGuidWithHyphens()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Encrypts for one or two recipients from the AddressBook store plus the sender from the
        /// My store and returns the Base64 text from Encrypt, or "" after a message box on any
        /// failure.
        /// </summary>
        public static string cades_cypher(byte[] data_for_cypher, string serial_self, string serial1, string serial2 = "")
        {
            dynamic cert1 = null;
            dynamic cert2 = null;
            dynamic cert3 = null;

            // серийные номера сертификатов в хранилище
            cert1 = GetCertBySerialNum("AddressBook", serial1);
            if (serial2 != "")
                cert2 = GetCertBySerialNum("AddressBook", serial2);
            // The second recipient is looked up only when serial2 is non-empty; its absence is not
            // checked here and surfaces only if Recipients.Add fails.
            cert3 = GetCertBySerialNum("My", serial_self);

            if (cert1 == null)
            {
                MessageBox.Show("Не найден сертификат получателя по серийному номеру.", "Шифрование");
                return "";
            }

            if (cert3 == null)
            {
                MessageBox.Show("Не найден сертификат отправителя по серийному номеру.", "Шифрование");
                return "";
            }

            // The shared enveloped-data object is reused, so content and recipients from an
            // earlier call are replaced here.
            CPEnvelopedData.content = data_for_cypher;

            // Очищаем список получателей
            CPEnvelopedData.Recipients.Clear();
            // Добавляем сертификаты получателей
            try
            {
                CPEnvelopedData.Recipients.Add(cert1);
                if (serial2 != "")
                    CPEnvelopedData.Recipients.Add(cert2);
                // The sender's own certificate is added as a recipient too, so the result can also
                // be decrypted with the sender's key.
                CPEnvelopedData.Recipients.Add(cert3);

            }
            catch
            {
                MessageBox.Show("КриптоПро отказал в использовании выбранного сертификата для шифрования.", "Шифрование");
                return "";
            }

            string strBase64 = "";
            try
            {
                strBase64 = CPEnvelopedData.Encrypt();
            }
            catch
            {
                MessageBox.Show("Выбранные сертификаты не могут быть использованы для шифрования. Убедитесь, что сертификаты поддерживают алгоритм ГОСТ и не просрочены.", "Шифрование");
                return "";
            }
            return strBase64;
        }

        /// <summary>
        /// Decrypts a file in place beside the original and returns true, or false after a message
        /// box when decryption fails.
        /// </summary>
        public static bool cades_decypher_file(string filename)
        {
            // The output name keeps all but the last three characters and appends "sig", e.g.
            // "report.enc" becomes "report.sig", overwriting any file of that name.
            string fname = filename;
            // имя расшифрованного файла (тот же путь, что и исходный файл - так проще сохранить)
            string fnamenew = str.mid(fname, 1, str.len(fname) - 3) + "sig";

            string strBase64 = Convert.ToBase64String(File.ReadAllBytes(fname), Base64FormattingOptions.InsertLineBreaks);

            // если зашифрованное содержимое получено в объект - необходимо установить свойство 
            // ContentEncoding равным значению CAPICOM_ENCODE_BASE64
            byte[] strBin;
            try
            {
                // Encoding 1 makes decrypt treat its input as Base64, which is why the file bytes
                // were Base64-encoded first.
                CPEnvelopedData.ContentEncoding = 1; // CAPICOM_ENCODE_BASE64
                CPEnvelopedData.decrypt(strBase64);
            }
            catch (Exception except)
            {
                MessageBox.Show("Расшифровать файл не удалось: " + except.Message, "Расшифровать");
                return false;
            }

            // Content is read back as Base64 text and decoded, so the written file holds the raw
            // decrypted bytes.
            strBin = Convert.FromBase64String((string)CPEnvelopedData.Content);
            File.WriteAllBytes(fnamenew, strBin);

            return true;
        }

        /// <summary>
        /// When from_base64 is false the text is first turned into code page 1251 bytes and
        /// Base64-encoded, since decrypt below expects Base64 input.
        /// </summary>
        public static string cades_decypher(string stroka, bool from_base64)
        {
            // если зашифрованное содержимое получено в виде строки (from_base64)

            if (!from_base64)
                stroka = Convert.ToBase64String(Encoding.GetEncoding(1251).GetBytes(stroka));

            try
            {
                CPEnvelopedData.ContentEncoding = 1;
                CPEnvelopedData.decrypt(stroka);
            }
            catch (Exception except)
            {
                MessageBox.Show("Расшифровать файл не удалось: " + except.Message, "Расшифровать");
                return "";
            }
            // Returns the decrypted Content as left by the COM object; on failure "" is returned
            // after the message box.
            return CPEnvelopedData.Content;
        }

        /// <summary>
        /// Writes the decompressed data to a new temp file whose path is returned through the out
        /// parameter; the caller owns and must remove that file.
        /// </summary>
        public static void DecompressGZIPFile(string CompressedFileName, out string DecompressedFileName)
        {
            DecompressedFileName = Path.GetTempFileName();
            FileStream compressedFileStream = File.Open(CompressedFileName, FileMode.Open);
            FileStream decompressedFileStream = File.Create(DecompressedFileName);
            GZipStream decompressionStream = new GZipStream(compressedFileStream, CompressionMode.Decompress);
            decompressionStream.CopyTo(decompressedFileStream);

            // Rewinds the output so the freshly written bytes can be read back into memory before
            // the file is closed and rewritten.
            decompressedFileStream.Position = 0;
            int byteval = 0;
            List<byte> lsByte = new List<byte>();
            while ((byteval = decompressedFileStream.ReadByte()) != -1)
            {

                lsByte.Add((Byte)byteval);
            }
            decompressedFileStream.Close();
            byte[] inputbytes = new byte[lsByte.Count];
            // Получение байтов из листа
            long i = 0;
            foreach (Byte b in lsByte)
            {
                inputbytes[i] = b;
                i = i + 1;
            }
            // Запись байтов в файл

            File.WriteAllBytes(DecompressedFileName, inputbytes);
        }

        /// <summary>
        /// Возвращает подпись в PKCS#7 формате
        /// </summary>
        /// <param name="data_for_sign"></param>
        /// <param name="detached">Отделенная (true) или встроенная подпись (false)</param>
        /// <param name="serial"></param>
        /// <returns></returns>
        public static string cades_sign(byte[] data_for_sign, bool detached, string serial)
        {
            // серийный номер сертификата должен быть без пробелов и заглавными буквами шестнадцатеричного числа

            dynamic cert = null;

            // Only the current user's My store is searched, and the serial must match the stored
            // string exactly.
            cert = GetCertBySerialNum("My", serial);

            if (cert == null)
            {
                MessageBox.Show("Не найден сертификат по серийному номеру.", "Подписание");
                return "";
            }
            // если сертификат был получен из неподдерживаемого провайдера, получим ошибку
            try
            {
                // Assigning the certificate is where an unsupported provider is rejected, so this
                // is wrapped separately from signing.
                CPSigner.certificate = cert;
            }
            catch
            {
                MessageBox.Show("КриптоПро отказал в использовании выбранного сертификата для подписания.", "Подписание");
                return "";
            }

            CadesSignedData.Content = null;
            CadesSignedData.Content = data_for_sign;

            // Only the signer's certificate, not its chain, goes into the signature.
            CPSigner.Options = 2; // CAPICOM_CERTIFICATE_INCLUDE_END_ENTITY_ONLY

            //CadesMSG_BASE64_FORMAT Передача закодированного в Base64 результата.
            const int signFormat = 0; // CAPICOM_ENCODE_BASE64
            // Вычисляем подпись по формату PKCS#7
            string sres = "";
            try
            {
                // detached true gives a signature without the data; false embeds the data. The
                // result is Base64 text, or "" after a message box.
                sres = CadesSignedData.SignCades(CPSigner, 1, detached, signFormat); // CADES_BES
            }
            catch (Exception except)
            {
                MessageBox.Show("Подписание отчета не было выполнено: " + except.Message, "Подписание");
                return "";
            }
            return sres;
        }

        /// <summary>
        /// Extracts every entry into destFolder; ExtractToDirectory throws if a file it would write
        /// already exists.
        /// </summary>
        public static void UnZip(string inputFileName, string destFolder)
        {
            using (ZipArchive archive =
                new ZipArchive(new FileStream(inputFileName, FileMode.Open, FileAccess.Read), ZipArchiveMode.Read))
            {
                archive.ExtractToDirectory(destFolder);
            }
        }

        // Создание нового архива и добавление в него файла
        public static void CreateArchive(string inputFileName, string outputFileName)
        {
            // FileMode.Create replaces any existing archive; entry names are encoded with code
            // page 866.
            using (FileStream archFile = new FileStream(outputFileName, FileMode.Create, FileAccess.Write))
            {
                using (var zipFile = new ZipArchive(
                        archFile,
                        ZipArchiveMode.Create,
                        false, Encoding.GetEncoding(866)))
                {
                    // The entry carries only the file name, so the archive holds one entry at its
                    // root.
                    var fileName = Path.GetFileName(inputFileName);
                    zipFile.CreateEntryFromFile(inputFileName, fileName, CompressionLevel.Optimal);
                }
            }
        }
        // Добавление файла в существующий архив
        public static void UpdateArchive(string inputFileName, string outputFileName)
        {
            // Opens an existing archive in update mode and adds the file as another root entry,
            // again with code page 866 names.
            using (FileStream archFile = new FileStream(outputFileName, FileMode.Open, FileAccess.ReadWrite))
            {
                using (var zipFile = new ZipArchive(
                        archFile,
                        ZipArchiveMode.Update,
                        false, Encoding.GetEncoding(866)))
                {
                    var fileName = Path.GetFileName(inputFileName);
                    zipFile.CreateEntryFromFile(inputFileName, fileName, CompressionLevel.Optimal);
                }
            }
        }

        /// <summary>
        /// Zips the bytes as one entry named filename and returns the archive as Base64, or ""
        /// after a message box when any step fails.
        /// </summary>
        public static string do_zip(byte[] for_zip, string filename = "file")
        {
            try
            {
                // A fresh GUID folder per call keeps concurrent or repeated calls from sharing
                // temp files.
                string root_dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString());
                System.IO.Directory.CreateDirectory(root_dir);
                string temp_file_name = root_dir + @"\" + filename;
                string zip_file = root_dir + @"\" + @"temp3.zip";
                File.WriteAllBytes(temp_file_name, for_zip);
                CreateArchive(temp_file_name, zip_file);
                byte[] zip = File.ReadAllBytes(zip_file);
                try
                {
                    // Cleanup failures are ignored so the already built result is still returned.
                    Directory.Delete(root_dir, true);
                }
                catch
                {
                }

                return Convert.ToBase64String(zip);
            }
            catch (Exception e)
            {
                MessageBox.Show("Ошибка архивации: " + e.Message, "Архивировать");
                return "";
            }
        }

        /// <summary>
        /// Pads a single character with a leading zero, e.g. "7" becomes "07"; longer or empty
        /// strings pass unchanged and null throws.
        /// </summary>
        public static string format00(string s)
        {
            if (s.Length == 1)
                return "0" + s;
            return s;
        }

        /// Поиск сертификата в хранилище по серийному номеру
        /// закинул сертификат в объект и возвращаю как объект
        /// storage = "Root" / "My" / "AddressBook"
        /// serial  = без пробелов и больших букв
        public static dynamic GetCertBySerialNum(string storage, string serial_number)
        {
            dynamic Cert = null;
            int found_cert_index = 0;
            int count = 0;
            try
            {
                // The store is opened on every call, and the certificates collection is 1-based,
                // hence the loop from 1 to count.
                CPStore.Open(2, storage); // CAPICOM_CURRENT_USER_STORE
                count = CPStore.certificates.count;
                for (int i = 1; i <= count; i++)
                {
                    // если в имени сертификата пробелы - то серийный номер находится без пробелов
                    if (CPStore.certificates.Item(i).serialnumber == serial_number)
                    {
                        found_cert_index = i;
                        break;
                    }
                    // чистим память сборщиком мусора, иначе 3 сертификата - уже вылетает
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }

                if (found_cert_index > 0)
                    Cert = CPStore.certificates.item(found_cert_index);
                return Cert;
            }
            catch { return null; }
        }

        /// <summary>
        /// Returns the text after "subject=" up to the next comma, or to the end; "" when the key
        /// is absent. E.g. "CN=Test, INN=001234567890, O=X" with "INN" gives "001234567890".
        /// </summary>
        public static string FindCertSubject(string AllSubjects, string subject)
        {
            int pos = 0;
            pos = str.instr(AllSubjects, subject + "=");
            if (pos == 0) return "";
            string s = str.mid(AllSubjects, pos + str.len(subject) + 1, str.len(AllSubjects));
            pos = str.instr(s, ",");
            if (pos == 0) return s;
            return str.left(s, pos - 1);
        }

        public static string GetCertValueByOID(string AllSubjects, string OID)
        {
            string s = "";
            // The OID itself is tried as the key first; the fallbacks below run only when that
            // returns "".
            s = FindCertSubject(AllSubjects, OID);
            switch (OID)
            {
                case OID_Inn:
                    // Uppercasing the whole subject makes the fallback match regardless of case;
                    // the value returned then comes from the uppercased text.
                    if (s == "") s = FindCertSubject(str.ucase(AllSubjects), "ИНН");
                    if (s == "") s = FindCertSubject(str.ucase(AllSubjects), "INN");
                    // A leading "00" is dropped, e.g. "001234567890" becomes "1234567890".
                    if (str.left(s, 2) == "00") s = str.mid(s, 3, str.len(s));
                    break;

                case OID_InnLe:
                    if (s == "") s = FindCertSubject(str.ucase(AllSubjects), "ИНН ЮЛ");
                    if (s == "") s = FindCertSubject(str.ucase(AllSubjects), "INNLE");
                    if (str.left(s, 2) == "00") s = str.mid(s, 3, str.len(s));
                    break;

                case OID_NonStruct:
                    // Only the part before the first "-" is kept, e.g. "1234567890-987654321"
                    // gives "1234567890"; a value with no dash becomes "".
                    if (s == "") s = FindCertSubject(str.lcase(AllSubjects), "неструктурированное имя");
                    if (str.instr(s, "-") > 0)
                    {
                        s = str.mid(s, 1, str.instr(s, "-") - 1);
                        if (str.left(s, 2) == "00") s = str.mid(s, 3, str.len(s));
                    }
                    else
                        s = "";
                    break;
            }

            // For an OID outside the three cases the raw lookup result is returned as is.
            return s;
        }

        /// <summary>
        /// True when the first argument equals any later one, e.g. in_("b", "a", "b") is true and
        /// in_("a") is false; calling with no arguments throws.
        /// </summary>
        public static bool in_(params string[] pars)
        {
            bool result = false;
            bool first = true;
            string search = pars[0];
            foreach (string a in pars)
            {
                if ((!first) && (search == a))
                {
                    result = true;
                    break;
                }
                first = false;
            }
            return result;
        }

        public static bool in_(params int[] pars)
        {
            bool result = false;
            bool first = true;
            int search = pars[0];
            foreach (int a in pars)
            {
                if ((!first) && (search == a))
                {
                    result = true;
                    break;
                }
                first = false;
            }
            return result;
        }

        /// <summary>
        /// Returns false without creating anything when any ProgID is not registered; otherwise
        /// creates all four objects into the static fields.
        /// </summary>
        public static bool cades_present()
        {
            Type CPEnvelopedData = null;
            Type CPSigner = null;
            Type CadesSignedData = null;
            Type CPStore = null;

            CPEnvelopedData = Type.GetTypeFromProgID("CAdESCOM.CPEnvelopedData");
            CPSigner = Type.GetTypeFromProgID("CAdESCOM.CPSigner");
            CadesSignedData = Type.GetTypeFromProgID("CAdESCOM.CadesSignedData");
            CPStore = Type.GetTypeFromProgID("CAdESCOM.Store");

            if (CPEnvelopedData == null || CPSigner == null || CadesSignedData == null || CPStore == null) return false;

            try
            {
                // The locals shadow the static fields, so the class name is needed to assign the
                // fields.
                B2Utils.CPEnvelopedData = Activator.CreateInstance(CPEnvelopedData);
                B2Utils.CPSigner = Activator.CreateInstance(CPSigner);
                B2Utils.CadesSignedData = Activator.CreateInstance(CadesSignedData);
                B2Utils.CPStore = Activator.CreateInstance(CPStore);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the name contains any forbidden character; with check_full_path the
        /// separators / \ : are allowed so whole paths can be checked.
        /// </summary>
        public static bool good_filename(string filename, bool check_full_path = false)
        {
            bool result = true;
            string incorrect;
            int start;
            if (check_full_path)
            {
                // start equals the length of the forbidden set, so the loop tests every character
                // in it: 6 for paths, 9 for bare names.
                start = 6;
                incorrect = "*?\"<>|";
            }
            else
            {
                start = 9;
                incorrect = @"/\:*?" + "\"" + "<>|";
            }

            for (int i = 0; i <= start - 1; i++)
            {
                if ((str.instr(filename, incorrect[i].ToString()) > 0))
                {
                    result = false;
                }
            }
            return result;
        }
    }
}
