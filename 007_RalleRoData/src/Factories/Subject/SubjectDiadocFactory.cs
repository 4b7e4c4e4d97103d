/*
 * Stores, updates, deletes and reads counterparty records. Each record is a subject row (INN, KPP,
 * names, OGRN, Master) linked to a Diadoc organization row, which in turn owns box and department
 * rows. Every public method builds and disposes its own context through DbContextBuilder, so calls
 * share no state and need no particular order. Writes queue the subject, its organization link,
 * boxes and departments in one context and save them together, and deletion removes the same
 * graph. Lookups find a subject by INN with an optional KPP, by id, or by a Diadoc box id through
 * the organization link. SetDiadocSubject, RemoveDiadocSubject, GetDiadocSubjectId and both
 * GetDiadocSubject overloads log or swallow failures and return a default, while the other methods
 * let exceptions reach the caller.
 */
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;

namespace RalleRo.Data.Factories.Subject
{
    /// <summary>
    /// Diadoc counterparty data access; every method is independent and works on the tables
    /// Subjects, Subjects_DiadocOrg, DiadocBoxes, DiadocDepartment and DocFlow through a fresh
    /// context.
    /// </summary>
    public class SubjectDiadocFactory : DbFactory
    {
        /// <summary>
        /// Устанавливает контрагента диадока
        /// </summary>
        /// <param name="row">Контрагент диадока</param>
        /// <returns>Идентификатор созданного контрагента</returns>
        public int SetDiadocSubject(SubjectDiadocRow row)
        {
            // Stays 0 unless SaveChanges completes, so a caller reads 0 as "nothing created"
            // whether a validation error or any other exception was caught.
            var subjectId = 0;
            try
            {
                
                using (var context = DbContextBuilder.Build())
                {
                    // The subject, its organization link, boxes and departments are only queued
                    // here and all go to the database in the single SaveChanges below, so no id is
                    // returned for a partly written graph.
                    var subject = new Subjects()
                    {
                        Inn = row.Inn,
                        Kpp = row.Kpp,
                        Short_Name = row.ShortName,
                        Full_Name = row.FullName,
                        Ogrn = row.Ogrn,
                        Master = row.Master
                    };
                    context.Subjects.Add(subject);

                    var diadocOrgBox = new Subjects_DiadocOrg()
                    {
                        OrgId = row.OrgId,
                        FnsParticipantId = row.FnsParticipantId,
                        SubjectId = subject.Id,
                        IsRoaming = row.IsRoaming
                    };

                    context.Subjects_DiadocOrg.Add(diadocOrgBox);

                    // One box row is queued per entry of row.Boxes; an empty list queues none.
                    foreach (var item in row.Boxes)
                    {
                        context.DiadocBoxes.Add(new DiadocBoxes
                        {
                            BoxId = item.BoxId,
                            BoxIdGuid = item.BoxIdGuid,
                            Title = item.Title,
                            SubjectDiadocOrgId = diadocOrgBox.Id
                        });
                    }

                    // One department row is queued per entry, copying ParentDepartmentId and
                    // CreationTimestamp exactly as received.
                    foreach (var item in row.Departments)
                    {
                        context.DiadocDepartment.Add(new DiadocDepartment
                        {
                            SubjectDiadocOrgId = diadocOrgBox.Id,
                            Name = item.Name,
                            Kpp = item.Kpp,
                            DepartmentId = item.DepartmentId,
                            ParentDepartmentId = item.ParentDepartmentId,
                            Abbreviation = item.Abbreviation,
                            CreationTimestamp = item.CreationTimestamp
                        });
                    }
                    context.SaveChanges();
                    // Read only after SaveChanges, once the inserted subject row has been stored.
                    subjectId = subject.Id;
                }
            }
            catch (DbEntityValidationException e)
            {
                // Validation failures are formatted by EntityValidationErrorsHandler before
                // logging, and subjectId stays 0.
                Logger.Error(EntityValidationErrorsHandler(e));
            }
            catch (Exception e)
            {
                // Other exceptions log only the message two levels down the inner-exception chain
                // and are not rethrown, so the method still returns 0.
                Logger.Error("SetDiadocSubject- " + e.InnerException?.InnerException?.Message);
            }
            return subjectId;
        }

