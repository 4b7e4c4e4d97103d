using NLog;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Data.Entity;
using System.Linq;

namespace RalleRo.Data.Factories.Sbis
{
    /// <summary>
    /// Фабрика для работы с организациями СБИС
    /// </summary>
    public class SbisSubjectFactory
    {
        /// <summary>
        /// Логгер
        /// </summary>
        internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Метод обновления/сохранения сведений об организации СБИС в базе данных
        /// </summary>
        /// <param name="subject">Сведения об организации</param>
        /// <returns>Результат выполнения</returns>
        public static bool Save(SbisSubjectRow subject)
        {
            bool result = true;
            try
            {
                // The kpp argument is passed here, so an empty KPP matches the first subject with
                // this INN whatever its KPP is.
                SubjectPresence state = ExistsSbisOrganization(subject.Inn, subject.Kpp);
                // A subject that is already marked as SBIS (Presence) falls through and is not
                // touched, and the result stays true.
                switch (state)
                {
                    case SubjectPresence.None:
                        {
                            // Any id above zero counts as success. A failed insert throws and is
                            // logged by the catch below.
                            result = CreateSubject(subject) > 0;
                            break;
                        }
                    case SubjectPresence.NonSbis:
                        {
                            // This links an existing subject to SBIS. It does not overwrite its
                            // names, OGRN or Master flag with the incoming values.
                            result = UpdateSubject(subject);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при сохранении организации СБИС (SubjectSbisFactory.Save).");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Создание новой записи организации СБИС в базе данных
        /// </summary>
        /// <returns>Идентификатор новой записи</returns>
        public static int CreateSubject(SbisSubjectRow row)
        {
            int result = 0;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                Subjects subj = new Subjects
                {
                    Inn = row.Inn,
                    Kpp = row.Kpp,
                    Short_Name = row.ShortName,
                    Full_Name = row.FullName,
                    Ogrn = row.Ogrn,
                    Master = row.Master
                };
                db.Subjects.Add(subj);
                // The first save has to happen before the link row is added, so that subj.Id holds
                // the generated key. Without it, the link row would get id 0.
                db.SaveChanges();
                db.Subject_SbisOrg.Add(new Subject_SbisOrg { id = subj.Id });
                // The two saves are not in one transaction. If this second save fails, a Subjects
                // row is left behind with no SBIS link, and the next Save will see it as NonSbis.
                db.SaveChanges();
                result = subj.Id;
            }
            return result;
        }

        /// <summary>
        /// Проверка наличия организации СБИС в базе данных
        /// </summary>
        /// <param name="inn">ИНН</param>
        /// <param name="kpp">КПП</param>
        /// <returns>Результат</returns>
        public static SubjectPresence ExistsSbisOrganization(string inn, string kpp = null)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // If kpp is null or empty, the filter is on INN only. With several branches under
                // one INN, the first row found decides the result.
                Subjects subj = db.Subjects.FirstOrDefault(a => a.Inn == inn && (string.IsNullOrEmpty(kpp) || a.Kpp == kpp));
                if (subj == null)
                {
                    return SubjectPresence.None;
                }
                else
                {
                    // A subject counts as SBIS only when a Subject_SbisOrg row shares its Id.
                    return db.Subject_SbisOrg.Any(a => a.id == subj.Id) ? SubjectPresence.Presence : SubjectPresence.NonSbis;
                }
            }
        }

        /// <summary>
        /// Актуализация сведений об организации СБИС, для отражения принадлежности к СБИС в базе данных
        /// </summary>
        /// <param name="row">Сведения об организации</param>
        /// <returns>Результат выполнения</returns>
        public static bool UpdateSubject(SbisSubjectRow row)
        {
            bool result = false;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Like the existence check, this filters on INN only when the incoming KPP is
                // null or empty, so the same subject is found.
                Subjects subj = db.Subjects.FirstOrDefault(f => f.Inn == row.Inn && (string.IsNullOrEmpty(row.Kpp) || f.Kpp == row.Kpp));
                if (subj == null)
                {
                    return false;
                }
                if (db.Subject_SbisOrg.FirstOrDefault(f => f.id == subj.Id) == null)
                {
                    db.Subject_SbisOrg.Add(new Subject_SbisOrg { id = subj.Id });
                }
                // If the link already exists, nothing is changed and the method returns false,
                // even though the subject is linked.
                result = db.SaveChanges() > 0;
            }
            return result;
        }
       
        /// <summary>
        /// Метод получения идентификатора подразделения организации, которая была получена из сервиса СБИС
        /// </summary>
        /// <param name="inn">ИНН организации</param>
        /// <param name="kpp">КПП подразделения</param>
        /// <returns>Идентификатор подразделения</returns>
        public int GetSbisSubjectId(string inn, string kpp)
        {
            try
            {
                SbisSubjectRow row = GetSbisSubject(inn, kpp);
                if (row != null)
                {
                    return row.Id;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при чтении сведений об организации СБИС из базы данных (SubjectSbisFactory.GetSbisSubjectId).");
            }
            // Zero means either "not found or not SBIS" or "read failed". Callers cannot tell
            // these apart.
            return 0;
        }

        /// <summary>
        /// Метод получения сведений об организации СБИС из базы данных 
        /// </summary>
        /// <param name="inn">ИНН</param>
        /// <param name="kpp">КПП</param>
        /// <returns>Сведения о подразделении</returns>
        public SbisSubjectRow GetSbisSubject(string inn, string kpp)
        {
            try
            {
                using (SafeKeepEntities db = DbContextBuilder.Build())
                {
                    // The navigation property is included so that the check below, which only
                    // returns subjects that have an SBIS link, can test it.
                    Subjects subj = db.Subjects.Include(s => s.Subject_SbisOrg).FirstOrDefault(a => a.Inn == inn && (string.IsNullOrEmpty(kpp) || a.Kpp == kpp));
                    if (subj != null && subj.Subject_SbisOrg != null)
                    {
                        return new SbisSubjectRow
                        {
                            Id = subj.Id,
                            Inn = subj.Inn,
                            Kpp = subj.Kpp,
                            ShortName = subj.Short_Name,
                            FullName = subj.Full_Name,
                            Master = subj.Master,
                            Ogrn = subj.Ogrn
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при чтении сведений об организации СБИС из базы данных (SubjectSbisFactory.GetSbisSubject).");
            }
            return null;
        }
    }
}
