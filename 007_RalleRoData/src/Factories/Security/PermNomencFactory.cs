/*
 * Maintains the nomenclature links of permission multi-blocks. The instance methods work like the
 * doc-type handling: Fetch maps the rows of one multi-block, and Save removes rows missing from
 * the incoming list and adds rows with Id 0, staging every change on the injected context. The two
 * static methods each open their own context instead. One lists every link to a given nomenclature
 * across all multi-blocks, and the other adds one link and commits it at once.
 */
using QuasaNex.Domain.Items.Security.Perm;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace RalleRo.Data.Factories.Security
{
    public class PermNomencFactory
    {
        private SafeKeepEntities _db;

        public PermNomencFactory(SafeKeepEntities db) { _db = db; }

        public List<PermNomencEdit> Fetch(int multiBlockId)
        {
            var list = new List<PermNomencEdit>();
            foreach (var dto in _db.PermNomenclature.Where(d => d.PermMultiBlockId == multiBlockId).ToList())
            {
                var item = new PermNomencEdit()
                {
                    Id = dto.Id,
                    NomencId = dto.NomenclatureId,
                    PermMultiBlockId = dto.PermMultiBlockId
                };
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// The query is materialized with ToList inside the using block, so mapping after the
        /// context is disposed touches no database; an unknown id yields an empty list.
        /// </summary>
        public static List<PermNomencEdit> GetByNomencId(int nomencId)
        {
            var list = new List<PermNomencEdit>();
            List<PermNomenclature> dtolist = null;
            using (var db = DbContextBuilder.Build())
            {
                dtolist = db.PermNomenclature.Where(d => d.NomenclatureId == nomencId).ToList();
            }
            foreach (var dto in dtolist)
            {
                var item = new PermNomencEdit()
                {
                    Id = dto.Id,
                    NomencId = dto.NomenclatureId,
                    PermMultiBlockId = dto.PermMultiBlockId
                };
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Writes immediately instead of staging, and returns false when SaveChanges reports no
        /// affected rows; an exception thrown by the save is not caught here.
        /// </summary>
        public static bool InjectNomencInMultiblock(int nomencId, int multyblockId)
        {
            bool result = true;
            using (var db = DbContextBuilder.Build())
            {
                var objPermNom = new PermNomenclature()
                {
                    NomenclatureId = nomencId,
                    PermMultiBlockId = multyblockId
                };
                db.PermNomenclature.Add(objPermNom);
                if(db.SaveChanges() == 0)
                {
                    result = false;
                }
            }
            return result;
        }


        internal void Save(List<PermNomencEdit> listNomenc, PermMultiBlock dtoMultiBlock)
        {
            foreach (var dto in GetDeletedList(dtoMultiBlock, listNomenc))
            {
                _db.PermNomenclature.Remove(dto);
            }

            foreach (var objInfo in listNomenc)
            {
                Update(objInfo, dtoMultiBlock);
            }
        }

        /// <summary>
        /// An empty incoming list marks every stored row of the multi-block for removal.
        /// </summary>
        private List<PermNomenclature> GetDeletedList(PermMultiBlock dtoMultiBlock, List<PermNomencEdit> listNomenc)
        {
            var result = new List<PermNomenclature>();

            var idList = listNomenc.Select(r => r.Id).ToList();
            result.AddRange(_db.PermNomenclature.Where(r => r.PermMultiBlockId == dtoMultiBlock.Id && !idList.Contains(r.Id)));

            return result;
        }

        /// <summary>
        /// Items with a non-zero Id are left as stored; only new ones are added.
        /// </summary>
        private void Update(PermNomencEdit objNomenc, PermMultiBlock dtoMultiBlock)
        {
            if (objNomenc.Id == 0)
            {
                InsertObject(objNomenc, dtoMultiBlock);
            }

        }

        /// <summary>
        /// Linked by navigation property, so the row can follow a multi-block that is not yet
        /// saved.
        /// </summary>
        private void InsertObject(PermNomencEdit obj, PermMultiBlock permMultiBlock)
        {
            var dto = new PermNomenclature
            {
                NomenclatureId = obj.NomencId,
                PermMultiBlock = permMultiBlock
            };
            _db.PermNomenclature.Add(dto);
        }
        /// <summary>
        /// Removes every nomenclature link of the multi-block, staged on the context.
        /// </summary>
        internal void Delete(int multiBlockId)
        {
            foreach (var dto in _db.PermNomenclature.Where(r => r.PermMultiBlockId == multiBlockId).ToList())
            {
                _db.PermNomenclature.Remove(dto);
            }
        }
    }
}
