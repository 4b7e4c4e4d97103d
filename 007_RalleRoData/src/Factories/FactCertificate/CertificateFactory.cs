/*
 * Reads and writes certificate records and their links to docflow documents, opening a fresh
 * context from DbContextBuilder on every call. SetCertificate deduplicates on the serial number
 * and thumbprint pair and returns a database id. CreateLink adds a document-certificate pair once,
 * and the remove methods delete one certificate or every link of one document. The two static
 * queries take arrays of document ids: one finds documents with no certificate link, and the other
 * returns certificates with their links, optionally limited by expiry date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using System.Data.Entity;
using System.Security.Cryptography.X509Certificates;


using QuasaNex.Domain.Items.Certificate;
using RalleRo.Data.Factories.General;

namespace RalleRo.Data.Factories.FactCertificate
{
    public class CertificateFactory : DbFactory
    {

        /// <summary>
        /// Returns the id of the stored certificate and inserts a row only when none has the same
        /// SerialNumber and Thumbprint. The other fields of an existing match are not updated, so a
        /// second call with a new Subject still returns the old id. A failed insert returns 0
        /// instead of an id, while a failing lookup is outside the try and propagates.
        /// </summary>
        public int SetCertificate(CertificateRow row)
        {
            using (var db = DbContextBuilder.Build())
            {
                var col = db.Certificate.FirstOrDefault(f => f.SerialNumber == row.SerialNumber && f.Thumbprint == row.Thumbprint);
                if (col != null)
                {
                    return col.Id;
                }

                try
                {
                    var certificate = new Certificate
                    {
                        MediaId = row.MediaId,
                        Thumbprint = row.Thumbprint,
                        SerialNumber = row.SerialNumber,
                        DateFrom = row.DateFrom,
                        DateTo = row.DateTo,
                        Subject = row.Subject
                    };

                    db.Certificate.Add(certificate);

                    db.SaveChanges();

                    // The id is read after SaveChanges, which fills in the generated key.
                    return certificate.Id;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Any exception from the lookup, the removal or the save is logged and reported as false;
        /// true means at least one row was written.
        /// </summary>
        public bool RemoveCertificate(int id)
        {
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var row = db.Certificate.FirstOrDefault(f => f.Id == id);
                    db.Certificate.Remove(row);
                    return db.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }


        /// <summary>
        /// Deletes every certificate link of one document. It returns false both when the document
        /// had no links and when the save throws.
        /// </summary>
        public bool RemoveLinkCertificateToDoc(long docId)
        {
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var items = db.DocflowCertificate.Where(f => f.DocflowId == docId);
                    db.DocflowCertificate.RemoveRange(items);
                    return db.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        ///// <summary>
        /////     Чистые документы (без связи с сертификатами) из базовой коллекции
        ///// </summary>
        ///// <param name="baseData">Базовая коллекция</param>
        ///// <returns>Коллекция идентификаторов потомков-документов базовой коллекции</returns>
        public static long[] DocsWithoutCertificates(long[] baseData)
        {
            using (var db = DbContextBuilder.Build())
            {
                // Contains over baseData becomes a value list in the SQL query, so only links of
                // these documents are read.
                var keptLinked = db.DocflowCertificate
                    .Where(link => baseData.Contains(link.DocflowId))
                    .Select(link => link.DocflowId)
                    .ToArray();
                
                // Except works as a set difference and also drops repeated ids: for baseData {1,
                // 2, 3, 2} with a link only on 2, the result is {1, 3}.
                return baseData.Except(keptLinked).ToArray();
            }
        }

        /// <summary>
        /// Adding the same document-certificate pair twice leaves a single link; the second call
        /// saves nothing.
        /// </summary>
        public void CreateLink(long docId, int certId)
        {
            using (var db = DbContextBuilder.Build())
            {
                var link = db.DocflowCertificate.Any(a => a.DocflowId == docId && a.CertificateId == certId);
                if (!link)
                {
                    db.DocflowCertificate.Add(new DocflowCertificate { DocflowId = docId, CertificateId = certId });
                    db.SaveChanges();
                }
            }
        }

        public static List<CertificateRow> FetchCertificateForDoc(long[] docIds, DateTime? beginDate = null, DateTime? endDate = null)
        {
            using (var db = DbContextBuilder.Build())
            {
                var list = new List<CertificateRow>();
                // An empty docIds array turns off the document filter and all certificates are
                // returned; docIds itself must not be null, since its Length is read.
                var docIdsEmpty = docIds.Length == 0;
                var cols = db.Certificate
                    .Include(i => i.DocflowCertificate)
                    .Where(w => docIdsEmpty || docIds.Any(a => w.DocflowCertificate.Any(b => b.DocflowId == a)));

                // Both bounds test DateTo, so a certificate is kept when beginDate <= DateTo <=
                // endDate; the range selects by expiry, not by start of validity.
                if (beginDate != null)
                    cols = cols.Where(w => beginDate.Value <= w.DateTo);

                if (endDate != null)
                    cols = cols.Where(w => endDate.Value >= w.DateTo);
                
                foreach (var col in cols)
                {
                    // Include loads the links with each certificate, so the Aggregate below copies
                    // all links of the certificate, not only those for the requested documents.
                    list.Add(new CertificateRow
                    {
                        Id = col.Id,
                        Thumbprint = col.Thumbprint,
                        SerialNumber = col.SerialNumber,
                        MediaId = col.MediaId,
                        DateFrom = col.DateFrom,
                        DateTo = col.DateTo,
                        Subject = col.Subject,
                        DocflowCertificateRows = col.DocflowCertificate.Aggregate(new List<DocflowCertificateRow>(), (o, a) =>
                        {
                            o.Add(new DocflowCertificateRow
                            {
                                Id = a.Id,
                                DocflowId = a.DocflowId,
                                CertificateId = a.CertificateId
                            });
                            return o;
                        })
                    });
                }

                return list;
            }
        }
    }

}
