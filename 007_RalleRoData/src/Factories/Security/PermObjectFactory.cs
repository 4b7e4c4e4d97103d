/*
 * Loads the plain objects of a permission block as edit objects and saves an edited list of them
 * back through the shared context. Saving removes stored objects whose Ids are missing from the
 * list first. It then inserts each object whose Id is 0 and updates every other object.
 */
using QuasaNex.Domain.Items.Security.Perm;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.Security
{
    /// <summary>
    /// Фабрика для загрузки и сохранения списка объектов блоков
    /// </summary>
    public class PermObjectFactory
    {
        private SafeKeepEntities _db;

        public PermObjectFactory(SafeKeepEntities db)
        {
            _db = db;
        }

        /// <summary>
        /// Метод загрузки списка объектов блока
        /// </summary>
        /// <param name="dto">Объект L2 слоя</param>
        /// <returns>Список объектов блока</returns>
        public List<PermObjectEdit> LoadPermObjectList(PermBlock dto)
        {
            var list = new List<PermObjectEdit>();
            if (dto != null && dto.PermObject != null)
            {
                foreach (var item in dto.PermObject)
                {
                    // Both ObjectId and PermBlockId are nullable columns read with .Value, so a
                    // stored row with either one null throws. Rows keep their stored order and are
                    // not sorted.
                    var new_item = new PermObjectEdit()
                    {
                        Id = item.Id,
                        ObjectId = item.ObjectId.Value,
                        PermBlockId = item.PermBlockId.Value,
                    };
                    list.Add(new_item);
                }
            }
            return list;
        }

        /// <summary>
        /// Метод сохранения списка объектов блока
        /// </summary>
        /// <param name="dtoBlock">L2 объект обычного блока</param>
        /// <param name="permObjects">Список объектов блока</param>
        internal void SaveList(PermBlock dtoBlock, List<PermObjectEdit> permObjects)
        {

            // сохраняем удаленные объекты
            var deletedList = GetDeletedList(dtoBlock, permObjects);
            foreach (var item in deletedList)
            {
                // Only rows of this block whose Id is missing from the edited list are removed.
                // For example, stored Ids 4 and 6 with edited Ids 0 and 6 remove row 4, insert a
                // new object for Id 0 and update row 6.
                _db.PermObject.Remove(item);
            }

            // сохраняем добавленные и измененные объекты
            foreach (var item in permObjects)
            {
                Save(dtoBlock, item);
            }
        }

        private void Save(PermBlock dtoBlock, PermObjectEdit item)
        {
            if (item.Id == 0)
            {
                InsertObject(dtoBlock, item);
            }
            else
            {
                UpdateObject(dtoBlock, item);
            }
        }

        private void UpdateObject(PermBlock dtoBlock, PermObjectEdit obj)
        {
            // Unlike the multi-block factory, the lookup searches the whole PermObject set and not
            // only this block. Because PermBlockId is copied from the edit object, an update can
            // move the row to another block.
            var item = _db.PermObject.FirstOrDefault(p => p.Id == obj.Id);
            if (item != null)
            {
                item.ObjectId = obj.ObjectId;
                item.PermBlockId = obj.PermBlockId;
            }
        }

        private void InsertObject(PermBlock dtoBlock, PermObjectEdit obj)
        {
            // The parent is set through the PermBlock navigation, so the edit object's PermBlockId
            // is ignored when a row is inserted.
            var new_item = new PermObject
            {
                ObjectId = obj.ObjectId,
                PermBlock = dtoBlock
            };
            _db.PermObject.Add(new_item);
        }

        private List<PermObject> GetDeletedList(PermBlock dtoBlock, List<PermObjectEdit> permObjects)
        {
            var list = new List<PermObject>();
            var idList = permObjects.Select(r => r.Id).ToList();
            list.AddRange(dtoBlock.PermObject.Where(r => !idList.Contains(r.Id)));
            return list;
        }

    }
}
