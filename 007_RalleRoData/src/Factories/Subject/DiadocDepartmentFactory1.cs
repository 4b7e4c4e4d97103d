/*
 * Reads every Diadoc department row and copies each one field by field into a new DiadocDepartment
 * instance. The returned list therefore holds plain objects that are not tracked by the context.
 * The rows are enumerated inside the using block because the query is deferred and cannot run
 * after the context is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using RalleRo.Data.Factories.General;

namespace RalleRo.Data.Factories.Subject
{
    public class DiadocDepartmentFactory1
    {
        /// <summary>
        /// Извлечь все подразделения Диадок
        /// </summary>
        public List<DiadocDepartment> FetchDiadocDepartments()
        {
            var result = new List<DiadocDepartment>();
            using (var db = DbContextBuilder.Build())
            {
                var conf = db.DiadocDepartment.Select(s => s);

                foreach (var conf1 in conf)
                {
                    result.Add(new DiadocDepartment
                    {
                        Abbreviation = conf1.Abbreviation,
                        CreationTimestamp = conf1.CreationTimestamp,
                        DepartmentId = conf1.DepartmentId,
                        Id = conf1.Id,
                        Kpp = conf1.Kpp,
                        Name = conf1.Name,
                        ParentDepartmentId = conf1.ParentDepartmentId
                    });
                }
            }

            return result;
        }
    }
}
