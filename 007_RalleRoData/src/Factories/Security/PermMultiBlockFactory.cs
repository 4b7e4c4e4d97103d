/*
 * Loads and saves the multi-blocks of a permission block, in two kinds chosen by ItemType:
 * document multi-blocks, which own a list of document types, and nomenclature multi-blocks, which
 * own a list of nomenclatures. The Load methods turn the block's stored rows into edit objects,
 * and each row's children are fetched by the child factory. The Save methods work the other way:
 * they remove stored rows that are missing from the edited list, then insert or update the rest.
 * Each child list is handed to its child factory, and all work goes through the shared context
 * given to the constructor.
 */
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.Security
{
    /// <summary>
    /// Фабрика для загрузки и сохранения списка множественных блоков
    /// </summary>
    public class PermMultiBlockFactory
    {
        /// <summary>
        /// Shared context for the whole factory; every child factory made here gets the same
        /// instance, so all their changes are tracked together.
        /// </summary>
        private SafeKeepEntities _db;

        public PermMultiBlockFactory(SafeKeepEntities db)
        {
            _db = db;
        }

        /// <summary>
        /// Создание объекта множественного блока для типа блока разрешения P\V\M
        /// </summary>
        /// <param name="areaType">Тип области</param>
        /// <param name="orderNum">Номер блока</param>
        /// <param name="permBlockId">Идентификатор главного блока</param>
        /// <param name="blockType">Тип блока разрешения (разрешающий\запрещающий)</param>
        /// <returns>Объект множественного блока</returns>
        public PermMultiBlockEdit Create(PermDocAreaType areaType, int orderNum, int permBlockId, PermBlockType blockType)
        {
            // Id stays 0, which Save later reads as "not yet stored". M is -1 only for a
            // GlobalRoot block and 0 for any other block type.
            PermMultiBlockEdit item = new PermMultiBlockEdit()
            {
                DocAreaType = areaType,
                OrderNum = orderNum,
                PermBlockId = permBlockId,
                M = blockType == PermBlockType.GlobalRoot ? -1 : 0,
                V = 0,
                ItemType = PermItemType.Docs
            };

            return item;
        }

        /// <summary>
        /// Создание объекта номенклатурного множественного блока для типа блока разрешения P\V\M
        /// </summary>
        /// <param name="areaType">Тип области</param>
        /// <param name="orderNum">Номер блока</param>
        /// <param name="permBlockId">Идентификатор главного блока</param>
        /// <param name="blockType">Тип блока разрешения (разрешающий\запрещающий)</param>
        /// <returns>Объект множественного блока</returns>
        public PermMultiBlockEditNomenc CreateNomec(PermNomencAreaType areaType, int orderNum, int permBlockId, PermBlockType blockType)
        {
            // Same defaults as Create, but the area is a nomenclature area and ItemType is fixed
            // to Nomenclature, so the Nomenc load and save paths pick up this object.
            var item = new PermMultiBlockEditNomenc()
            {
                NomencAreaType = areaType,
                OrderNum = orderNum,
                PermBlockId = permBlockId,
                M = blockType == PermBlockType.GlobalRoot ? -1 : 0,
                V = 0,
                ItemType = PermItemType.Nomenclature
            };

            return item;
        }

        /// <summary>
        /// Метод загрузки объекта множественного блока
        /// </summary>
        /// <param name="dtoMultiB">Объект L2 слоя</param>
        /// <returns>Объект мвх</returns>
        public PermMultiBlockEdit Fetch(PermMultiBlock dtoMultiB)
        {
            // The int columns are cast straight to enums with no range check. The caller picks
            // this method or FetchNomenc, because the same AreaType column is read as a different
            // enum in each one.
            var item = new PermMultiBlockEdit
            {
                Id = dtoMultiB.Id,
                DocAreaType = (PermDocAreaType)dtoMultiB.AreaType,
                ItemType = (PermItemType)dtoMultiB.ItemType,
                OrderNum = dtoMultiB.OrderNum,
                PermBlockId = dtoMultiB.PermBlockId,
                M = dtoMultiB.M,
                V = dtoMultiB.V,

            };

            // Document types are loaded by this multi-block's Id through a new child factory on
            // the same context.
            item.PermDocTypes = new PermDocTypeFactory(_db).Fetch(item.Id);
            return item;
        }

        /// <summary>
        /// Метод загрузки объекта номенклатурного множественного блока
        /// </summary>
        /// <param name="dtoMultiB">Объект L2 слоя</param>
        /// <returns>Объект мвх</returns>
        public PermMultiBlockEditNomenc FetchNomenc(PermMultiBlock dtoMultiB)
        {
            var item = new PermMultiBlockEditNomenc
            {
                Id = dtoMultiB.Id,
                NomencAreaType = (PermNomencAreaType)dtoMultiB.AreaType,
                ItemType = (PermItemType)dtoMultiB.ItemType,
                OrderNum = dtoMultiB.OrderNum,
                PermBlockId = dtoMultiB.PermBlockId,
                M = dtoMultiB.M,
                V = dtoMultiB.V,

            };

            // Nomenclatures are loaded by this multi-block's Id, in the same way that Fetch loads
            // document types.
            item.PermNomencs = new PermNomencFactory(_db).Fetch(item.Id);
            return item;
        }

        /// <summary>
        /// Мтеод загрузки списка множественных блоков
        /// </summary>
        /// <param name="dto">Объект L2 слоя</param>
        /// <returns>Список мвх</returns>
        public List<PermMultiBlockEdit> LoadMultiBlockList(PermBlock dto)
        {
            var list = new List<PermMultiBlockEdit>();

            // A null block or a null collection gives an empty list rather than an exception.
            if (dto != null && dto.PermMultiBlock != null)
            {
                // The result is sorted by OrderNum from high to low. For example, stored OrderNum
                // values 1, 3, 2 come out as 3, 2, 1.
                foreach (var item in dto.PermMultiBlock.OrderByDescending(b => b.OrderNum))
                {
                    // Rows of the nomenclature kind are skipped here; LoadMultiBlockNomencList
                    // reads them from the same collection.
                    if (item.ItemType == ((int)PermItemType.Docs))
                    {
                        var new_item = Fetch(item);
                        list.Add(new_item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Мтеод загрузки списка номенклатурных множественных блоков
        /// </summary>
        /// <param name="dto">Объект L2 слоя</param>
        /// <returns>Список мвх</returns>
        public List<PermMultiBlockEditNomenc> LoadMultiBlockNomencList(PermBlock dto)
        {
            var list = new List<PermMultiBlockEditNomenc>();

            if (dto != null && dto.PermMultiBlock != null)
            {
                foreach (var item in dto.PermMultiBlock.OrderByDescending(b => b.OrderNum))
                {
                    // Only nomenclature rows are taken, so the two load methods split one
                    // collection between them with no overlap.
                    if (item.ItemType == ((int)PermItemType.Nomenclature))
                    {
                        var new_item = FetchNomenc(item);
                        list.Add(new_item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Метод сохранения списка множественных блоков
        /// </summary>
        /// <param name="dtoBlock">L2 объект обычного блока</param>
        /// <param name="listMultiBlock">Список объектов мвх</param>
        internal void SaveList(PermBlock dtoBlock, List<PermMultiBlockEdit> listMultiBlock)
        {
            // сохраняем удаленные объекты
            var deletedList = GetDeletedList(dtoBlock, listMultiBlock);
            // Deletions run before the save loop. Each row's document types are deleted first,
            // then the row itself is removed from the context. Nothing here commits the changes.
            foreach (var item in deletedList)
            {
                new PermDocTypeFactory(_db).Delete(item.Id);
                _db.PermMultiBlock.Remove(item);
            }

            // сохраняем блоки и связанные типы документов
            foreach (var item in listMultiBlock)
            {
                // For example, if the stored document rows have Ids 5, 7 and 9 and the edited list
                // has Ids 0 and 7, then rows 5 and 9 were removed above, Id 0 is inserted and Id 7
                // is updated.
                Save(dtoBlock, item);
            }
        }

        /// <summary>
        /// Метод сохранения списка номенклатурных множественных блоков
        /// </summary>
        /// <param name="dtoBlock">L2 объект обычного блока</param>
        /// <param name="listNomenc">Список объектов мвх</param>
        internal void SaveNomencList(PermBlock dtoBlock, List<PermMultiBlockEditNomenc> listNomenc)
        {
            // сохраняем удаленные объекты
            var deletedList = GetDeletedNomencList(dtoBlock, listNomenc);
            foreach (var item in deletedList)
            {
                // Child nomenclatures are removed before their parent row, in the same order as
                // for document types in SaveList.
                new PermNomencFactory(_db).Delete(item.Id);
                _db.PermMultiBlock.Remove(item);
            }

            // сохраняем блоки и связанные номенклатуры
            foreach (var item in listNomenc)
            {
                SaveNomenc(dtoBlock, item);
            }
        }

        private List<PermMultiBlock> GetDeletedList(PermBlock dtoBlock, List<PermMultiBlockEdit> listMultiBlock)
        {
            var list = new List<PermMultiBlock>();
            var idList = listMultiBlock.Select(r => r.Id).ToList();
            // The ItemType filter keeps each list's deletion to its own kind. Without it, saving
            // the document list would delete every nomenclature row of the block, because their
            // Ids are never in this list.
            list.AddRange(dtoBlock.PermMultiBlock.Where(r => !idList.Contains(r.Id) && r.ItemType == ((int)PermItemType.Docs)));
            return list;
        }

        private List<PermMultiBlock> GetDeletedNomencList(PermBlock dtoBlock, List<PermMultiBlockEditNomenc> listNomenc)
        {
            var list = new List<PermMultiBlock>();
            var idList = listNomenc.Select(r => r.Id).ToList();
            // The filter is the mirror of GetDeletedList: only nomenclature rows missing from the
            // edited list are picked for deletion.
            list.AddRange(dtoBlock.PermMultiBlock.Where(r => !idList.Contains(r.Id) && r.ItemType == ((int)PermItemType.Nomenclature)));
            return list;
        }

        /// <summary>
        /// Метод сохранения объекта множественного блока
        /// </summary>
        /// <param name="dtoBlock">L2 объект обычного блока</param>
        /// <param name="objMultiBlock">Объект мвх</param>
        private void Save(PermBlock dtoBlock, PermMultiBlockEdit objMultiBlock)
        {
            // An Id of 0 marks an object that was never stored, as Create leaves it. Any other Id
            // is treated as an existing row of this block.
            if (objMultiBlock.Id == 0)
            {
                InsertObject(dtoBlock, objMultiBlock);
            }
            else
            {
                UpdateObject(dtoBlock, objMultiBlock);
            }
        }

        /// <summary>
        /// Метод сохранения объекта номенклатурного множественного блока
        /// </summary>
        /// <param name="dtoBlock">L2 объект обычного блока</param>
        /// <param name="objNomenc">Объект мвх</param>
        private void SaveNomenc(PermBlock dtoBlock, PermMultiBlockEditNomenc objNomenc)
        {
            if (objNomenc.Id == 0)
            {
                InsertNomencObject(dtoBlock, objNomenc);
            }
            else
            {
                UpdateNomencObject(dtoBlock, objNomenc);
            }
        }

        private void InsertObject(PermBlock dtoBlock, PermMultiBlockEdit objMultiBlock)
        {
            // The row is tied to its parent through the PermBlock navigation, so the edit object's
            // PermBlockId is not used on insert.
            var new_item = new PermMultiBlock
            {
                ItemType = (int)objMultiBlock.ItemType,
                AreaType = (int)objMultiBlock.DocAreaType,
                OrderNum = objMultiBlock.OrderNum,
                M = objMultiBlock.M,
                V = objMultiBlock.V,
                PermBlock = dtoBlock
            };
            dtoBlock.PermMultiBlock.Add(new_item);

            // The row has no database Id yet, so the document types are saved against the row
            // object itself.
            new PermDocTypeFactory(_db).Save(objMultiBlock.PermDocTypes, new_item);
        }

        private void UpdateObject(PermBlock dtoBlock, PermMultiBlockEdit objMultiBlock)
        {
            // The lookup runs only within this block's own rows. If no row matches, nothing is
            // written, the document types included. PermBlockId is never changed here.
            var item = dtoBlock.PermMultiBlock.FirstOrDefault(p => p.Id == objMultiBlock.Id);
            if (item != null)
            {
                item.AreaType = (int)objMultiBlock.DocAreaType;
                item.ItemType = (int)objMultiBlock.ItemType;
                item.M = objMultiBlock.M;
                item.V = objMultiBlock.V;
                item.OrderNum = objMultiBlock.OrderNum;

                new PermDocTypeFactory(_db).Save(objMultiBlock.PermDocTypes, item);
            }
        }

        private void InsertNomencObject(PermBlock dtoBlock, PermMultiBlockEditNomenc objMultiBlock)
        {
            var new_item = new PermMultiBlock
            {
                ItemType = (int)objMultiBlock.ItemType,
                AreaType = (int)objMultiBlock.NomencAreaType,
                OrderNum = objMultiBlock.OrderNum,
                M = objMultiBlock.M,
                V = objMultiBlock.V,
                PermBlock = dtoBlock
            };
            dtoBlock.PermMultiBlock.Add(new_item);

            // Nomenclatures are saved against the new row object, which has no stored Id yet.
            new PermNomencFactory(_db).Save(objMultiBlock.PermNomencs, new_item);
        }

        private void UpdateNomencObject(PermBlock dtoBlock, PermMultiBlockEditNomenc objMultiBlock)
        {
            // The lookup is limited to this block's rows, and an Id with no match is skipped in
            // silence.
            var item = dtoBlock.PermMultiBlock.FirstOrDefault(p => p.Id == objMultiBlock.Id);
            if (item != null)
            {
                item.AreaType = (int)objMultiBlock.NomencAreaType;
                item.ItemType = (int)objMultiBlock.ItemType;
                item.M = objMultiBlock.M;
                item.V = objMultiBlock.V;
                item.OrderNum = objMultiBlock.OrderNum;

                new PermNomencFactory(_db).Save(objMultiBlock.PermNomencs, item);
            }
        }
    }
}
