/*
 * Links internal subjects to TaxCom abonent records in the TaxComSubjects set by looking them up,
 * creating them and updating their TaxCom identifier. Every method opens its own context through
 * DbContextBuilder.Build and disposes it before returning, so calls share no tracked entities.
 * Abonents from TaxCom are matched first by TaxCom identifier and then by name and type. When
 * allowed, a missing abonent is created on the spot, together with a subject found or added by INN
 * and KPP. Results go back to callers as SubjectTaxComRow values rather than entities.
 */
using System;
using System.Linq;
using System.Data.Entity.Validation;
using System.Linq.Expressions;
using System.Data.Entity;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.TaxCom;
using QuasaNex.Domain.Items.Document;

namespace RalleRo.Data.Factories.Subject
{
    public class SubjectTaxComFactory : DbFactory
    {

        public SubjectTaxComFactory() : base() { }
        /// <summary>
        /// Сохранение Абонента TaxCom для нового или редактируемого субъекта
        /// </summary>
        /// <param name="subjectId"></param>
        /// <param name="taxComId"></param>
        public static void saveOrUpdateSubjectTaxCom(int subjectId, string taxComId)
        {
            using (SafeKeepEntities context = DbContextBuilder.Build())
            {
                // The lookup is keyed by subject only; if several records exist for one subject,
                // FirstOrDefault takes whichever comes first.
                TaxComSubject tsubj = context.TaxComSubjects.FirstOrDefault(w => subjectId == w.SubjectId);
                if (tsubj == null)
                {
                    tsubj = new TaxComSubject() { SubjectId = subjectId, TaxComId = taxComId };
                    context.TaxComSubjects.Add(tsubj);
                    context.SaveChanges();
                }
                else if (taxComId != tsubj.TaxComId)
                {
                    tsubj.TaxComId = taxComId;
                    context.SaveChanges();
                }
            }
        }
        /// <summary>
        /// Проверка наличия записи на Абонента TaxCom для субъекта не зависимо от указанного TaxComId
        /// </summary>
        /// <param name="subjectId"></param>
        /// <returns></returns>
        public bool SubjectTaxComExists(int subjectId)
        {
            bool result = false;
            using (SafeKeepEntities context = DbContextBuilder.Build())
            {
                // Any becomes an existence query, so no rows are loaded, and it matches whatever
                // TaxComId the record holds.
                result = context.TaxComSubjects.Any(w => subjectId == w.SubjectId);
            }
            return result;
        }
        /// <summary>
        /// Создаёт Абонента TaxCom
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public long AddSubjectTaxCom(SubjectTaxComRow row)
        {
            long result = 0;
            try
            {
                using (SafeKeepEntities context = DbContextBuilder.Build())
                {

                    TaxComSubject ts = new TaxComSubject()
                    {
                        SubjectId = row.Subject_Id,
                        TaxComId = row.TaxComId,
                        FnsParticipantId = row.FnsParticipantId
                    };
                    context.TaxComSubjects.Add(ts);
                    context.SaveChanges();
                    // The key is read after SaveChanges because the database assigns it on insert.
                    result = ts.Id;
                }
            }
            catch (DbEntityValidationException ex)
            {
                Logger.Error(EntityValidationErrorsHandler(ex));
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }
        /// <summary>
        /// Creates and saves a TaxCom record for an abonent. When the abonent has an INN, the
        /// record is linked to a subject matched by INN, and also by KPP if the abonent has one. A
        /// missing subject is added and saved first so that its generated Id can be stored in the
        /// new record. Without an INN no subject is looked up and SubjectId stays null.
        /// </summary>
        private static TaxComSubject createTaxComSubject(TaxComOrgAbonent abn)
        {
            TaxComSubject result = null;
            using (SafeKeepEntities ctx = DbContextBuilder.Build())
            {
                Subjects s = null;
                if (abn.hasInn)
                {
                    // When hasKpp is false, the KPP condition is true for every row, so the first
                    // subject with the same INN matches.
                    s = ctx.Subjects.FirstOrDefault(bj => bj.Inn == abn.Inn && (!abn.hasKpp || bj.Kpp == abn.Kpp));
                    if (s == null)
                    {
                        s = new Subjects()
                        {
                            Inn = abn.Inn,
                            Kpp = abn.Kpp,
                            Full_Name = (abn.hasName ? abn.Name : "Создано при обмене с TaxCom"),
                            Short_Name = (abn.hasName ? abn.Name : "Создано при обмене с TaxCom")
                        };
                        ctx.Subjects.Add(s);
                        ctx.SaveChanges();
                    }
                }
                result = new TaxComSubject
                {
                    SubjectId = s?.Id,
                    TaxComId = abn.TaxComID,
                    OrgName = abn.Name,
                    OrgType = abn.Type,
                };
                ctx.TaxComSubjects.Add(result);
                ctx.SaveChanges();
            }
            return result;
        }
        /// <summary>
        /// Ищет Абонента TaxCom по идентификатору и если не найден создаёт
        /// </summary>
        /// <param name="abn"></param>
        /// <returns></returns>
        public static SubjectTaxComRow GetOrAppendAbonentSubjTaxComRow(TaxComOrgAbonent abn, bool autoAppend)
        {
            // With autoAppend false the method only looks up and returns null when nothing
            // matches; with it true, a missing abonent is created through createTaxComSubject.
            using (SafeKeepEntities context = DbContextBuilder.Build())
            {
                TaxComSubject subj = null;
                if (abn.hasId)
                {
                    subj = context.TaxComSubjects.FirstOrDefault(f => f.TaxComId == abn.TaxComID);
                    if (subj == null && autoAppend)
                    {
                        // createTaxComSubject saves through its own context, so the new record is
                        // not tracked by this one.
                        subj = createTaxComSubject(abn);
                    }
                }
                // This branch also runs when the abonent has no identifier, so an abonent known
                // only by name and type can still be matched or created.
                if (subj == null && abn.hasNameType)
                {
                    subj = context.TaxComSubjects.FirstOrDefault(f => f.OrgName == abn.Name && f.OrgType == abn.Type); //проверка по имени и виду
                    if (subj == null && autoAppend)
                    {
                        subj = createTaxComSubject(abn);
                    }
                }
                return (subj == null) ? null : new SubjectTaxComRow
                {
                    SubjectTaxCom_Id = subj.Id,
                    Subject_Id = subj.SubjectId,
                    TaxComId = subj.TaxComId,
                    FnsParticipantId = subj.FnsParticipantId
                };
            }
        }


        public static SubjectTaxComRow createSubjectTaxCom(TaxComOrgAbonent subj)
        {
            using (SafeKeepEntities dbe = DbContextBuilder.Build())
            {
                TaxComSubject taxComSubj = new TaxComSubject();
                dbe.TaxComSubjects.Add(taxComSubj);
            }
            return null;
        }
    }
}
