/*
 * Maintains the doc-type links of one permission multi-block against the context passed in. Fetch
 * maps the stored rows to edit models. Save reconciles a multi-block with an incoming list by
 * removing rows whose Id is absent and adding rows with Id 0, leaving rows with a non-zero Id
 * untouched. All removals and additions are staged on the context and persist only when it is
 * saved.
 */
using QuasaNex.Domain.Items.Security.Perm;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace RalleRo.Data.Factories.Security
{
    public class PermDocTypeFactory
    {
        private SafeKeepEntities _db;

        public PermDocTypeFactory(SafeKeepEntities db) { _db = db; }

        public List<PermDocTypeEdit> Fetch(int multiBlockId)
        {
            var list = new List<PermDocTypeEdit>();
            foreach (var dto in _db.PermDocType.Where(d => d.PermMultiBlockId == multiBlockId).ToList())
            {
                var item = new PermDocTypeEdit()
                {
                    Id = dto.Id,
                    DocTypeId = dto.DocTypeId,
                    PermMultiBlockId = dto.PermMultiBlockId
                };
                list.Add(item);
            }
            return list;
        }


        internal void Save(List<PermDocTypeEdit> listDocType, PermMultiBlock dtoMultiBlock)
        {
            foreach (var dto in GetDeletedList(dtoMultiBlock, listDocType))
            {
                _db.PermDocType.Remove(dto);
            }

            foreach (var objInfo in listDocType)
            {
                Update(objInfo, dtoMultiBlock);
            }
        }

        /// <summary>
        /// Selects the multi-block's stored rows whose Id is not in the incoming list; an empty
        /// list marks every stored row for removal.
        /// </summary>
        private List<PermDocType> GetDeletedList(PermMultiBlock dtoMultiBlock, List<PermDocTypeEdit> listDocType)
        {
            var result = new List<PermDocType>();

            var idList = listDocType.Select(r => r.Id).ToList();
            result.AddRange(_db.PermDocType.Where(r => r.PermMultiBlockId == dtoMultiBlock.Id && !idList.Contains(r.Id)));

            return result;
        }

        /// <summary>
        /// Only inserts; an item with a non-zero Id is already stored and its DocTypeId is not
        /// rewritten.
        /// </summary>
        private void Update(PermDocTypeEdit objDocType, PermMultiBlock dtoMultiBlock)
        {
            if (objDocType.Id == 0)
            {
                InsertObject(objDocType, dtoMultiBlock);
            }

        }

        /// <summary>
        /// The row is linked through the navigation property, so it can attach to a multi-block
        /// that is itself still unsaved.
        /// </summary>
        private void InsertObject(PermDocTypeEdit obj, PermMultiBlock permMultiBlock)
        {
            var dto = new PermDocType
            {
                DocTypeId = obj.DocTypeId,
                PermMultiBlock = permMultiBlock
            };
            _db.PermDocType.Add(dto);
        }

        /// <summary>
        /// Removes every doc-type link of the multi-block, regardless of any list.
        /// </summary>
        internal void Delete(int multiBlockId)
        {
            foreach (var dto in _db.PermDocType.Where(r => r.PermMultiBlockId == multiBlockId).ToList())
            {
                _db.PermDocType.Remove(dto);
            }
        }
    }
}