        /// <summary>
        /// Обновляет данные о контрагенте
        /// </summary>
        /// <param name="row">Строка записи о контраегенте, которую необходимо обновить</param>
        /// <returns>Успешность выполнения обновления</returns>
        public bool UpdateDiadocSubject(SubjectDiadocRow row)
        {
            var succesfull = false;

            // There is no try block in this method, so query or SaveChanges exceptions propagate
            // to the caller.
            using (var context = DbContextBuilder.Build())
            {
                // When row.Kpp is null or empty, any KPP matches: two subjects sharing the INN but
                // with different KPPs both qualify, and the first one returned is used.
                var subject = context.Subjects.FirstOrDefault(f => f.Inn == row.Inn && (string.IsNullOrEmpty(row.Kpp)  || f.Kpp == row.Kpp));
                // An unknown subject means nothing is queued and false is returned.
                if (subject == null) return succesfull;

                // The organization link is looked up by OrgId alone, not by the subject found
                // above.
                var diadocOrg = context.Subjects_DiadocOrg.FirstOrDefault(w => w.OrgId == row.OrgId);
                // Without an existing link, this branch builds the link, boxes and departments the
                // same way SetDiadocSubject does, but attaches them to the subject that already
                // exists.
                if (diadocOrg == null)
                {
                    var diadocOrgBox = new Subjects_DiadocOrg()
                    {
                        OrgId = row.OrgId,
                        FnsParticipantId = row.FnsParticipantId,
                        SubjectId = subject.Id,
                        IsRoaming = row.IsRoaming
                    };

                    context.Subjects_DiadocOrg.Add(diadocOrgBox);

                    foreach (var item in row.Boxes)
                    {
                        context.DiadocBoxes.Add(new DiadocBoxes
                        {
                            BoxId = item.BoxId,
                            BoxIdGuid = item.BoxIdGuid,
                            Title = item.Title,
                            SubjectDiadocOrgId = diadocOrgBox.Id
                        });
                    }

                    foreach (var item in row.Departments)
                    {
                        context.DiadocDepartment.Add(new DiadocDepartment
                        {
                            SubjectDiadocOrgId = diadocOrgBox.Id,
                            Name = item.Name,
                            Kpp = item.Kpp,
                            DepartmentId = item.DepartmentId,
                            ParentDepartmentId = item.ParentDepartmentId,
                            Abbreviation = item.Abbreviation,
                            CreationTimestamp = item.CreationTimestamp
                        });
                    }
                }
                else
                {
                    // Subject KPP and names are overwritten only for a non-roaming update; a
                    // roaming update leaves the stored subject fields unchanged.
                    if (!row.IsRoaming)
                    {
                        subject.Kpp = row.Kpp;
                        subject.Full_Name = row.FullName;
                        subject.Short_Name = row.ShortName;
                    }

                    // The link's roaming flag is updated in both cases. Boxes are not touched in
                    // this branch, so entries in row.Boxes are ignored for an existing link.
                    diadocOrg.IsRoaming = row.IsRoaming;

                    foreach (var item in row.Departments)
                    {
                        // Departments are matched by DepartmentId alone across the whole table; a
                        // match gets Name, Kpp and Abbreviation updated, while ParentDepartmentId
                        // and CreationTimestamp keep their stored values.
                        var diadocDepartment = context.DiadocDepartment.FirstOrDefault(a => a.DepartmentId == item.DepartmentId);
                        if (diadocDepartment != null)
                        {
                            diadocDepartment.Name = item.Name;
                            diadocDepartment.Kpp = item.Kpp;
                            diadocDepartment.Abbreviation = item.Abbreviation;
                            
                        }
                        else
                        {
                            // A department with no match is added under the existing link.
                            context.DiadocDepartment.Add(new DiadocDepartment
                            {
                                SubjectDiadocOrgId = diadocOrg.Id,
                                Name = item.Name,
                                Kpp = item.Kpp,
                                DepartmentId = item.DepartmentId,
                                ParentDepartmentId = item.ParentDepartmentId,
                                Abbreviation = item.Abbreviation,
                                CreationTimestamp = item.CreationTimestamp
                            });
                        }
                    }
                }
                // SaveChanges returns the number of affected rows, so if every incoming value
                // already equals what is stored, nothing is written and the result is false even
                // though the data is current.
                succesfull = context.SaveChanges() > 0;
            }
            return succesfull;

        }


