/*
 * Holds one department as received from the API and turns a list of them into SbisDepartament
 * rows, copying InnerId, Name and Code field by field.
 */
using System;
using System.Collections.Generic;
using QuasaNex.Domain.Items.Department;

namespace QuasaNex.Domain.Items.Sbis.Api
{
    public class SbisApiDepartment
    {
        public string InnerId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// A null list throws ArgumentNullException, and an empty list gives an empty result.
        /// Otherwise each element becomes one row in input order, duplicates included.
        /// </summary>
        public static IEnumerable<SbisDepartament> ToDepartmentSbisRowList(List<SbisApiDepartment> deps)
        {
            if (deps == null)
                throw new ArgumentNullException("Список подразделений СБИС имеет значение null.");

            var rows = new List<SbisDepartament>();

            foreach (SbisApiDepartment dep in deps)
            {
                SbisDepartament deprow = new SbisDepartament
                {
                    InnerId = dep.InnerId,
                    Name = dep.Name,
                    Code = dep.Code
                };

                rows.Add(deprow);
            }
            return rows;
        }
    }
}
