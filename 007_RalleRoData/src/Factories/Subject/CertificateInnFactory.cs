/*
 * Stores, updates, deletes and reads the certificate INN records tied to a profile. Each method
 * builds its own short-lived database context and disposes it before returning. Results go back to
 * callers as CertificateInnRow copies rather than tracked entities.
 */
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using QuasaNex.Domain.Items.Subject;
using RalleRo.Data.Factories.General;

namespace RalleRo.Data.Factories.Subject
{
    public class CertificateInnFactory: DbFactory
    {
        /// <summary>
        /// Builds a new CertificateInn from the row and inserts it. Validation errors and any other
        /// exception from the save are logged and not rethrown. The Id of the entity is returned
        /// either way, so after a failed save the caller gets whatever Id the entity still holds
        /// instead of an error.
        /// </summary>
        public int SetCertificateInn(CertificateInnRow innRow)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var certificateInn = new CertificateInn
                {
                    Inn = innRow.Inn,
                    ProfileId = innRow.ProfileId,
                    SubjectInfo = innRow.SubjectInfo
                };
                cntx.CertificateInn.Add(certificateInn);
                try
                {
                    cntx.SaveChanges();
                }
                catch (DbEntityValidationException e)
                {
                    Logger.Error(EntityValidationErrorsHandler(e));
                }
                catch (System.Exception e)
                {
                    Logger.Error(e);
                }
                return certificateInn.Id;
            }

        }

        /// <summary>
        /// Returns false when no row has innRow.Id. It also returns false when SaveChanges reports
        /// no affected rows, for example when all three copied values already match what is stored.
        /// </summary>
        public bool UpadteCertificateInn(CertificateInnRow innRow)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var cert = cntx.CertificateInn.FirstOrDefault(f => f.Id == innRow.Id);
                if (cert == null)
                    return false;

                cert.Inn = innRow.Inn;
                cert.ProfileId = innRow.ProfileId;
                cert.SubjectInfo = innRow.SubjectInfo;

                return cntx.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Returns false when the id is not found; otherwise deletes the row and reports whether
        /// the save removed it.
        /// </summary>
        public bool RemoveCertificateInn(int id)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var cert = cntx.CertificateInn.FirstOrDefault(f => f.Id == id);
                if (cert == null)
                    return false;

                cntx.CertificateInn.Remove(cert);

                return cntx.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Unlike the update and remove methods there is no not-found branch here, so the id is
        /// expected to exist.
        /// </summary>
        public CertificateInnRow GetCertificateInn(int id)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var result = cntx.CertificateInn.FirstOrDefault(w => id == w.Id);
                return new CertificateInnRow { Id = result.Id, Inn = result.Inn, ProfileId = result.ProfileId, SubjectInfo = result.SubjectInfo };
            }
        }

        public List<CertificateInnRow> GetCertificateInnList(int profileId)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var result = cntx.CertificateInn.Where(w => w.ProfileId == profileId).
                    Select(s => new CertificateInnRow { Id = s.Id, Inn = s.Inn, ProfileId = s.ProfileId, SubjectInfo = s.SubjectInfo });

                // ToList runs the deferred query while the context is still open. An unknown
                // profile gives an empty list.
                return result.ToList();
            }
        }
    }
}