        /// <summary>
        /// Удаляет контрагента диадока
        /// </summary>
        /// <param name="id">Идентификатор контрагента, которого необходимо убдалить</param>
        /// <returns>Успешность выполнения</returns>
        public DeletingResult RemoveDiadocSubject(int id)
        {
            using (var context = DbContextBuilder.Build())
            {
                // A subject referenced by any DocFlow row, either as organization or as
                // counteragent, is refused with IdInUse before any deletion is queued.
                var docFlowCount = context.DocFlow.Count(c => c.OrganiztionId == id || c.CounteragentId == id);
                if (docFlowCount > 0) return DeletingResult.IdInUse;

                var subject = context.Subjects.OfType<Subjects>().FirstOrDefault(f => f.Id == id);
                if (subject != null)
                {
                    // Left as an unexecuted query so the two RemoveRange calls below can use it as
                    // a subquery of link ids.
                    var subjects_DiadocOrg = context.Subjects_DiadocOrg.Where(w => w.SubjectId == id);

                    // Boxes, departments, links and the subject are all queued in the same
                    // context, so one SaveChanges deletes the whole graph for this subject.
                    context.DiadocBoxes.RemoveRange(context.DiadocBoxes.Where(w => subjects_DiadocOrg.Select(s => s.Id).Contains(w.SubjectDiadocOrgId)));
                    context.DiadocDepartment.RemoveRange(context.DiadocDepartment.Where(w => subjects_DiadocOrg.Select(s => s.Id).Contains(w.SubjectDiadocOrgId)));
                    context.Subjects_DiadocOrg.RemoveRange(subjects_DiadocOrg);
                    context.Subjects.Remove(subject);
                }

                try
                {
                    // An unknown id queues no deletions, so SaveChanges returns 0 and the result
                    // is Failure rather than Success.
                    return context.SaveChanges() > 0 ? DeletingResult.Success : DeletingResult.Failure;
                }
                catch (Exception)
                {

                    // Any exception during SaveChanges is swallowed and reported as Failure.
                    return DeletingResult.Failure;
                }
            }
        }

        /// <summary>
        /// Определяет присутствует ли юрлицо в БД и вернет вариант SubjectPresence
        /// </summary>
        /// <param name="inn">ИНН</param>
        /// <param name="kpp">КПП</param>
        /// <param name="diadocOrgId">Идентификатор организации в диадоке</param>
        /// <returns>
        /// None - юрлицо отсутствует
        /// NonDiadoc - юрлицо есть в базе, но нет данных от диадок
        /// NeedAppendDiadoc - юрлицо есть и данные от диадок есть, но идентификатор контрагента отличается 
        /// </returns>
        public SubjectPresence ExistsDiadocOrganization(string diadocOrgId, string inn, string kpp = null)
        {
            using (var db = DbContextBuilder.Build())
            {
                // The checks run in order and the first one that fails decides the result. With
                // kpp null or empty, any subject with the INN matches.
                var subj = db.Subjects.FirstOrDefault(a => a.Inn == inn && (string.IsNullOrEmpty(kpp) || a.Kpp == kpp));
                if(subj == null)
                    return SubjectPresence.None;
                // A subject with no organization link at all yields NonDiadoc.
                if(!db.Subjects_DiadocOrg.Any(a=>a.SubjectId == subj.Id))
                    return SubjectPresence.NonDiadoc;
                // This test looks for diadocOrgId on any link in the table, not just the subject's
                // own links. For example, a linked subject checked against an OrgId that no link
                // has yields NeedAppendDiadoc, while an OrgId held by any link yields Presence.
                if (!db.Subjects_DiadocOrg.Any(a => a.OrgId == diadocOrgId))
                    return SubjectPresence.NeedAppendDiadoc;
                return SubjectPresence.Presence;
            }
        }

        /// <summary>
        /// Возвращает идентификатор юрлица в БД для документооборота по идентификатору ящика диадока
        /// </summary>
        /// <param name="boxId">Диадок Ид ящика</param>
        /// <returns>Идентификатор юрлица в БД</returns>
        public int GetDiadocSubjectId(string boxId)
        {
            
            using (var db = DbContextBuilder.Build())
            {
                try
                {
                    // Pairs each organization link with each of its boxes through
                    // SubjectDiadocOrgId; the query runs only at FirstOrDefault.
                    var subjdr = db.Subjects_DiadocOrg
                    .Join(
                        db.DiadocBoxes,
                        sub => sub.Id,
                        box => box.SubjectDiadocOrgId,
                        (sub, box) => new { sub, box }
                    );
                    var selectedSubject = subjdr
                    .Where(h => h.box.BoxId == boxId)
                    .Select(h => h.sub)
                    .FirstOrDefault();
                    // Returns the first matching link's SubjectId, or 0 when no box has this
                    // BoxId.
                    return selectedSubject?.SubjectId ?? 0;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"Ошибка в методе GetDiadocSubjectId, boxId = {boxId}");

                    // Errors are logged with the box id and also yield 0, so a caller cannot tell
                    // a missing box from a failure.
                    return 0;
                }
            }
        }

