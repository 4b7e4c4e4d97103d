/*
 * Converts between ProfileSubject domain objects and SubjectProfile rows, covering create, update,
 * delete, lookup by id or Inn, listing and counting. Every method builds its own context through
 * DbContextBuilder.Build and disposes it before returning, so calls share no tracked state and
 * need no set order. Writes trim the API key, while reads hand it back as stored. Only SetProfile
 * catches exceptions; the other methods let database errors reach the caller.
 */
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace RalleRo.Data.Factories.Subject
{
    public class ProfileFactory : DbFactory
    {
        /// <summary>
        /// Inserts a new row and returns its Id. Save failures are logged through the inherited
        /// Logger instead of rethrown, so the method still returns entity.Id, and a caller cannot
        /// tell from the return alone whether the row was stored.
        /// </summary>
        public int SetProfile(ProfileSubject profile)
        {
            using (var context = DbContextBuilder.Build())
            {
                var entity = new SubjectProfile
                {
                    SubjectId = profile.SubjectId,
                    DisdocApiKey = profile.DiadocApiKey?.Trim(),
                    Inn = profile.Inn,
                    Kpp = profile.Kpp,
                    ShortName = profile.ShortName
                };
                context.SubjectProfile.Add(entity);
                try
                {
                    context.SaveChanges();
                }
                catch (DbEntityValidationException ex)
                {
                    Logger.Error(EntityValidationErrorsHandler(ex));
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                return entity.Id;
            }
        }

        /// <summary>
        /// Returns false when no row has profile.Id. Because SaveChanges counts only changed rows,
        /// sending the same values that are already stored also gives false.
        /// </summary>
        public bool UpdateProfile(ProfileSubject profile)
        {
            using (var context = DbContextBuilder.Build())
            {
                SubjectProfile obj = context.SubjectProfile.FirstOrDefault((SubjectProfile f) => f.Id == profile.Id);
                if (obj == null)
                {
                    return false;
                }
                obj.SubjectId = profile.SubjectId;
                // Trimmed here just as in SetProfile, so a key padded with spaces is stored the
                // same way on insert and update.
                obj.DisdocApiKey = profile.DiadocApiKey?.Trim();
                obj.Inn = profile.Inn;
                obj.Kpp = profile.Kpp;
                obj.ShortName = profile.ShortName;
                return context.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// The row is loaded first so a missing id returns false instead of failing inside Remove.
        /// </summary>
        public bool RemoveProfile(int id)
        {
            using (var context = DbContextBuilder.Build())
            {
                SubjectProfile obj = context.SubjectProfile.FirstOrDefault((SubjectProfile f) => f.Id == id);
                if (obj == null)
                {
                    return false;
                }
                context.SubjectProfile.Remove(obj);
                return context.SaveChanges() > 0;
            }
        }

        public ProfileSubject GetProfile(int id)
        {
            using (var context = DbContextBuilder.Build())
            {
                SubjectProfile profile = context.SubjectProfile.FirstOrDefault((SubjectProfile f) => f.Id == id);
                if (profile == null)
                {
                    return null;
                }
                return new ProfileSubject
                {
                    Id = profile.Id,
                    SubjectId = profile.SubjectId,
                    DiadocApiKey = profile.DisdocApiKey,
                    Inn = profile.Inn,
                    Kpp = profile.Kpp,
                    ShortName = profile.ShortName
                };
            }
        }

        /// <summary>
        /// With inn null the filter is always true, so the first profile the store returns comes
        /// back. An empty string is not null and matches only rows whose Inn is empty.
        /// </summary>
        public ProfileSubject GetProfile(string inn = null)
        {
            using (var context = DbContextBuilder.Build())
            {
                SubjectProfile profile = context.SubjectProfile.FirstOrDefault((SubjectProfile f) => inn == null || f.Inn == inn);
                if (profile == null)
                {
                    return null;
                }
                return new ProfileSubject
                {
                    Id = profile.Id,
                    SubjectId = profile.SubjectId,
                    DiadocApiKey = profile.DisdocApiKey,
                    Inn = profile.Inn,
                    Kpp = profile.Kpp,
                    ShortName = profile.ShortName
                };
            }
        }

        /// <summary>
        /// Only this method fills DisplayName; for Inn "7701" and ShortName "Shop" it gives "7701 -
        /// Shop". A null Inn adds nothing to the string, giving " - Shop".
        /// </summary>
        public List<ProfileSubject> GetProfileList()
        {
            using (var context = DbContextBuilder.Build())
            {
                List<ProfileSubject> result = new List<ProfileSubject>();
                // ToList reads every row before mapping, so the loop does not run against an open
                // query.
                foreach(var item in context.SubjectProfile.Select((SubjectProfile s) => s).ToList())
                {
                    result.Add(new ProfileSubject
                    {
                        Id = item.Id,
                        SubjectId = item.SubjectId,
                        DiadocApiKey = item.DisdocApiKey,
                        Inn = item.Inn,
                        Kpp = item.Kpp,
                        ShortName = item.ShortName,
                        DisplayName = item.Inn + " - " + item.ShortName
                    });
                }
                return result;
            }
        }

        /// <summary>
        /// Picks profiles that own at least one CertificateInn row. With inn null or empty any such
        /// row qualifies; otherwise the row's Inn must equal inn, which is the certificate's Inn,
        /// not the profile's.
        /// </summary>
        public List<ProfileSubject> GetProfilesByConfident(string inn = null)
        {
            List<ProfileSubject> result = new List<ProfileSubject>();
            using (var context = DbContextBuilder.Build())
            {
                var list = (from spr in context.SubjectProfile
                            where context.CertificateInn.Any(certinn => certinn.ProfileId == spr.Id && (string.IsNullOrEmpty(inn) || certinn.Inn == inn))
                            select spr).ToList();
                if (list.Count == 0)
                {
                    return result;
                }
                list.ForEach(delegate (SubjectProfile profile)
                {
                    List<CertificateInnRow> cir = new List<CertificateInnRow>();  
                    // The CertificateInn navigation collection is read while the context is still
                    // open, because the using block does not end until after the result is built.
                    profile.CertificateInn.ToList().ForEach(delegate (CertificateInn fe)
                    {
                        cir.Add(new CertificateInnRow
                        {
                            Id = fe.Id,
                            Inn = fe.Inn,
                            ProfileId = fe.ProfileId,
                            SubjectInfo = fe.SubjectInfo
                        });
                    });
                    result.Add(new ProfileSubject
                    {
                        Id = profile.Id,
                        SubjectId = profile.SubjectId,
                        DiadocApiKey = profile.DisdocApiKey,
                        Inn = profile.Inn,
                        Kpp = profile.Kpp,
                        ShortName = profile.ShortName,
                        CertificateInnRows = cir,
                    });
                });
                return result;
            }
        }

        /// <summary>
        /// The count is computed by the database, not by loading rows.
        /// </summary>
        public int GetProfileCount()
        {
            using (var context = DbContextBuilder.Build())
            {
                return context.SubjectProfile.Count();
            }
        }
    }
}
