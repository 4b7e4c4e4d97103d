using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.TreeView;
using RENBERIO.QuasaNex.CryptoProArchive.BatchGetWizard;
using RENBERIO.QuasaNex.CryptoProArchive.BatchSendWizard;
using QuasaNex.Core.Arch;
using QuasaNex.Core.Crypto;
using QuasaNex.Domain.Items.CryptoProArchive;

namespace RENBERIO.QuasaNex.CryptoProArchive.Service
{
    /// <summary>
    /// Пакетная отправка документов в КриптоПро Архив и получение из него обогащенных подписей
    /// </summary>
    public class CpArchBatchService
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Мастер получения подписей для документов (идентификаторы документооборотов)
        /// </summary>
        public void GetWithWizard(List<long> ids)
        {
            // The documents are read before the wizard opens and are not reread during it.
            using (var form = new GetWizardForm(TreeViewFactory.GetCryptoProArchiveDocs(ids.ToArray())))
                form.ShowDialog();
        }

        /// <summary>
        /// Отправка документов: основной файл каждого документа с его подписями уходит отдельным контейнером
        /// в хранилище, выбранное один раз для всех; ответ сервиса связывается с файлом в БД
        /// </summary>
        public async void SendWithWizard(List<long> ids)
        {
            const string caption = "Отправка в КриптоПро Архив";
            try
            {
                var docs = TreeViewFactory.GetCryptoProArchiveDocs(ids.ToArray());
                var api = new CryptoProArchApi();
                if (!api.ReadyForAuth())
                {
                    MessageBox.Show("Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).", caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The form supplies only the storage and the save type. Its container name is not
                // read, and each container is named after its document.
                using (var form = new SendForm($"выбрано документов: {docs.Count}", "основной файл каждого документа", new Dictionary<string, byte[]>()))
                {
                    if (form.ShowDialog() != DialogResult.OK)
                        return;
                    var log = new StringBuilder();
                    var sent = 0;
                    // Documents go one at a time, and a missing main file or a service error is
                    // logged before the loop moves on.
                    foreach (var doc in docs)
                    {
                        var medias = new MediaFactory().GetMedia(doc.DocId);
                        // DocRoot marks the main file; when several are marked, the first one is
                        // taken.
                        var main = medias.FirstOrDefault(m => m.DocRoot);
                        if (main == null)
                        {
                            log.AppendLine($"{doc.DocName}: нет основного файла");
                            continue;
                        }
                        var signs = new Dictionary<string, byte[]>();
                        // Signs are the other files of the document that CryptoHelper.SignMatch
                        // pairs with the main file. For a repeated file name the first file is
                        // kept.
                        foreach (var media in medias.Where(m => m.Id != main.Id && CryptoHelper.SignMatch(main.Stream, m.Stream)))
                            if (!signs.ContainsKey(media.FileName))
                                signs.Add(media.FileName, media.Stream);
                        // The await resumes on the UI context, so the form and MessageBox calls
                        // below stay on the UI thread.
                        var (guid, errors) = await api.SendContainer(new DocToSendToCpArch
                        {
                            StorageId = form.GetStorageId(), SaveType = form.GetSaveType(), ContainerName = doc.DocName,
                            FileName = main.FileName, FileContent = main.Stream, Signs = signs, DocflowId = doc.DocId, MediaId = main.Id
                        });
                        if (!string.IsNullOrEmpty(errors))
                        {
                            log.AppendLine($"{doc.DocName}: {errors}");
                            continue;
                        }
                        // The link is saved only after a reply without errors. Guid.Parse throws
                        // on a non-Guid reply, which ends the whole batch in the catch below.
                        new CryptoProArchFactory().CreateCpaDocFlow(new DocFlowCpArchLink { DocFlowId = doc.DocId, MediaId = main.Id, CpArchDocId = Guid.Parse(guid) });
                        sent++;
                    }
                    // The icon is a warning whenever any document was skipped or failed.
                    MessageBox.Show($"Отправлено документов: {sent} из {docs.Count}.\n{log}", caption, MessageBoxButtons.OK,
                        sent == docs.Count ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при отправке в КриптоПро Архив");
                MessageBox.Show($"Ошибка при отправке в КриптоПро Архив:\n{ex.Message}", caption);
            }
        }

        /// <summary>
        /// Контейнеры КриптоПро Архив, связанные в БД с файлами документа; каждый найденный сообщается как успех
        /// </summary>
        public Task<List<SendToCpaResult>> SelectCryptoProArchIdFromDbAsync(long docId, string docName, WizardContext ctx, IProgress<ProgressInfo> progress)
        {
            // All the work runs synchronously on the caller's thread before the already completed
            // task is returned.
            var factory = new CryptoProArchFactory();
            var result = new List<SendToCpaResult>();
            foreach (var media in new MediaFactory().GetMedia(docId))
            {
                var cpaId = factory.GetCryptoProIdFromDb(docId, media.Id);
                // Guid.Empty means the file is not linked to any container.
                if (cpaId == Guid.Empty)
                    continue;
                result.Add(new SendToCpaResult { DocFlowId = docId, MediaId = media.Id, DocName = docName, CpaDocId = cpaId.ToString() });
                // Reported without flags, so each found container appears as a success.
                progress.Report(new ProgressInfo { Msg = $"    {media.FileName}: контейнер {cpaId}" });
            }
            if (!result.Any())
                progress.Report(new ProgressInfo { Msg = "    документ не отправлялся в КриптоПро Архив", IsInfo = true });
            return Task.FromResult(result);
        }

        /// <summary>
        /// Получение архива подписей контейнера и сохранение их в БД вместо прежних
        /// </summary>
        public async Task ReceivingEnrichSignsAsync(CryptoProArchApi cpaApi, string cpaDocId, IProgress<ProgressInfo> progress)
        {
            // On error nothing is saved, and the signatures already in the database stay as they
            // were.
            var (zip, errors) = await cpaApi.GetDocSignatures(cpaDocId);
            if (!string.IsNullOrEmpty(errors))
            {
                progress.Report(new ProgressInfo { Msg = $"Ошибка: {errors}", IsError = true });
                return;
            }
            // FullName keeps folder paths, so files of the same name in different folders stay
            // distinct.
            var signs = ZipManager.ExtractArchiveInMemory(zip).Select(z => (z.FullName, z.Bytes)).ToList();
            // Guid.Parse throws if cpaDocId is not a Guid.
            new CryptoProArchFactory().SaveDocSignatures(Guid.Parse(cpaDocId), signs);
            // The count covers files only, because folder entries are skipped by
            // ExtractArchiveInMemory.
            progress.Report(new ProgressInfo { Msg = $"    получено подписей: {signs.Count}" });
        }
    }
}
