/*
 * Decides which file in a document folder is the main one and what it describes, returning the
 * result as a DocInfo. TasteFiles sets signature files aside and drops service-prefixed,
 * ПЕЧАТ/ПРОТОКОЛ-prefixed and WellarenExtention files. If a recognised XML transfer document is
 * left, it returns that document's parsed attributes at once. Otherwise it picks the file matched
 * by the most signatures, then falls back to a priority extension or the earliest-created file.
 * When LocalSettings enables it, date, type and number are then filled from the chosen file's
 * text. TasteSingleXmlFile applies only the XML check to one file and returns null when it does
 * not apply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuasaNex.Core;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.Extraction;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Forms.DossierForms.Upload;


namespace QuasaNex.Load
{
    public class ScanFilesHelper
    {
        public static DocInfo TasteFiles(FileInfo[] fileInfo, DirectoryInfo dirInfo)
        {
            FileInfo mainFile = null;
            // FirstOrDefault below takes the first refined file with any of these extensions in
            // refined order, not in the order of this array.
            string[] priorityExtention = new string[] { "doc", "docx", "xls", "xlsx", "pdf" };
            // These are matched as name prefixes after ToUpper, not as extensions.
            string[] edoServiceExtention = new string[]{"DP_INFSOOB","DP_IZVPOL","DP_PDOTPR","DP_PDPOL","DP_UVUTOCH","DP_ZAKDPRM","DP_PRANNUL", "ON_DOVBB","ON_EMCHD" };
            DocInfo docInfo = new DocInfo();

            // Extensions are compared lowercased and without the dot, so X.SIG is checked as sig.
            List<FileInfo> signs = fileInfo.Where(w => Constants.DigSignatureExtention.Contains(w.Extension.TrimStart('.').ToLower())).ToList();

            List<FileInfo> refined = fileInfo.ToList();
            // Signatures are removed first so they never become the main file, but they stay in
            // signs for matching.
            refined.RemoveAll(r => signs.Contains(r));
            refined.RemoveAll(r => edoServiceExtention.Any(a=>r.Name.ToUpper().StartsWith(a)));
            refined.RemoveAll(r => r.Name.ToUpper().StartsWith("ПЕЧАТ")||r.Name.ToUpper().StartsWith("ПРОТОКОЛ"));
            refined.RemoveAll(r => Constants.WellarenExtention.Contains(r.Extension.TrimStart('.').ToLower()));



            foreach (var item in refined)
            {
                // Only .xml files whose names start with an EdoTransferPrefix entry, ignoring
                // case, are parsed. The first with a usable DocType ends the method, so signature
                // matching and text extraction are skipped.
                if (item.Extension.ToLower() == ".xml" && Constants.EdoTransferPrefix.Any(a => item.Name.StartsWith(a, true, null)))
                {
                    var getPardAttr = XmlExtract.GetXmlAttribute(item.FullName);
                    // UkdTitPok, None or a null result send the loop on to the next file.
                    if (getPardAttr != null && getPardAttr.DocType != XmlDocType.UkdTitPok && getPardAttr.DocType != XmlDocType.None)
                    {
                        // Upd, Ukd, Act, Torg12 and Invoice map to short labels, and any other
                        // type gives an empty DocType.
                        DocInfo docInfoXml = new DocInfo()
                        {
                            DocDate = getPardAttr.DocDate,
                            DocNum = getPardAttr.DocNum,
                            MainDoc = item.Name,
                            DocType = getPardAttr.DocType == XmlDocType.Upd ? "УПД" :
                                getPardAttr.DocType == XmlDocType.Ukd ? "УКД" :
                                getPardAttr.DocType == XmlDocType.Act ? "АКТ" :
                                getPardAttr.DocType == XmlDocType.Torg12 ? "ТОРГ12" :
                                getPardAttr.DocType == XmlDocType.Invoice ? "Invoice" : string.Empty,
                            Sender = new DocInfo.Org { Name = getPardAttr.OrgName, Inn = getPardAttr.OrgInn, Kpp = getPardAttr.OrgKpp },
                            Reciever = new DocInfo.Org { Name = getPardAttr.CounterName, Inn = getPardAttr.CounterInn, Kpp = getPardAttr.CounterKpp },
                            DocName = getPardAttr.Title
                        };
                        return docInfoXml;
                    }
                }
            }

            //###Блок определения подписи и привязки файла
            var signedPairs = new List<(FileInfo Main, int SignArray)>();

            // Every candidate is compared with every signature through SignFilesHelper.SignMatch.
            // For example, 3 candidates and 2 signatures mean 6 signature reads and 6 comparisons.
            refined.ForEach(fe =>
            {
                var fileBytes = File.ReadAllBytes(fe.FullName);
                // The tuple is a local captured by the inner lambda, so incrementing Item2 there
                // changes the value added to the list afterwards.
                var pair = (fe, 0);
                signs.ForEach(fg =>
                {
                    var signBytes = File.ReadAllBytes(fg.FullName);
                    if (SignFilesHelper.SignMatch(fileBytes, signBytes))
                    {
                        pair.Item2++;
                    }
                });
                signedPairs.Add(pair);
            });

            // Every file in refined gets an entry, even with no matching signature, so the branch
            // is taken only when some entry counts a match. Otherwise the file-extension fallback
            // below is used.
            if(signedPairs.Any(a => a.Item2 > 0))
            {
                //###Принимаем основным файлом тот у которого найдено больше подписей
                mainFile = signedPairs.GroupBy(g => g.Item2, g => g.Item1)
                    .OrderByDescending(o => o.Key)
                    .First()
                    .First();
                // On a tie, GroupBy keeps first-appearance order, so the earliest file in refined
                // wins. This branch stores the full path, whereas the fallbacks store only the
                // name.
                docInfo.MainDoc = mainFile.FullName;
            }
            // Entered only when no signature matched anything.
            if (string.IsNullOrEmpty(docInfo.MainDoc))
            {
                var look = refined.Where(w => priorityExtention.Contains(w.Extension.TrimStart('.').ToLower())).FirstOrDefault();
                if (look != null)
                {
                    mainFile = look;
                    docInfo.MainDoc = mainFile.Name;
                }
                else
                {
                    // Takes the first file with the earliest CreationTime. If refined is empty,
                    // the predicate never runs and MainDoc ends up null.
                    mainFile = refined.FirstOrDefault(f => f.CreationTime == (refined?.Min(m => m.CreationTime)));
                    docInfo.MainDoc = mainFile?.Name;
                }
            }

            // Never reached for XML documents, because that branch returned earlier.
            if (LocalSettings.Instance.ExtractDocumentInfo && mainFile != null)
            {

                // The chosen file's text goes to UploadFileHelper.DocumentInfo with 0 as its first
                // argument.
                string readFile = TextReader.InnerTextClass.GetInnerText(mainFile);
                //###Поиск валидных данных в файле, для определения типа документа, даты и номера
                (int? DocTypeId, DateTime? Date, string DocNum) = UploadFileHelper.DocumentInfo(0, readFile);

                // Fields change only when a type or date was found, so a number found alone is
                // ignored. Each field otherwise keeps its previous value when its own result is
                // missing, and dates are written as dd.MM.yyyy.
                if (DocTypeId != null || Date != null)
                {
                    docInfo.DocDate = Date.HasValue ? Date.Value.ToString("dd.MM.yyyy") : docInfo.DocDate;
                    docInfo.DocTypeId = DocTypeId.HasValue ? DocTypeId.Value : docInfo.DocTypeId;
                    docInfo.DocNum = DocNum != null ? DocNum : docInfo.DocNum;
                }
            }
            return docInfo;
        }

        public static DocInfo TasteSingleXmlFile(FileInfo fileInfo)
        {
            DocInfo docInfo = null;
            // The extension check ignores case, and any other file yields null.
            if (fileInfo.Extension.ToLower() == ".xml")
            {
                var getPardAttr = XmlExtract.GetXmlAttribute(fileInfo.FullName);
                // Same exclusions as TasteFiles, but here Invoice is not among the mapped types
                // and gets an empty DocType.
                if (getPardAttr != null && getPardAttr.DocType != XmlDocType.UkdTitPok && getPardAttr.DocType != XmlDocType.None)
                {
                    docInfo = new DocInfo()
                    {
                        DocDate = getPardAttr.DocDate,
                        DocNum = getPardAttr.DocNum,
                        DocName = getPardAttr.Title,
                        MainDoc = fileInfo.Name,
                        DocType = getPardAttr.DocType == XmlDocType.Upd ? "УПД" :
                            getPardAttr.DocType == XmlDocType.Ukd ? "УКД" :
                            getPardAttr.DocType == XmlDocType.Act ? "АКТ" :
                            getPardAttr.DocType == XmlDocType.Torg12 ? "ТОРГ12" : string.Empty,
                        Sender = new DocInfo.Org { Name = getPardAttr.OrgName, Inn = getPardAttr.OrgInn, Kpp = getPardAttr.OrgKpp },
                        Reciever = new DocInfo.Org { Name = getPardAttr.CounterName, Inn = getPardAttr.CounterInn, Kpp = getPardAttr.CounterKpp }
                    };
                }
            }
            return docInfo;
        }
    }
}
