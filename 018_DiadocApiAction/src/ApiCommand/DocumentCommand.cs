/*
 * Reads the documents of a box, waits for a document zip archive or a print form to be generated,
 * and downloads files from the shelf. The zip and print-form methods poll the API with sleeps on
 * the calling thread, blocking it until a result arrives or the try limit is reached.
 * ShelfDownload fetches a shelf file by name, such as the ZipFileNameOnShelf from
 * GenerateDocumentZip.
 */
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Events;
using NLog;
using QuasaNex.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuasaNex.Core.Classes;
using System.Security.Policy;
using System.IO;

namespace DiadocApiAction.ApiCommand
{
    public class DocumentCommand : ApiCommand
    {
        /// <summary>
        /// Starts an asynchronous document query. A null category becomes "Any.Outbound".
        /// </summary>
        public Task<DocumentList> GetDocumentsAsync(string boxId,
                                                    string filterCategory = null,
                                                    string counteragentBoxId = null,
                                                    string fromDepartmentId = null,
                                                    string toDepartmentId = null,
                                                    DateTime? timestampFromTicks = null,
                                                    DateTime? timestampToTicks = null,
                                                    string fromDocumentDate = null,
                                                    string toDocumentDate = null,
                                                    string departmentId = null,
                                                    bool excludeSubdepartments = false,
                                                    string afterIndexKey = null)
        {
            try
            {
                // The try covers only starting the call. Failures inside the returned task show up
                // when it is awaited, not here. A failure caught here returns a null task.
                return
                        DiadocInstance.CurrentApi.Api.GetDocumentsAsync(AuthToken,
                                                                         boxId,
                                                                         filterCategory ?? "Any.Outbound",
                                                                         counteragentBoxId,
                                                                         timestampFromTicks,
                                                                         timestampToTicks,
                                                                         fromDocumentDate,
                                                                         toDocumentDate,
                                                                         departmentId,
                                                                         excludeSubdepartments,
                                                                         afterIndexKey,
                                                                         null);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// Pages through documents from afterIndexKey; the loop ends when a page returns no
        /// documents. Any failure returns null.
        /// </summary>
        public List<Document> GetDocuments(string boxId,
                                       string filterCategory = null,
                                       string counteragentBoxId = null,
                                       string fromDepartmentId = null,
                                       string toDepartmentId = null,
                                       DateTime? timestampFromTicks = null,
                                       DateTime? timestampToTicks = null,
                                       string fromDocumentDate = null,
                                       string toDocumentDate = null,
                                       string departmentId = null,
                                       bool excludeSubdepartments = false,
                                       string afterIndexKey = null)
        {
            List<Document> documents = new List<Document>();
            try
            {
                bool any = true;
                while (any)
                {
                    // Unlike the async variant, filterCategory is passed on without a default.
                    var docList = DiadocInstance.CurrentApi.Api.GetDocuments(AuthToken,
                                                                              boxId,
                                                                              filterCategory,
                                                                              counteragentBoxId,
                                                                              timestampFromTicks,
                                                                              timestampToTicks,
                                                                              fromDocumentDate,
                                                                              toDocumentDate,
                                                                              departmentId,
                                                                              excludeSubdepartments,
                                                                              afterIndexKey);
                    documents.AddRange(docList.Documents);
                    // The next page starts after the last collected document. When a page comes
                    // back empty, the key stays the same and the loop ends.
                    if (documents.Any())
                        afterIndexKey = documents.Last().IndexKey;
                    any = docList.Documents.Any();
                }
                return documents;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }



        /// <summary>
        /// Returns null on any failure, after logging it.
        /// </summary>
        public Document GetDocument(string boxId, string messageId, string entityId)
        {
            try
            {
                return
                        DiadocInstance.CurrentApi.Api.GetDocument(AuthToken, boxId, messageId, entityId);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Polls until the result names a zip file on the shelf or the tries run out, sleeping 2 s
        /// before each try. For example, a limit of 3 means at most 3 requests and at least 6 s of
        /// waiting. A limit of 0 or less makes no request and returns an empty result. API errors
        /// are not caught.
        /// </summary>
        public DocumentZipGenerationResult GenerateDocumentZip(string boxId, string messageId, string documentId)
        {
            var documentZipGenerationResult = new DocumentZipGenerationResult();
            int tryCount = LocalSettings.Instance.MaxRequestDiadocZipFiles;
            while (String.IsNullOrEmpty(documentZipGenerationResult.ZipFileNameOnShelf) && tryCount > 0)
            {
                Thread.Sleep(2000);
                documentZipGenerationResult = DiadocInstance.CurrentApi.Api.GenerateDocumentZip(AuthToken,
                                                                                                boxId,
                                                                                                messageId,
                                                                                                documentId,
                                                                                                true);
                tryCount--;
            }
            return documentZipGenerationResult;
        }

        public byte[] ShelfDownload(string name)
        {
            try
            {
                return
                        DiadocInstance.CurrentApi.Api.GetFileFromShelfV2(AuthToken, name);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Requests a print form for the attachment bytes, then polls up to 10 times, sleeping
        /// RetryAfter seconds between polls. When content arrives, it returns the path and bytes;
        /// after 10 empty polls it returns an empty path and an empty array. Uses
        /// CurrentApi.AuthToken rather than this instance's AuthToken, and API errors are not
        /// caught.
        /// </summary>
        public (string path, byte[] bytes) GetPrintFile(byte[] bytes, DocumentType documentType)
        {
            var print = (string.Empty, new byte[] { });
            var printRequest
                = DiadocInstance.CurrentApi.Api.GeneratePrintFormFromAttachment(DiadocInstance.CurrentApi.AuthToken, documentType.ToString(), bytes, null);
            bool success = false;
            int count = 10;
            while (!success)
            {
                var formResult = DiadocInstance.CurrentApi.Api.GetGeneratedPrintForm(DiadocInstance.CurrentApi.AuthToken, printRequest);
                if (formResult.HasContent)
                {
                    success = formResult.HasContent;
                    // Path.GetTempFileName also creates an empty file under the original name. The
                    // content is written to the path with "tmp" replaced by "pdf".
                    print.Item1 = Path.GetTempFileName().Replace("tmp", "pdf");
                    print.Item2 = formResult.Content.Bytes;
                    formResult.Content.SaveToFile(print.Item1);
                }
                else
                {
                    Thread.Sleep(formResult.RetryAfter * 1000);
                }
                count--;
                if (count == 0)
                    break;
            }

            return print;
        }
    }
}
