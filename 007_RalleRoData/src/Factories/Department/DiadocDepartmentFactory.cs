/*
 * Reads departments from the Diadoc department table, optionally narrowed to the subjects that own
 * their Diadoc organisations. GetDepartments joins each department to its Subjects_DiadocOrg row
 * and filters on that row's SubjectId. It copies the matches into DiadocDepart objects. Any error
 * is logged and an empty list is returned instead of being thrown.
 */
using QuasaNex.Domain.Items.DocumentType;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.Department
{
    public class DiadocDepartmentFactory : General.DbFactory
    {
        public bool FillDepartment(Dictionary<string, string> department)
        {
            return false;
        }

        public Dictionary<string, string> FetchDepartment()
        {
            return new Dictionary<string, string>();
        }

        public List<DiadocDepart> GetDepartments(int[] subjdiadocIds)
        {
            List<DiadocDepart> rezult = new List<DiadocDepart>();
            try
            {
                using (SafeKeepEntities db = DbContextBuilder.Build())
                {
                    // The length is copied to a local so the query can test it as a plain value.
                    // An empty array means "no subject filter". A null array throws here and ends
                    // in the catch below with an empty result.
                    int lenght = subjdiadocIds.Length;
                    // This is an inner join, so a department whose SubjectDiadocOrgId matches no
                    // organisation row is never returned, even without a filter. AsNoTracking
                    // applies because the rows are only read and copied.
                    db.DiadocDepartment.AsNoTracking()
                                        .Join(db.Subjects_DiadocOrg,
                                              deps => deps.SubjectDiadocOrgId,
                                              sdo => sdo.Id,
                                              (deps, sdo) => new { deps, sdo })
                                        .Where(w => lenght == 0 || subjdiadocIds.Contains(w.sdo.SubjectId))
                                        .Select(s => s.deps)
                                        .ToList()
                                        .ForEach(fe =>
                                        {
                                            rezult.Add(new DiadocDepart()
                                            {
                                                Id = fe.Id,
                                                Name = fe.Name,
                                                Abbreviation = fe.Abbreviation,
                                                SubjectDiadocOrgId = fe.SubjectDiadocOrgId,
                                                DepartmentId = fe.DepartmentId,
                                                ParentDepartmentId = fe.ParentDepartmentId,
                                                Kpp = fe.Kpp,
                                                CreationTimestamp = fe.CreationTimestamp
                                            });
                                        });
                }
            }
            catch (Exception ex)
            {
                // The query runs fully in ToList before any copying, so a failing query leaves the
                // result empty.
                NLog.LogManager.GetCurrentClassLogger().Error(ex);
            }

            return rezult;
        }
    }
}
