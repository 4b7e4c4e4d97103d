/*
 * Loads SBIS department rows whose SubjectId is among the given ids and copies each into a new
 * SbisDepart. Passing no ids gives an empty list. Errors are logged, and the list is then returned
 * empty or partly filled.
 */
using QuasaNex.Domain.Items.DocumentType;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.Department
{
	public class SbisDbDepartmentFactory : General.DbFactory
	{
		public List<SbisDepart> GetDepartments(params int[] deps)
		{
			List<SbisDepart> rezult = new List<SbisDepart>();
			try
			{
				using (var context = DbContextBuilder.Build())
				{
                    // Entity Framework translates deps.Contains into an SQL IN list, and ToList
                    // runs the query in full before any copying starts.
                    context.SbisDepartment.Where(w=>deps.Contains(w.SubjectId)).ToList().ForEach(fe =>
                    {
                        rezult.Add(new SbisDepart
                        {
                            Id = fe.Id,
                            SubjectId = fe.SubjectId,
                            Code = fe.Code,
                            InnerId = fe.InnerId,
                            Name = fe.Name,
                            ParentId = fe.ParentId
                        }
                        );
                    });
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
			return rezult;
		}
	}
}
