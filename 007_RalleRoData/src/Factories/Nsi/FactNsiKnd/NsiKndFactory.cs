using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Nsi.NsiKnd;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.Nsi.FactNsiKnd
{
    /// <summary>
    /// Фабрика для работы с таблицей НСИ: НСИ_Виды_документов.
    /// </summary>
    public class NsiKndFactory
    {
        /// <summary>
        /// Сохранение новой записи в таблице НСИ: НСИ_Виды_документов
        /// </summary>
        /// <param name="row">Содержание записи</param>
        /// <returns>Идентификатор новой записи</returns>
        public int SetFns(NsiKndRow row)
        {
            int result = 0;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // KND values stay unique through this check rather than through a key. A duplicate
                // returns 0, the same as a failed save.
                if (db.NsiKnd.Any(a => a.Knd == row.Knd))
                {
                    return 0;
                }
                NsiKnd nk = new NsiKnd
                {
                    Knd = row.Knd,
                    Description = row.Description,
                    FnsRange = row.FnsRange
                };
                NsiKnd n = db.NsiKnd.Add(nk);
                // The new Id is read only after SaveChanges, because the database assigns it.
                if (db.SaveChanges() > 0)
                {
                    result = n.Id;
                }
            }
            return result;
        }

        /// <summary>
        /// Изменение содержания в записи
        /// </summary>
        /// <param name="row">Содержание записи</param>
        public bool UpdateFns(NsiKndRow row)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                NsiKnd nsi = db.NsiKnd.FirstOrDefault(f => f.Id == row.Id);
                if (nsi != null)
                {
                    nsi.Knd = row.Knd;
                    nsi.Description = row.Description;
                    nsi.FnsRange = row.FnsRange;
                }
                // If no record has the given Id, nothing changes and the method returns false.
                return db.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Удаление записи из таблицы НСИ
        /// </summary>
        /// <param name="knd">КНД</param>
        /// <returns>Удачу/не удачу</returns>
        public DeletingResult RemoveKnd(string knd)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // A KND that any FNS document flow still refers to cannot be deleted. This check
                // runs before the lookup.
                if (db.DocFlow.OfType<FnsFlow>().Any(a => a.Knd == knd))
                {
                    return DeletingResult.IdInUse;
                }
                NsiKnd nk = db.NsiKnd.FirstOrDefault(f => f.Knd == knd);
                if (nk != null)
                {
                    db.NsiKnd.Remove(nk);
                }
                // An unknown KND saves nothing and is reported as Failure, not as Success.
                return db.SaveChanges() > 0 ? DeletingResult.Success : DeletingResult.Failure;
            }
        }

        /// <summary>
        /// Отбор записей из таблицы НСИ КНД
        /// </summary>
        /// <returns>Записи</returns>
        public NsiKndRowList FetchKndList()
        {
            NsiKndRowList result = new NsiKndRowList();
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                List<NsiKnd> list = db.NsiKnd.Select(s => s).ToList();
                foreach (NsiKnd n in list)
                {
                    NsiKndRow row = new NsiKndRow
                    {
                        Id = n.Id,
                        Knd = n.Knd,
                        Description = n.Description,
                        FnsRange = (bool)n.FnsRange
                    };
                    result.Add(row);
                }
            }
            return result;
        }
    }
}
