/*
 * Saves one СБИС department to the local database, inserting it or updating it depending on
 * whether its SubjectId and InnerId pair is already stored. Save asks ExistsSbisDepartment whether
 * the pair exists, then calls either CreateDepartment or UpdateDepartment. Each helper builds and
 * disposes its own context from DbContextBuilder, so the check and the write share no tracked
 * state. Any exception from these steps is logged and returned as false.
 */
using NLog;
using System;
using System.Linq;
using QuasaNex.Domain.Items.Department;

namespace RalleRo.Data.Factories.Sbis
{
    /// <summary>
    /// Класс обеспечивает перенос подразделений СБИС в локальную БД.
    /// </summary>
    public class SbisDepartmentFactory
    {
        /// <summary>
        /// Shared by all calls; Save writes every caught exception here before returning false.
        /// </summary>
        internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Сохранить подразделение СБИС
        /// </summary>
        /// <param name="dep">Модель подразделения СБИС</param>
        /// <returns>Пода-тель сохранен успешно</returns>
        public static bool Save(SbisDepartament dep)
        {
            bool result = true;

            try
            {
                // Presence is decided by the SubjectId and InnerId pair, not by Id; the update
                // step looks the row up by the same pair.
                var res = ExistsSbisDepartment(dep);

                // CreateDepartment returns the new row's Id, so an insert counts as success only
                // when that Id is greater than zero.
                if (res == SbisDepartmentPresence.None)
                   result = (CreateDepartment(dep) > 0);
               
                if (res == SbisDepartmentPresence.Presence)
                    result = UpdateDepartment(dep);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при сохранении подразделения СБИС (SbisDepartmentFactory.Save).");
                result = false;
            }

            return result;
        }

        private static SbisDepartmentPresence ExistsSbisDepartment(SbisDepartament dep)
        {
            SbisDepartmentPresence presence = SbisDepartmentPresence.None;
            using (var _db = DbContextBuilder.Build())
            {         
                if( _db.SbisDepartment.Any(p => p.SubjectId == dep.SubjectId && p.InnerId == dep.InnerId))
                {
                    presence = SbisDepartmentPresence.Presence;
                }
            }
            return presence;
        }

        private static bool UpdateDepartment(SbisDepartament dep)
        {
            bool result = false;
            using (var _db = DbContextBuilder.Build())
            {
                // The row is looked up again in this method's own context, because the check in
                // ExistsSbisDepartment tracks nothing here; if the row was removed in between, the
                // method returns false.
                var depReal = _db.SbisDepartment.FirstOrDefault(p => p.SubjectId == dep.SubjectId && p.InnerId == dep.InnerId);
                if (depReal != null)
                {
                    // Only Name and Code are overwritten; the key pair stays as stored.
                    depReal.Name = dep.Name;
                    depReal.Code = dep.Code;
                    result = (_db.SaveChanges() > 0);
                }
            }               
            return result;
        }

        private static int CreateDepartment(SbisDepartament dep)
        {
            int result = 0;
            using (var _db = DbContextBuilder.Build())
            {
                var depReal = new SbisDepartment() {
                    Name = dep.Name,
                    Code = dep.Code,
                    SubjectId = dep.SubjectId,
                    InnerId = dep.InnerId
                };
                
                _db.SbisDepartment.Add(depReal);
                _db.SaveChanges();
                // Id is read after SaveChanges, once the added entity carries the value stored for
                // it.
                result = depReal.Id;
            }
            return result;
        }
    
    }
}
