/*
 * Reads and rewrites the links between general departments and the departments of an external
 * flow, each link tagged with a storage type. Reading maps every stored row to a DepartLynx.
 * Writing replaces all the links of one subject's departments with a new set in a single save.
 */
using QuasaNex.Domain.Items.DocumentType;
using System.Collections.Generic;
using System.Data.Entity;
using QuasaNex.Domain.Items.DocFlow;
using System.Linq;

namespace RalleRo.Data.Factories.Department
{
    public class DepartmentLynxFactory : General.DbFactory
    {
        private class Anonim
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        public List<DepartLynx> GetDepartmentLynxes()
        {
            List<DepartLynx> res = new List<DepartLynx>();
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Loads the whole table with no filter and maps it in memory. The byte column
                // TypeStorage is cast back to the FlowType enum.
                db.DepartmentLynx.ToList().ForEach(fe => res.Add(new DepartLynx()
                {
                    Id = fe.Id,
                    GeneralId = fe.GeneralId,
                    AnotherId = fe.AnotherId,
                    TypeStorage = (FlowType)fe.TypeStorage
                }));
            }

            return res;
        }

        public bool UpdateAllLynx(int masterId, List<DepartLynx> list)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Collects every general department whose SubjectId equals masterId, together with
                // its links, so that all their existing link rows can be queued for deletion.
                var mod = db.DepartmentGeneral
                    .Include(i => i.DepartmentLynx)
                    .Where(w => w.SubjectId == masterId);

                if (mod != null)
                {
                    db.DepartmentLynx.RemoveRange(mod.SelectMany(s => s.DepartmentLynx));
                }

                // The new rows take GeneralId from the list exactly as given. They are queued in
                // the same context as the deletions, so one SaveChanges writes both.
                foreach (var departLynx in list)
                {
                    db.DepartmentLynx.Add(new DepartmentLynx()
                    {
                        GeneralId = departLynx.GeneralId,
                        AnotherId = departLynx.AnotherId,
                        TypeStorage = (byte)departLynx.TypeStorage
                    });
                }

                // True when at least one row was deleted or inserted. For example, an empty list
                // for a subject with no links gives false.
                return db.SaveChanges() > 0; 
            }
        }
    }
}