        /// <summary>
        /// ВОзвращает данные контрагента Диадока по его Ид в таблице Subject
        /// </summary>
        /// <param name="id">Идентификатор контрагента</param>
        /// <returns>Данные юрлица диадока</returns>
        public SubjectDiadocRow GetDiadocSubject(int id)
        {
            SubjectDiadocRow result = null;
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    var subj = context.Subjects.FirstOrDefault(f => f.Id == id);
                    // Only a non-roaming link is used; a subject whose links are all roaming gets
                    // null OrgId and FnsParticipantId.
                    var subject_diadoc_org = subj.Subjects_DiadocOrg.FirstOrDefault(f => !f.IsRoaming && f.SubjectId == id);
                    result = new SubjectDiadocRow
                    {
                        Id = subj.Id,
                        FullName = subj.Full_Name,
                        ShortName = subj.Short_Name,
                        Inn = subj.Inn,
                        Kpp = subj.Kpp,
                        Ogrn = subj.Ogrn,
                        Master = subj.Master,
                        OrgId = subject_diadoc_org?.OrgId,
                        FnsParticipantId = subject_diadoc_org?.FnsParticipantId,
                    };
                    // Only the first box of that link is copied into Boxes.
                    var box = context.DiadocBoxes.FirstOrDefault(f => f.SubjectDiadocOrgId == subject_diadoc_org.Id);
                    result.Boxes.Add(new QuasaNex.Domain.Items.Subject.DiadocBoxes
                    {
                        Id = box.id,
                        BoxId = box.BoxId,
                        BoxIdGuid = box.BoxIdGuid,
                        Title = box.Title
                    });
                }
            }
            catch (Exception exc)
            {
                // Exceptions are logged and swallowed. One raised after result is assigned returns
                // the row built so far without a box; one raised earlier returns null.
                Logger.Error(exc);
            }
            return result;
        }


        /// <summary>
        /// Возвращает данные юрлица
        /// </summary>
        /// <param name="boxId">Идентификатор ящика диадок</param>
        /// <returns>Данные юрлица</returns>
        public SubjectDiadocRow GetDiadocSubject(string boxId)
        {
            SubjectDiadocRow result = null;
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    // The link is chosen because one of its boxes has this BoxId; Include loads
                    // its boxes together with it.
                    var diadocOrg = context.Subjects_DiadocOrg.Include(i => i.DiadocBoxes).FirstOrDefault(w => w.DiadocBoxes.Any(a=>a.BoxId == boxId));
                    var subj = context.Subjects.FirstOrDefault(f => f.Id == diadocOrg.SubjectId);
                    result = new SubjectDiadocRow
                    {
                        Id = subj.Id,
                        FullName = subj.Full_Name,
                        ShortName = subj.Short_Name,
                        Inn = subj.Inn,
                        Kpp = subj.Kpp,
                        Ogrn = subj.Ogrn,
                        Master = subj.Master,
                        IsRoaming = diadocOrg?.IsRoaming ?? false,
                        OrgId = diadocOrg?.OrgId,
                        FnsParticipantId = diadocOrg?.FnsParticipantId,
                    };
                    // The first box of the link is copied, and it need not be the box whose BoxId
                    // was searched.
                    var box = context.DiadocBoxes.FirstOrDefault(f => f.SubjectDiadocOrgId == diadocOrg.Id);
                    result.Boxes.Add(new QuasaNex.Domain.Items.Subject.DiadocBoxes
                    {
                        Id = box.id,
                        BoxId = box.BoxId,
                        BoxIdGuid = box.BoxIdGuid,
                        Title = box.Title
                    });
                }
            }
            catch (Exception exc)
            {
                // As in the id overload, an exception is logged, and the result is either null or
                // the row built before the failure.
                Logger.Error(exc);
            }
            return result;
        }

        /// <summary>
        /// Возвращает коллекцию данных о контрагентах диадок
        /// </summary>
        /// <returns>Коллекцию данных о контрагентах диадок</returns>
        public List<DiadocBoxes> GetDiadocBoxes()
        {
            // Reads the whole DiadocBoxes table with no filter and no try block. Each row is
            // copied into a new object that is never added to a context.
            var diadocBoxes = new List<DiadocBoxes>();
            using (var context = DbContextBuilder.Build())
            {
                foreach (var item in context.DiadocBoxes)
                {
                    diadocBoxes.Add(new DiadocBoxes()
                    {
                        id = item.id,
                        BoxId = item.BoxId,
                        BoxIdGuid = item.BoxIdGuid,
                        SubjectDiadocOrgId = item.SubjectDiadocOrgId,
                        Title = item.Title,
                    });
                }
            }
            return diadocBoxes;
        }
    }
}
