/*
 * Holds one permission block of a role in resolved form: a block type, five mask/value int pairs
 * and a list of PermMultiBlockInfo sub-rules. GetKey builds a string key from a block type and an
 * object id. GetMask and GetValue pick one pair for a PermItemType. GetValueForDoc and
 * GetValueForNomenc take the value of the last matching sub-rule for a document type or
 * nomenclature item. None of these methods change the instance, so they can be called in any order
 * once the properties are filled.
 */
using QuasaNex.Core;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuasaNex.Domain.Items.Security.Context
{
    public class PermBlockInfo
    {
        #region свойства
        public int Id { get; set; }
        public int RoleId { get; set; }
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
        #endregion
        #region свойства доп

        public List<PermMultiBlockInfo> MultiBlocks { get; set; }
        #endregion

        /// <summary>
        /// A key is a one-letter prefix plus an id: GlobalRoot gives "g" whatever permObjId is, and
        /// UserRoot appends ApplicationProperty.UserId and ignores permObjId. OrgBlock with
        /// permObjId 42 gives "t42" and BranchBlock gives "b42". Any other block type yields an
        /// empty string.
        /// </summary>
        public static String GetKey(PermBlockType blockType, long permObjId)
        {
            {
                switch (blockType)
                {
                    case PermBlockType.GlobalRoot: return "g";
                    case PermBlockType.UserRoot: return "u" + ApplicationProperty.UserId;
                    case PermBlockType.OrgBlock: return "t" + permObjId;
                    case PermBlockType.BranchBlock: return "b" + permObjId;
                    default: return string.Empty;
                }
            }
        }
        /// <summary>
        /// Global, Org, Branch and Docs map to V1 through V4. Any other PermItemType, Nomenclature
        /// included, throws ArgumentOutOfRangeException.
        /// </summary>
        public int GetValue(PermItemType pit)
        {
            switch (pit)
            {
                case PermItemType.Global:
                    return V1;
                case PermItemType.Org:
                    return V2;
                case PermItemType.Branch:
                    return V3;
                case PermItemType.Docs:
                    return V4;
                default:
                    throw new ArgumentOutOfRangeException("pit", pit, null);
            }
        }
        /// <summary>
        /// Same mapping as GetValue, to M1 through M4, with the same exception for other item
        /// types.
        /// </summary>
        public int GetMask(PermItemType pit)
        {
            switch (pit)
            {
                case PermItemType.Global:
                    return M1;
                case PermItemType.Org:
                    return M2;
                case PermItemType.Branch:
                    return M3;
                case PermItemType.Docs:
                    return M4;
                default:
                    throw new ArgumentOutOfRangeException("pit", pit, null);
            }
        }
        /// <summary>
        /// Returns 0 when MultiBlocks is null or empty. Otherwise the last Docs entry in list order
        /// that IsDocMatch accepts wins. For example, entries [All V=1, List{5} V=3] give 3 for
        /// type 5 and 1 for type 7. Because of the &amp;&amp; short-circuit, IsDocMatch is never
        /// called on non-Docs entries. A result of 0 does not tell "no match" from a match whose V
        /// is 0.
        /// </summary>
        public int GetValueForDoc(int docTypeId)
        {
            if (MultiBlocks == null || MultiBlocks.Any() == false)
                return 0;

            var mb = MultiBlocks.LastOrDefault(mb1 => mb1.ItemType == PermItemType.Docs && mb1.IsDocMatch(docTypeId));

            return mb == null ? 0 : mb.V;
        }

        /// <summary>
        /// Mirror of GetValueForDoc over Nomenclature entries, using IsNomencMatch. The last match
        /// wins, and 0 comes back for an empty list or no match.
        /// </summary>
        public int GetValueForNomenc(int nomencId)
        {
            if (MultiBlocks == null || MultiBlocks.Any() == false)
                return 0;

            var mb = MultiBlocks.LastOrDefault(mb1 => mb1.ItemType == PermItemType.Nomenclature && mb1.IsNomencMatch(nomencId));

            return mb == null ? 0 : mb.V;
        }
    }
}
