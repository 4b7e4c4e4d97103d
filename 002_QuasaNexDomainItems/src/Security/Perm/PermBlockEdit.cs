/*
 * Editable, serializable form of a permission block. It has the same mask/value pairs as
 * PermBlockInfo, plus display strings, the objects it covers and two sub-rule lists, one for
 * document types and one for nomenclature. Clone makes a deep copy of all three lists, down to the
 * PermDocTypeEdit and PermNomencEdit items. Assign copies another block's fields into this one but
 * takes its lists by reference. After Assign, both blocks share list instances, so edits to one
 * list show in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Domain.Items.Security.Perm.Enums;

namespace QuasaNex.Domain.Items.Security.Perm
{
    [Serializable]
    public class PermBlockEdit : ICloneable
    {
        #region свойства
        public int Id { get; set; }
        public int RoleId { get; set; }
        public String RoleName { get; set; }
        public PermBlockType BlockType { get; set; }
        public PermBlockAreaType AreaType { get; set; }
        public int OrderNum { get; set; }
        public int M1 { get; set; } // маска для глобальных прав
        public int V1 { get; set; } // значение для глобальных прав
        public int M2 { get; set; } // маска для прав по налогоплательщикам
        public int V2 { get; set; } // значение для прав по налогоплательщикам
        public int M3 { get; set; } // маска для прав по обособленным подразделениям
        public int V3 { get; set; } // значение для прав по обособленным подразделениям
        public int M4 { get; set; } // маска для прав по типам документов
        public int V4 { get; set; } // значение для прав по типам документов
        public int M5 { get; set; } // маска для прав по подразделениям
        public int V5 { get; set; } // значение для прав по подразделениям
        /// <summary>
        /// Computed on each read from BlockType; any type outside the four listed gives an empty
        /// string.
        /// </summary>
        public String TypeName 
        { 
            get
            {
                switch (BlockType)
                {
                        case PermBlockType.GlobalRoot: return "Баз.";
                        case PermBlockType.UserRoot: return "Польз.";
                        case PermBlockType.OrgBlock: return "Орг.";
                        case PermBlockType.BranchBlock: return "ОП";
                        default: return String.Empty;
                }
            } 
        }
        public String TaxPayer { get; set; }
        public String Branch { get; set; }
        public String GlobalPermissions { get; set; }
        public String TaxPayerPermissions { get; set; }
        public String BranchPermissions { get; set; }
        /// <summary>
        /// These field initializers give every new instance three empty lists. They are public
        /// fields, which Clone and Assign replace by direct assignment.
        /// </summary>
        public List<PermObjectEdit > PermObjects = new List<PermObjectEdit>();
        public List<PermMultiBlockEdit> MultiBlocks = new List<PermMultiBlockEdit>();
        public List<PermMultiBlockEditNomenc> MultiBlocksNomenc = new List<PermMultiBlockEditNomenc>();
        #endregion

        /// <summary>
        /// MemberwiseClone copies the scalar and string values, and then each list is replaced by a
        /// new list of new items. Edits to the clone's objects or sub-rules therefore leave the
        /// source untouched, nested PermDocTypes and PermNomencs included.
        /// </summary>
        public object Clone()
        {
            var clone = (PermBlockEdit)MemberwiseClone();
            clone.PermObjects = CopyList(PermObjects, CopyPermObject);
            clone.MultiBlocks = CopyList(MultiBlocks, CopyMultiBlock);
            clone.MultiBlocksNomenc = CopyList(MultiBlocksNomenc, CopyMultiBlockNomenc);
            return clone;
        }

        /// <summary>
        /// A null source gives null rather than an empty list, and null elements stay null instead
        /// of being passed to copy. Order is kept: [a, null] becomes [copy(a), null].
        /// </summary>
        private static List<T> CopyList<T>(List<T> source, Func<T, T> copy) where T : class
        {
            return source == null ? null : source.Select(item => item == null ? null : copy(item)).ToList();
        }

        /// <summary>
        /// Copies Id, ObjectId and PermBlockId into a fresh PermObjectEdit.
        /// </summary>
        private static PermObjectEdit CopyPermObject(PermObjectEdit source)
        {
            return new PermObjectEdit
            {
                Id = source.Id,
                ObjectId = source.ObjectId,
                PermBlockId = source.PermBlockId
            };
        }

        /// <summary>
        /// The object initializer runs after the constructor, so the constructor's empty
        /// PermDocTypes list is overwritten by a copy of source.PermDocTypes. That copy is null if
        /// the source list was null.
        /// </summary>
        private static PermMultiBlockEdit CopyMultiBlock(PermMultiBlockEdit source)
        {
            return new PermMultiBlockEdit
            {
                Id = source.Id,
                PermBlockId = source.PermBlockId,
                ItemType = source.ItemType,
                OrderNum = source.OrderNum,
                M = source.M,
                V = source.V,
                DocAreaType = source.DocAreaType,
                PermDocTypes = CopyList(source.PermDocTypes, d => new PermDocTypeEdit
                {
                    Id = d.Id,
                    PermMultiBlockId = d.PermMultiBlockId,
                    DocTypeId = d.DocTypeId
                })
            };
        }

        /// <summary>
        /// Nomenclature counterpart of CopyMultiBlock: copies NomencAreaType and each
        /// PermNomencEdit item into new instances.
        /// </summary>
        private static PermMultiBlockEditNomenc CopyMultiBlockNomenc(PermMultiBlockEditNomenc source)
        {
            return new PermMultiBlockEditNomenc
            {
                Id = source.Id,
                PermBlockId = source.PermBlockId,
                ItemType = source.ItemType,
                OrderNum = source.OrderNum,
                M = source.M,
                V = source.V,
                NomencAreaType = source.NomencAreaType,
                PermNomencs = CopyList(source.PermNomencs, n => new PermNomencEdit
                {
                    Id = n.Id,
                    PermMultiBlockId = n.PermMultiBlockId,
                    NomencId = n.NomencId
                })
            };
        }

        /// <summary>
        /// Copies every settable field from copy; TypeName follows from the copied BlockType.
        /// PermObjects, MultiBlocks and MultiBlocksNomenc are taken by reference, not copied, so
        /// pass a Clone result if this block must not share lists with copy.
        /// </summary>
        public void Assign(PermBlockEdit copy)
        {
            MultiBlocks = copy.MultiBlocks;
            MultiBlocksNomenc = copy.MultiBlocksNomenc;
            AreaType = copy.AreaType;
            BlockType =copy.BlockType;
            Branch = copy.Branch;
            BranchPermissions = copy.BranchPermissions;
            GlobalPermissions = copy.GlobalPermissions;
            Id = copy.Id ;
            M1 = copy.M1;
            M2 = copy.M2;
            M3 = copy.M3;
            M4 = copy.M4;
            M5 = copy.M5;
            V1 = copy.V1;
            V2 = copy.V2;
            V3 = copy.V3;
            V4 = copy.V4;
            V5 = copy.V5;
            OrderNum = copy.OrderNum;
            PermObjects = copy.PermObjects;
            RoleId = copy.RoleId;
            RoleName = copy.RoleName;
            TaxPayer = copy.TaxPayer;
            TaxPayerPermissions = copy.TaxPayerPermissions;
        }
    }
}
