/*
 * Turns a set of document file paths into a list of send entries, each tied to at most one
 * counteragent from the selected list. The async method runs on a background task and reads each
 * file's document header with XDocument. It then looks for a counteragent's INN (and KPP for
 * folders) in the parent folder name and then in the file name, stamping the agent's ids and box
 * on the entry. The static helpers read the document code, number and date from the XML, or the
 * buyer INN, and are shared by both the folder-based and the file-based paths. The selected
 * counteragent list given to the constructor is the only source of candidate recipients.
 */
using Diadoc.Api.Proto;
using QuasaNex.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace DiadocSenderThree.FileProccecing
{
    public class FilePrepare
    {
        private readonly Organization organization;

        /// <summary>
        /// Candidate recipients; every INN/KPP match in folder and file names is tested against
        /// this list only.
        /// </summary>
        private List<Counteragent> selectedCounterList;

        public FilePrepare(Organization organization, List<Counteragent> selectedCounterList)
        {
            this.organization = organization;
            this.selectedCounterList = selectedCounterList;
        }

        /// <summary>
        /// Список документов на отправку по ИНН контрагента и названию папки
        /// </summary>
        public async Task<FileSendList> GetParcingInfoAsync(IProgress<int> progress, List<string> files, string folderPatn, ModeTransfer mode = ModeTransfer.ChoiceMode)
        {
            var listToSend = new FileSendList();

            // создание списка групп по дирректории файлов
            var filegroups = files.GroupBy(f => (new FileInfo(f)).DirectoryName).Select(s => s.Key).ToList();

            // The whole scan, including file reads and XML loads, runs on a thread-pool thread;
            // the returned list is only complete after this await.
            await Task.Run(() =>
            {
                int total = files.Count;
                int n = 0;

                var directory = new DirectoryInfo(folderPatn);
                // Only the immediate subfolders of the root are indexed; their positions become
                // packet numbers below.
                var folders = directory.GetDirectories("*", SearchOption.TopDirectoryOnly).ToList();

                // Each directory group re-filters the full file list, so every file appears under
                // exactly one group.
                foreach (var group in filegroups.Select(item => files.Where(w => new FileInfo(w).DirectoryName == item)))
                {
                    foreach (var file in group.Select(item => new FileInfo(item)))
                    {
                        // Archives are skipped before the counter is bumped, so they neither
                        // produce an entry nor advance progress.
                        if (file.Extension == ".zip")
                        {
                            continue;
                        }
                        // Percent is rounded up; e.g. the 3rd of 8 files gives 3/8*100 = 37.5,
                        // reported as 38.
                        int tmp =(int)Math.Ceiling((decimal)++n / total * 100);
                        progress.Report(tmp);

                        // Packet number is the index of the top-level folder whose name equals the
                        // file's own folder name; FirstOrDefault yields null when none matches,
                        // and IndexOf(null) then gives -1.
                        int k = folders.IndexOf(folders.FirstOrDefault(f => f.Name == file.Directory.Name));
                       
                        var send = new FileToSend
                        {
                            IsChecked = false,
                            Status = SendStatus.Nobody,
                            Packet = k,
                            Directory = file.DirectoryName,
                            NeedRecipientSignature = LocalSettings.Instance.NeedRecipientSignature
                        };

                        if (file.Extension == ".xml")
                        {
                            // Null when the XML cannot be loaded or parsed; the null-conditional
                            // reads leave title, code and function null in that case.
                            var data = GetXmlDocumentInfo(file);
                            send.DocumentTitle = data?.DocTitle;
                            send.Knd = data?.Knd;
                            send.Function = data?.Function;
                            try
                            {
                                // Used only as a check: an unparsable date, or a null data object,
                                // throws and lands in the catch, which marks the entry with a
                                // parse warning.
                                Convert.ToDateTime(data.DocDate);
                                // Entries with this document code are marked OldFormat, and that
                                // status later blocks both INN-based assignments and the not-found
                                // warning.
                                if (data.Knd == "1115125")
                                {
                                    send.Status = SendStatus.OldFormat;
                                    send.IsChecked = false;
                                    send.Warnings = "УПД с КНД 1115125 не передаются системой Диадок с 25.11.2020 года";
                                }
                            }
                            catch (Exception)
                            {
                                send.Status = SendStatus.Nobody;
                                send.IsChecked = false;
                                send.Warnings = "Ошибка при разборе формализованного документа";
                            }
                        }

                        try
                        {
                            send.FileName = file.Name;
                            send.FileFullName = file.FullName;

                            //////////// ищет в имени папки ИНН
                            var agents = this.selectedCounterList.Where(w => MatchingCounterToFolder(w, file.Directory)).ToList();
                            // More than one counteragent's INN and KPP appear in the folder name,
                            // so no recipient is chosen from the folder.
                            if (agents.Count > 1)
                            {
                                send.IsChecked = false;
                                send.Status = SendStatus.SomeRecievers;
                            }

                            // A single folder match assigns the agent and sets the status to Ready
                            // unless the entry is already OldFormat.
                            if (agents.Count == 1 && send.Status != SendStatus.OldFormat)
                            {
                                send.Warnings = String.Format("В имени папки найден ИНН {0};", agents.First().Organization.Inn);
                                AssignToSend(send, agents.First());
                            }
                            ////// ищет в имени файла ИНН
                            List<Counteragent> regNameList;
                            if (file.Extension == ".xml")
                            {
                                regNameList = this.selectedCounterList.Where(w => Regex.IsMatch(file.Name, w.Organization.Inn)).ToList();
                            }
                            else
                            {
                                regNameList = selectedCounterList.Where(w => Regex.IsMatch(file.Name, w.Organization.Inn)).ToList();
                            }
                            // The file-name match runs after the folder match, so a unique INN in
                            // the file name replaces both the folder-based agent and its warning,
                            // and also clears a SomeRecievers status.
                            if (regNameList.Count == 1 && send.Status != SendStatus.OldFormat)
                            {
                                send.Warnings = String.Format("В имени файла найден ИНН {0}; ", regNameList.First().Organization.Inn);
                                AssignToSend(send, regNameList.First());
                            }
                        }
                        catch (Exception)
                        {

                        }

                        // Reached when neither name yielded a unique agent; this message replaces
                        // any earlier warning text.
                        if (string.IsNullOrEmpty(send.AgentId) && send.Status != SendStatus.OldFormat)
                        {
                            send.Warnings = string.Format("Поиск в текстовом содержимом файла отключен. Не найден ИНН из списка контрагентов;");
                        }

                        char[] charsToTrim2 = new char[] { ';', ',', ' ' };

                        // Strips trailing separators, e.g. "В имени файла найден ИНН 123; "
                        // becomes "В имени файла найден ИНН 123".
                        if (!string.IsNullOrEmpty(send.Warnings))
                        {
                            send.Warnings = send.Warnings.TrimEnd(charsToTrim2);
                        }

                        listToSend.Add(send);
                    }
                }
            });
            return listToSend;
        }

        /// <summary>
        /// Builds a display title from the XML. It returns empty when the file does not load or
        /// when the name starts with one of the three excluded prefixes. Names starting with
        /// ON_SCHFDOPPR get "Счет-фактура" when Функция is СЧФ and "УПД" otherwise. All other names
        /// are delegated to GetCustomDocumentTitle.
        /// </summary>
        private string GetTitle(FileInfo file)
        {
            XDocument xDocMain;
            try
            {
                xDocMain = XDocument.Load(file.FullName);
            }
            catch (Exception)
            {
                return string.Empty;
            }

            var stringTitel = string.Empty;

            if (file.Name.StartsWith("ON_SCHFDOPPR"))
            {
                try
                {
                    var docelemetn = xDocMain.Root.Element("Документ");
                    var docfunc = docelemetn?.Attribute("Функция")?.Value == "СЧФ" ? "Счет-фактура" : "УПД";
                    stringTitel = string.Format("{0} № {1} от {2}", docfunc, docelemetn?.Element("СвСчФакт")?.Attribute("НомерСчФ")?.Value, docelemetn?.Element("СвСчФакт")?.Attribute("ДатаСчФ")?.Value);
                }
                catch (Exception)
                {
                }
            }
            else if (!file.Name.StartsWith("DP_TOVTORGPR") && !file.Name.StartsWith("ON_SCHFDOPPOK") && !file.Name.StartsWith("ON_KORSCHFDOPPR"))
            {
                stringTitel = GetCustomDocumentTitle(xDocMain);
            }

            return stringTitel;
        }

        /// <summary>
        /// True only when both the receiver id and the sender id of the first СвУчДокОбор block
        /// contain the INN as a regex match; any load or parse error returns false.
        /// </summary>
        private static bool IsItself(FileInfo file, string inn)
        {
            try
            {
                XDocument xDocMain = XDocument.Load(file.FullName);
                var senderBlock = xDocMain.Root.Descendants("СвУчДокОбор").FirstOrDefault();
                var ReceiverInn = senderBlock?.Attribute("ИдПол")?.Value;
                var Sender = senderBlock?.Attribute("ИдОтпр")?.Value;
                // Missing attributes are replaced with empty strings so the regex calls do not get
                // null input.
                return Regex.IsMatch(ReceiverInn ?? string.Empty, inn) && Regex.IsMatch(Sender ?? string.Empty, inn);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the counteragent's identity onto the entry and marks it Ready and checked. Only
        /// the first box is used, and an empty Boxes list throws here, before the status is set.
        /// </summary>
        private static void AssignToSend(FileToSend send, Counteragent counter)
        {
            send.AgentId = counter.Organization.OrgId;
            send.AgentShortName = counter.Organization.ShortName;
            send.AgentBoxId = counter.Organization.Boxes[0].BoxId;
            send.AgentInn = counter.Organization.Inn;
            send.Status = SendStatus.Ready;
            send.IsChecked = true;
        }

        /// <summary>
        /// Synchronous folder-only variant. For every top-level folder whose name holds an agent's
        /// INN and KPP, each file in that folder becomes a Ready entry for that agent. A folder
        /// matching two agents yields two entries per file. No XML is read, and no box id or packet
        /// is set.
        /// </summary>
        public FileSendList GetParcingInfo(DirectoryInfo directory)
        {
            var folders = directory.GetDirectories("*", SearchOption.TopDirectoryOnly);

            var packFileToSend = new FileSendList();

            foreach (var folder in folders)
            {
                foreach (var agent in this.selectedCounterList)
                {
                    if (MatchingCounterToFolder(agent, folder))
                    {
                        foreach (var file in folder.GetFiles())
                        {
                            packFileToSend.Add(new FileToSend
                            {
                                Status = SendStatus.Ready,
                                AgentShortName = agent.Organization.ShortName,
                                AgentId = agent.Organization.OrgId,
                                AgentInn = agent.Organization.Inn,
                                FileFullName = file.FullName,
                                FileName = file.Name
                            });
                        }
                    }
                }
            }

            return packFileToSend;
        }

        /// <summary>
        /// Both values are used as regex patterns against the folder name, so they may appear
        /// anywhere and in any order.
        /// </summary>
        private bool MatchingCounterToFolder(Counteragent agent, DirectoryInfo directory)
        {
            string inn = agent.Organization.Inn;
            string kpp = agent.Organization.Kpp;
            return Regex.IsMatch(directory.Name, inn) && Regex.IsMatch(directory.Name, kpp);
        }

        /// <summary>
        /// Classifies an XML file by where a recipient INN can be found. A buyer INN gives
        /// Formalize, a custom-format INN gives Custom, and neither gives NonFormilize with the
        /// whole XML text. A load failure returns an empty string with NonXml.
        /// </summary>
        private (string text, KindXmlDoc result) MatchingCounterToXml(FileInfo file)
        {
            (string text, KindXmlDoc result) answerCode;
            XDocument xDocMain = new XDocument();
            try
            {
                xDocMain = XDocument.Load(file.FullName);
            }
            catch (Exception)
            {
                return (string.Empty, KindXmlDoc.NonXml);
            }

            var documentElement = xDocMain.Root.Element("Документ");

            var KND = documentElement?.Attribute("КНД")?.Value;

            var fileinnReceiver = xDocMain.Element("Файл")?.Element("СвУчДокОбор")?.Attribute("ИдПол") == null
                ? xDocMain.Element("Файл")?.Element("СвУчДокОбор")?.Attribute("ИдПок")?.Value
                : xDocMain.Element("Файл")?.Element("СвУчДокОбор")?.Attribute("ИдПол")?.Value;

            // Buyer block is the first found of СвПокуп, then Заказчик, then Плательщик.
            var buyerBlock = xDocMain.Root.Descendants("СвПокуп").FirstOrDefault()
                ?? xDocMain.Root.Descendants("Заказчик").FirstOrDefault()
                ?? xDocMain.Root.Descendants("Плательщик").FirstOrDefault();

            // The legal-entity INN (ИННЮЛ) is tried first; the individual INN (ИННФЛ) under СвИП
            // is used only when the first is missing or empty.
            var buyerInn = buyerBlock?.Descendants("СвЮЛУч").FirstOrDefault()?.Attribute("ИННЮЛ")?.Value;

            if (string.IsNullOrEmpty(buyerInn))
            {
                buyerInn = buyerBlock?.Descendants("СвИП").FirstOrDefault()?.Attribute("ИННФЛ")?.Value;
            }


            if (!string.IsNullOrEmpty(buyerInn))
            {
                answerCode = (buyerInn, KindXmlDoc.Formalize);
            }
            else
            {
                var customInn = GetCustomDocInn(xDocMain);

                if (!string.IsNullOrEmpty(customInn))
                {
                    answerCode = (customInn, KindXmlDoc.Custom);
                }
                else
                {
                    // Returns the serialized document itself as the text, so callers can search
                    // its content for an INN.
                    answerCode = (xDocMain.ToString(), KindXmlDoc.NonFormilize);
                }
            }

            return answerCode;
        }

        /// <summary>
        /// Takes ИдПол from the root's СвУчДокОбор, or else the INN of the commerceml Контрагент
        /// whose Роль is Покупатель in any letter case. It keeps the part before the first
        /// underscore, e.g. "1234567890_abc" gives "1234567890".
        /// </summary>
        public static string GetCustomDocInn(XDocument xDocMain)
        {
            XNamespace busDoc = "http://api-invoice.taxcom.ru/meta";
            XNamespace card = "http://api-invoice.taxcom.ru/card";
            XNamespace commerceml_2 = "urn:1C.ru:commerceml_2";

            var inn = string.Empty;

            var idPOL = xDocMain.Root.Element("СвУчДокОбор")?.Attribute("ИдПол")?.Value;

            var customerBlock = xDocMain.Root
                .Descendants(commerceml_2 + "Контрагент")
                .FirstOrDefault(f => f.Element(commerceml_2 + "Роль")?.Value.ToLower() == "Покупатель".ToLower())
                ?.Element(commerceml_2 + "ИНН")?.Value;

            // An ИдПол attribute that is present but empty yields an empty first part, which is
            // not null, so the buyer block is not tried.
            inn = idPOL?.Split(new char[] { '_' })?.FirstOrDefault()
                ?? customerBlock?.Split(new char[] { '_' })?.FirstOrDefault()
                ?? string.Empty;

            return inn;
        }

        /// <summary>
        /// парсинг xml файла
        /// </summary>
        /// <param name="main"></param>
        /// <returns></returns>
        public static string GetCustomDocumentTitle(XDocument main)
        {
            var documentTitle = string.Empty;
            XNamespace busDoc = "http://api-invoice.taxcom.ru/meta";
            XNamespace card = "http://api-invoice.taxcom.ru/card";
            XNamespace commerceml_2 = "urn:1C.ru:commerceml_2";

            var documentElement = main.Root?.Element(commerceml_2 + "Документ");

            // <Документ>
            if (documentElement != null)
            {
                DateTime datetmp;
                // A missing or unparsable date leaves datetmp at DateTime.MinValue, which prints
                // as 01.01.0001.
                DateTime.TryParse(documentElement?.Element(commerceml_2 + "Дата")?.Value, out datetmp);

                documentTitle = string.Format("{0} № {1} от {2}",
                    documentElement?.Element(commerceml_2 + "ХозОперация")?.Value,
                    documentElement?.Element(commerceml_2 + "Номер")?.Value,
                    datetmp.ToString("dd.MM.yyyy"));
            }

            var titleBlock = main.Root.Descendants("СвСчФакт").FirstOrDefault();

            if (titleBlock != null)
            {
                documentTitle = string.Format("Передача имущественных прав с/ф № {0} от {1}", titleBlock.Attribute("НомерСчФ")?.Value, titleBlock.Attribute("ДатаСчФ")?.Value);
            }

            var formalize = main.Root.Element("Документ")?.Attribute("КНД")?.Value ?? string.Empty;

            if(formalize == "1175012")
            {
                var docblock = main.Root.Descendants("ИдентДок").FirstOrDefault();
                documentTitle = $"Акт сдачи-приемки №{docblock?.Attribute("НомДокПРУ")?.Value} от {docblock?.Attribute("ДатаДокПРУ")?.Value}";

            }
            else if(formalize == "1115131" || formalize == "1115125")
            {
                var invoicBlock = main.Root.Descendants("СвСчФакт").FirstOrDefault();
                documentTitle= $"УПД №{invoicBlock?.Attribute("НомерСчФ")?.Value} от {invoicBlock?.Attribute("ДатаСчФ")?.Value}";
            }

            return documentTitle;
        }

        public static FormalizeXmlData GetXmlDocumentInfo(FileInfo file)
        {
            var res = new FormalizeXmlData();
            try
            {
                XDocument xDocMain = XDocument.Load(file.FullName);

                res.Knd = xDocMain.Root.Element("Документ")?.Attribute("КНД")?.Value;
                if (res.Knd == "1175012")
                {
                    var docblock = xDocMain.Root.Descendants("ИдентДок").FirstOrDefault();
                    res.DocTitle = $"Акт сдачи-приемки №{docblock?.Attribute("НомДокПРУ")?.Value} от {docblock?.Attribute("ДатаДокПРУ")?.Value}";
                    res.DocDate = docblock?.Attribute("ДатаДокПРУ")?.Value;
                }
                else if (res.Knd == "1115131" || res.Knd == "1115125")
                {
                    var invoicBlock = xDocMain.Root.Descendants("СвСчФакт").FirstOrDefault();
                    res.DocTitle = $"УПД №{invoicBlock?.Attribute("НомерСчФ")?.Value} от {invoicBlock?.Attribute("ДатаСчФ")?.Value}";
                    res.DocDate = invoicBlock?.Attribute("ДатаСчФ")?.Value;
                    res.Function = xDocMain.Root.Element("Документ")?.Attribute("Функция")?.Value;
                }
                else if (res.Knd == "1115133")
                {
                    var invoicBlock = xDocMain.Root.Descendants("СвКСчФ").FirstOrDefault();
                    res.DocTitle = $"УКД №{invoicBlock?.Attribute("НомерКСчФ")?.Value} от {invoicBlock?.Attribute("ДатаКСчФ")?.Value}";
                    res.DocDate = invoicBlock?.Attribute("ДатаКСчФ")?.Value;
                    res.Function = xDocMain.Root.Element("Документ")?.Attribute("Функция")?.Value;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return res;
        }

        /// <summary>
        /// Returns an empty string when the file fails to load, but null when it loads and the
        /// Документ element or its КНД attribute is missing.
        /// </summary>
        public static string GetDocumentKnd(FileInfo file)
        {
            string res = string.Empty;
            try
            {
                XDocument xDocMain = XDocument.Load(file.FullName);

                res = xDocMain.Root.Element("Документ")?.Attribute("КНД")?.Value;
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return res;
        }
    }

    /// <summary>
    /// Plain holder for values read from a formalized XML; DocDate keeps the raw attribute string,
    /// and its parsing is left to the caller.
    /// </summary>
    public class FormalizeXmlData
    {
        public string DocDate { get; set; }

        public string Knd { get; set; }

        public string DocTitle { get; set; }

        public string Function { get; set; }
    }
}
