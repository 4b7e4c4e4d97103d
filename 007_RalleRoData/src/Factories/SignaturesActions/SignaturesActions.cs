/*
 * Reads detached GOST signatures for a set of documents and records the certificate of each
 * signature that matches a root file. One task runs per document id. Each task loads the
 * document's media, checks every signature file against every root file, and saves the certificate
 * found. Work on the shared CertificateFactory is done under a lock, and progress is reported once
 * per finished document.
 */
using GostCryptography.Pkcs;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Threading;
using System.Threading.Tasks;

using RalleRo.Data.Factories.FactCertificate;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Core;
using QuasaNex.Core.Crypto;
using QuasaNex.Domain.Items.Certificate;
using QuasaNex.Domain.Items.Media;

namespace RalleRo.Data.Factories.SignaturesActions
{
    public class SignaturesActions
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public static async Task LoadA(long[] virgins, IProgress<int> progress, CancellationToken cancellationToken)
        {
            var prog = 0;
            var certificateFactory = new CertificateFactory();
            var allTasks = new List<Task>();
            foreach (var id in virgins)
            {
                allTasks.Add(Task.Run(() =>
                {
                    var media = new MediaFactory().GetMedia(id);
                    // Every signature file is tried against every root file, and a mismatch is
                    // skipped quietly.
                    foreach (var doc in media.Where(w => w.DocRoot))
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                       
                        // Content types are compared lowercased and without leading dots, so
                        // ".SIG" and "sig" are treated the same.
                        foreach (var sig in media.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.ToLower().TrimStart('.'))))
                        {
                            try
                            {
                                if (!CryptoHelper.SignMatch(doc.Stream, sig.Stream))
                                    continue;

                                // True makes the CMS detached, with the root file as its content.
                                // ContentInfo rejects a null byte array, so a one-byte array is
                                // passed when the root file has no bytes.
                                var cms = new GostSignedCms(new ContentInfo(doc.Stream ?? new byte[1]), true);
                                cms.Decode(sig.Stream);
                                var info = CryptoHelper.GetSignatureInfo(cms).FirstOrDefault();
                                if (info == null)
                                    continue;

                                // One CertificateFactory is shared by all tasks, so the write and
                                // the link are made one task at a time.
                                lock (certificateFactory)
                                {
                                    var certId = certificateFactory.SetCertificate(new CertificateRow
                                    {
                                        MediaId = sig.Id,
                                        Thumbprint = info.Thumbprint,
                                        SerialNumber = info.CertSerial,
                                        DateFrom = info.CertBeginDate,
                                        DateTo = info.CertEndDate,
                                        Subject = info.SubjectString
                                    });
                                    // A link is created only when SetCertificate returns a
                                    // positive id.
                                    if (certId > 0)
                                        certificateFactory.CreateLink(id, certId);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one signature file is logged and the loop moves on
                                // to the next file.
                                _logger.Error(ex, $@"Документ Id {id}, файл подписи {sig.FileName}");
                            }
                        }

                    }
                }, cancellationToken));
            }

            while (allTasks.Any())
            {
                // Awaiting the finished task rethrows its exception, including cancellation, which
                // ends the loop while the remaining tasks keep running. Otherwise progress rises
                // by one per document id.
                var finishedTask = await Task.WhenAny(allTasks);
                await finishedTask;
                cancellationToken.ThrowIfCancellationRequested();
                progress.Report(++prog);
                allTasks.Remove(finishedTask);
            }
        }
    }
}
