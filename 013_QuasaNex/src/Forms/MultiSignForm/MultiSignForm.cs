/*
 * Signs every root file of a set of documents with a chosen certificate and a timestamp service,
 * and stores each signature back as a new attachment of its document. On construction the form
 * loads the remembered certificate and the list of timestamp services. The sign button checks the
 * signing tool, disables the buttons and awaits SigningAllDocsAsync. That method starts one
 * background task per document id and reports success and failure counts as the tasks finish. Each
 * task runs DocumentHandling and appends per-file outcomes to the shared ListResult, which the
 * info button renders as an HTML report, and InProgress blocks closing while signing runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DiadocApiAction;
using NLog;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Core;
using QuasaNex.Core.Certificates;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Crypto;
using QuasaNex.Domain.Items.Media;

namespace QuasaNex.Forms.MultiSignForm
{
    public partial class MultiSignForm : Form
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private X509Certificate2 _cert;
        /// <summary>
        /// Filled by InitUi; SigningAllDocsAsync picks one entry by the selected combo index.
        /// </summary>
        string[] urlList = new string[] { };
        /// <summary>
        /// Written by concurrent tasks, so each Add locks the list itself; entries accumulate
        /// across runs because nothing in this class clears it.
        /// </summary>
        public List<Processed> ListResult { get; set; } = new List<Processed>();

        public MultiSignForm(long[] docIds)
        {
            InitializeComponent();
            DocIds = docIds;
            InitUi();
        }

        private void InitUi()
        {
            urlList = TspCades.GetUrlList();
            // A certificate remembered by serial is preselected, which also enables the sign
            // button through CertInfo; if the serial no longer resolves, the form starts without a
            // certificate.
            if (!string.IsNullOrEmpty(LocalSettings.Instance.CertificateSerial))
            {
                var cert = CertificateUtils.GetSertificateBySerial(LocalSettings.Instance.CertificateSerial);
                if (cert != null)
                {
                    Cert = cert;
                    CertInfo();
                }
            }
            // Replaces the designer's items; selecting index 0 keeps SelectedIndex from being -1
            // when signing starts.
            comboBoxTsp.Items.Clear();
            comboBoxTsp.Items.AddRange(
                new object[]
                {
                    "СКБ Контур (http://pki.skbkontur.ru/tsp2012/tsp.srf)",
                    "СКБ Контур (Сертум-Про) (http://pki.sertum-pro.ru/tsp2012/tsp.srf)",
                    "ФНС РФ (http://pki.tax.gov.ru/tsp/tsp.srf)",
                    "АО НУЦ (http://tsp3.ncarf.ru/tsp/tsp.srf)",
                    "ИТК (http://service.itk23.ru/tsp/tsp.srf)",
                    "ИТК (альт.) (http://service.itk23.ru/itcomTSP/tsp.srf)",
                    "КРИПТО-ПРО (http://qs.cryptopro.ru/tsp/tsp.srf)",
                    "КРИПТО-ПРО (альт.) (http://qs.cryptopro.ru/tsp2012/tsp.srf)"
                });
            comboBoxTsp.SelectedIndex = 0;
            labelRez.Text = string.Format("Выбрано {0} файлов для подписания ЭЦП.", DocIds.Count());
        }
     
        /// <summary>
        /// Массив ИД документов
        /// </summary>
        public long[] DocIds { get; }

        private async Task<string> SigningAllDocsAsync(IProgress<(int success, int fail)> progress, long[] docIds)
        {
            var success = 0;
            var fail = 0;

            List<Task<bool>> allTasks = new List<Task<bool>>();
            StringBuilder logg = new StringBuilder();

            // Read on the UI thread before any task starts; the selected entry's position picks
            // the URL, so urlList and the combo items have to share the same order.
            var urlTsp = urlList[comboBoxTsp.SelectedIndex];

            foreach (var docId in docIds)
            {
                // All tasks start at once on the thread pool, each capturing Cert and urlTsp as
                // they are now.
                allTasks.Add(Task.Run(()=>DocumentHandling(docId, Cert, urlTsp)));
            }
            while (allTasks.Any())
            {
                // Tasks are taken in completion order; each one is counted, reported and removed,
                // so the loop runs once per entry in docIds. Result does not block because the
                // task has already completed.
                Task<bool> firstFinishedTask = await Task.WhenAny(allTasks);
                if (firstFinishedTask.Result) success++;
                else
                    fail++;
                progress.Report((success, fail));
                allTasks.Remove(firstFinishedTask);

            }
            // For 5 documents with one failure, the text reports 4 signed and 1 error; a document
            // counts once however many files it holds.
            return logg.AppendFormat("Создание ЭЦП завершено для {0} документов.\nОшибок при создании - {1}", success, fail).ToString();
        }

        private bool DocumentHandling(long docId, X509Certificate2 cert, string urlTsp)
        {
            string filename = string.Empty;
            try
            {

                var medias = new MediaFactory().GetMedia(docId);
                // Starts as the first root file name, so a failure before the loop, such as an
                // existing signature by this certificate, is still recorded against a name (null
                // if there are no root files).
                filename = medias.FirstOrDefault(f => f.DocRoot)?.FileName;
                var signs = medias.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.ToLower().TrimStart('.'))).Select(s => s.Stream).ToList();
                X509Certificate2Collection collection = new X509Certificate2Collection();
                // Import adds the certificates carried in each existing signature attachment; a
                // serial-number match throws and aborts the whole document before anything is
                // signed.
                signs.ForEach(fe => collection.Import(fe));
                foreach (var h in collection)
                {
                    if (h.SerialNumber == cert.SerialNumber) throw new Exception("Файл уже подписан выбранным сертификатом");

                }
                //начитываем файлы для подписания
                var medias1 = medias.Where(w => w.DocRoot).ToList();
                // With no root files the loop records nothing, and the document still counts as a
                // success.
                foreach (var mediaRow in medias1)
                {
                    filename = mediaRow.FileName;
                    // The signing call works on files, so the content goes to a temporary file;
                    // SignWithTsp returns the signature's path, which is read back before both
                    // files are deleted.
                    var tempFileName = Path.GetTempFileName();
                    File.WriteAllBytes(tempFileName, mediaRow.Stream);
                    //Создаем ЭЦП
                    var signatureResult = TspCryptoArm.SignWithTsp(tempFileName, cert, urlTsp);
                    //загружаем файл прежде чем закончить со всем разбераемся
                    var data = File.ReadAllBytes(signatureResult);
                    //Имя файла подписи
                    int idx = 0;
                    var signFileName = mediaRow.FileName + ".sgn";
                    // Checks against the attachments loaded above: for act.pdf it tries
                    // act.pdf.sgn, then act.pdf_0.sgn, act.pdf_1.sgn and so on.
                    while (medias.Any(a=>a.FileName==signFileName))
                    {
                        signFileName = String.Format("{0}_{1}.sgn", mediaRow.FileName, idx++);
                    } 

                    new MediaFactory().SetScanMedia(new MediaRow()
                    {
                        FileName = signFileName,
                        ContentType = ".sgn",
                        Stream = data,
                        DocRoot = false
                    }, docId);
                    File.Delete(tempFileName);
                    File.Delete(signatureResult);
                    lock (ListResult)
                    {
                        ListResult.Add(new Processed
                        {
                            FileName = filename,
                            ActionTime = DateTime.Now,
                            IsSuccess = true,
                            ResultMessage = "Успешно"
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                lock (ListResult)
                {
                    ListResult.Add(new Processed
                    {
                        FileName = filename,
                        ActionTime = DateTime.Now,
                        IsSuccess = false,
                        ResultMessage = ex.Message
                    });
                }
                return false;
            }


            return true;
        }
        private X509Certificate2 Cert
        {
            get => _cert;
            set => _cert = value;
        }

        /// <summary>
        /// Путь к исходному файлу
        /// </summary>
        public string InFile { get; }


        private string[] CertSerials { get; set; }

        private bool InProgress { get; set; }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }


        private void checkBoxTspServer_CheckedChanged(object sender, EventArgs e)
        {
            var checkBox = sender as CheckBox;
            comboBoxTsp.Enabled = checkBox.Checked;
        }

        private void buttonChoice_Click(object sender, EventArgs e)
        {
            //Определяем тип сертификата для подписи
            var cert = CertificateUtils.GetSertificate();
            if (cert != null)
            {
                Cert = cert;
                // The serial is saved only when a certificate came back, so a later InitUi
                // preselects it; otherwise the previous Cert stays.
                LocalSettings.Instance.CertificateSerial = _cert.SerialNumber;
            }
            CertInfo();
        }

        private void CertInfo()
        {
            var inn = X509CertHelper.GetSubjectProp(_cert, "SN");
            labelCert.Text = Cert == null
                ? "Не выбран сертификат"
                : "Выбран сертификат: " + Cert.GetNameInfo(X509NameType.SimpleName, false) + "(владелец " + inn + ", действителен до " + Cert.NotAfter.ToShortDateString() + ")";
            // Signing cannot start until a certificate is set.
            buttonSign.Enabled = Cert != null;
        }

        private async void buttonSign_Click(object sender, EventArgs e)
        {
            // Raised before the installation check so the form cannot close meanwhile, and lowered
            // when the check fails or signing ends.
            InProgress = true;
            //Проверяем корректность установки или наличие
            if (!TspCryptoArm.ExistsCryptoArm5(true))
            {
                InProgress = false;
                return;
            }
            //Кнопочки в спячку
            this.GetAllControls<Button>().ForEach(p => p.Enabled = false);
            //Иницируем прогрессбар подписания
            var progressIndicator = new Progress<(int success, int fail)>(per => { labelRez.Text = String.Format("Подписано документов: {0}.\nНе были подписаны - {1}.", per.success, per.fail); });
            // The Progress object was created on the UI thread, so its callback updates labelRez
            // there while the tasks run; the final summary replaces the last progress text.
            string result = await SigningAllDocsAsync(progressIndicator, DocIds);
            labelRez.Text = result;
            //Показываем кнопочки 
            this.GetAllControls<Button>().ForEach(p => p.Enabled = true);
            InProgress = false;
        }

        private void MultiSignForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (InProgress)
            {
                MessageBox.Show("Следует дождаться окончания процесса формирования подписей", "В процессе..", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Cancelling the close keeps the form open while tasks still write attachments and
                // ListResult.
                e.Cancel = true;
            }
        }

        private void buttonSaveInfo_Click(object sender, EventArgs e)
        {
            // The stylesheet from Statistics\css under the current directory is inlined into the
            // report; if the file is missing, ReadAllText throws.
            var cp = File.ReadAllText(Path.Combine(Environment.CurrentDirectory, @"Statistics\css\bootstrap.min.css"));
            StringBuilder sb = new StringBuilder(@"
                <style>"+ cp + @"</style>
                <h4 style=""margin-left: 10px;"">Информация о подписании файлов</h4>
                <table class=""table table-striped table-success"" style=""width:auto; margin-left: 20px;"">
                <thead>
                    <th>Файлы</th>
                    <th>Время</th>
                    <th>Результат</th>
                    <th>Информация</th>
                </thead>");
            foreach (var processed in ListResult)
            {
                // File names and messages come from stored attachments and exception text, so they
                // are HTML-encoded.
                sb.AppendLine($@"<tr><td style=""font-weight: bold;"">{WebUtility.HtmlEncode(processed.FileName) }</td><td>{processed.ActionTime}</td><td>{processed.IsSuccess}</td><td>{WebUtility.HtmlEncode(processed.ResultMessage)}</td>");
            }
            var messResult = sb.ToString();
            // The name carries only the date, so a second report on the same day overwrites the
            // first.
            string path = Path.Combine(Path.GetTempPath(), "Подписание документов " + DateTime.Now.ToString("dd.MM.yyyy") + ".html");

            File.WriteAllText(path, messResult);
            System.Diagnostics.Process.Start(path);
        }
    }

    /// <summary>
    /// One report row: the file, when it was handled, whether signing succeeded, and the message.
    /// </summary>
    public class Processed
    {
        public string FileName { get; set; }

        public DateTime ActionTime { get; set; }

        public string ResultMessage { get; set; }

        public bool IsSuccess { get; set; }

    }
}
