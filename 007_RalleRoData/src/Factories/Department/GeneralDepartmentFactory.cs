/*
 * Manages general departments and the lookups that connect them to external flow departments.
 * Creating a department appends it at the end of the display order. Updating overwrites every
 * editable field. Deleting is refused while other data still refers to the department. Listing
 * returns departments sorted by ViewOrder, with parent names resolved from the same result. Two
 * static GetLynxType overloads read the link table in both directions: from general department ids
 * to external ids, and from external department identifiers back to general ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using RalleRo.Data.Factories.General;

namespace RalleRo.Data.Factories.Department
{
    public class GeneralDepartmentFactory : DbFactory
    {
        /// <summary>
        /// Добавление нового подразделенияв базу.
        /// </summary>
        public int SetDepartment(GeneralDepart depart)
        {
            int re = 0;
            try
            {
                using (SafeKeepEntities db = DbContextBuilder.Build())
                {
                    // Places the new department after all existing ones in steps of ten. If the
                    // largest ViewOrder is 30, the new one gets 40. On an empty table Max yields
                    // null, so the new one gets 10.
                    int viewOrder = db.DepartmentGeneral.Max(m => m.ViewOrder) ?? 0;
                    DepartmentGeneral department = new DepartmentGeneral()
                    {
                        SubjectId = depart.SubjectId,
                        Alias = depart.Alias,
                        Description = depart.Description,
                        Name = depart.Name,
                        ParentId = depart.ParentId,
                        ViewOrder = viewOrder + 10,
                        FlowAttitude = depart.FlowAttitude
                    };

                    db.DepartmentGeneral.Add(department);
                    db.SaveChanges();
                    // After SaveChanges the entity holds its database-assigned Id, which is
                    // returned to the caller.
                    return department.Id;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbErr)
            {
                // Validation failures are formatted by EntityValidationErrorsHandler before
                // logging. Like any other exception, they make the method return 0.
                NLog.LogManager.GetCurrentClassLogger().Error(EntityValidationErrorsHandler(dbErr));
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex);
            }

            return re;
        }

        /// <summary>
        /// Обновление подразделения.
        /// </summary>
        public bool UpdateDepartment(GeneralDepart depart)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Looks the row up by Id and copies every field over it, including ViewOrder. The
                // caller must therefore send the complete department, not only the fields it
                // changed.
                DepartmentGeneral department = db.DepartmentGeneral.FirstOrDefault(f => f.Id == depart.Id);
                department.SubjectId = depart.SubjectId;
                department.Alias = depart.Alias;
                department.Description = depart.Description;
                department.Name = depart.Name;
                department.ParentId = depart.ParentId;
                department.ViewOrder = depart.ViewOrder;
                department.FlowAttitude = depart.FlowAttitude;

                // True only when a row was written. Values identical to the stored ones leave the
                // entity unmodified and give false.
                return db.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Удаление подразделения.
        /// </summary>
        public bool RemoveDepartment(int id, out string errorText)
        {
            errorText = string.Empty;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                try
                {
                    // The checks run in order and stop at the first failure. That failure sets a
                    // user-facing message in errorText and returns false.
                    DepartmentGeneral department = db.DepartmentGeneral.FirstOrDefault(f => f.Id == id);
                    if (department == null)
                    {
                        errorText = string.Format("Не найдена запись с id {0}.", id);
                        return false;
                    }

                    // The department is refused while it is a parent of another department, is
                    // used by a ScanFlow document flow, has links in DepartmentLynx, or is
                    // referenced by the Nomenclature table.
                    if (db.DepartmentGeneral.Any(a => a.ParentId == id))
                    {
                        errorText = "На указанное подразделение есть ссылки со стороны других подразделений.";
                        return false;
                    }

                    if (db.DocFlow.OfType<ScanFlow>().Count(c => c.DepartamentId == id) > 0)
                    {
                        errorText = "Данное подразделение используется в системе хранения документов.";
                        return false;
                    }

                    if (db.DepartmentLynx.Count(c=>c.GeneralId == id) > 0)
                    {
                        errorText = "К данному подразделению привязаны подразделения из используемых систем ЭДО.";
                        return false;
                    }

                    if (db.Nomenclature.Count(c=>c.DepartmentId == id) > 0)
                    {
                        errorText = "Данноое подразделению задействовано в системе номенклатуры дел.";
                        return false;
                    }

                    db.DepartmentGeneral.Remove(department);

                    return db.SaveChanges() > 0;
                }
                catch (Exception ex)
                {
                    NLog.LogManager.GetCurrentClassLogger().Error(ex);
                    // Any exception is logged, and the caller gets a generic message pointing to
                    // the program log.
                    errorText = "Ошибка при удалении подразделения. Более подробная информация в протоколе работы программы.";
                    return false;
                }
            }
        }

        /// <summary>
        /// Выгрузка списка подразделений из базы.
        /// </summary>
        public List<GeneralDepart> FetchGeneralDepartmentsList(params int[] subjIds)
        {
            List<GeneralDepart> rezult = new List<GeneralDepart>();
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // With no ids passed, every department is returned. Otherwise only departments
                // whose SubjectId is in the array are returned.
                bool zeroArrLength = subjIds.Length == 0;
                var listing = 
                    db.DepartmentGeneral.Where(w => zeroArrLength || subjIds.Contains(w.SubjectId))
                                        .OrderBy(o => o.ViewOrder)
                                        .ToList();
                foreach (var item in listing)
                {
                    // ViewOrder.Value requires every loaded row to have a ViewOrder. ParentName is
                    // looked up only among the rows already loaded, so a parent belonging to a
                    // subject outside the filter leaves ParentName null.
                    rezult.Add(new GeneralDepart
                    {
                        SubjectId = item.SubjectId,
                        Alias = item.Alias,
                        Description = item.Description,
                        Id = item.Id,
                        Name = item.Name,
                        ParentId = item.ParentId,
                        ViewOrder = item.ViewOrder.Value,
                        ParentName = listing.FirstOrDefault(f=>f.Id == item.ParentId)?.Name,
                        FlowAttitude = item.FlowAttitude
                    });
                }
            }

            return rezult;
        }

        public static int[] GetLynxType(int[] depIds, QuasaNex.Domain.Items.DocFlow.FlowType flowType)
        {
            int[] res = null;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Returns the distinct AnotherId values linked, for the given flow type, to any of
                // the given general departments. For example, with depIds {1, 2} and links (1→5),
                // (2→5) and (1→7) of that type, the result is {5, 7}. An empty depIds gives an
                // empty array.
                res = db.DepartmentLynx.Where(w => depIds.Contains(w.GeneralId) && w.TypeStorage == (byte)flowType)
                                        .Select(s => s.AnotherId)
                                        .Distinct()
                                        .ToArray();
            }

            return res;
        }

        public static List<ReverseDepLynx> GetLynxType()
        {
            List<ReverseDepLynx> diadocLinks, sbisLinks;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Diadoc links resolve AnotherId to a DiadocDepartment row. That row's
                // DepartmentId becomes the identifier paired with the general department id.
                diadocLinks = db.DepartmentLynx.Join(db.DiadocDepartment,
                                                      lynx => lynx.AnotherId,
                                                      dep => dep.Id,
                                                      (lynx, dep) => new { lynx, dep })
                                                .Where(w => w.lynx.TypeStorage == (int)FlowType.DiadocFlow)
                                                .Select(s => new ReverseDepLynx
                                                {
                                                    DepartmentId = s.dep.DepartmentId,
                                                    GeneralId = s.lynx.GeneralId,
                                                    Flow = FlowType.DiadocFlow
                                                })
                                                .ToList();

                // SBIS links resolve AnotherId to an SbisDepartment row instead, and use its
                // InnerId as the identifier.
                sbisLinks = db.DepartmentLynx.Join(db.SbisDepartment,
                                                    lynx => lynx.AnotherId,
                                                    dep => dep.Id,
                                                    (lynx, dep) => new { lynx, dep })
                                              .Where(w => w.lynx.TypeStorage == (int)FlowType.SbisFlow)
                                              .Select(s => new ReverseDepLynx
                                              {
                                                  DepartmentId = s.dep.InnerId,
                                                  GeneralId = s.lynx.GeneralId,
                                                  Flow = FlowType.SbisFlow,
                                              })
                                              .ToList();
            }
            // ReverseDepLynx overrides no equality members, so Union compares by reference. Every
            // row from both lists is kept.
            return diadocLinks.Union(sbisLinks).ToList();
        }
    }

    /// <summary>
    /// One reverse link: the general department id and the external department identifier it is
    /// linked to in the given flow.
    /// </summary>
    public class ReverseDepLynx
    {
        public int GeneralId { get; set; }

        public string DepartmentId { get; set; }

        public FlowType Flow { get; set; }
    }
}
