/*
 * Describes one sub-rule of a permission block: a mask/value pair applying to a set of document
 * types or nomenclature items. IsDocMatch and IsNomencMatch decide membership from an area type
 * and a dictionary whose keys are the listed ids; the dictionary values are never read.
 */
using QuasaNex.Domain.Items.Security.Perm.Enums;
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Security.Context
{
    public class PermMultiBlockInfo
    {
        #region свойства
        public int Id { get; set; }
        public int PermBlockId { get; set; }
        public PermItemType ItemType { get; set; }
        public int OrderNum { get; set; }
        public PermDocAreaType AreaType { get; set; }
        public PermNomencAreaType NomencAreaType { get; set; }
        public int M { get; set; } // маска для прав
        public int V { get; set; } // значение для прав
        public Dictionary<int, int> PermDocTypes { get; set; }
        public Dictionary<int, int> PermNomenclature { get; set; }
        #endregion

        /// <summary>
        /// All matches any id without touching PermDocTypes. List and AllExceptList need
        /// PermDocTypes to be non-null and test only key presence. A listed type gives true for
        /// List and false for AllExceptList. An undefined AreaType value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool IsDocMatch(int docTypeId)
        {
            switch (AreaType)
            {
                case PermDocAreaType.All:
                    return true;
                case PermDocAreaType.List:
                    Int32 i;
                    return PermDocTypes.TryGetValue(docTypeId, out i);
                case PermDocAreaType.AllExceptList:
                    Int32 i2;
                    return !PermDocTypes.TryGetValue(docTypeId, out i2);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Same rules as IsDocMatch, applied to NomencAreaType and the PermNomenclature keys.
        /// </summary>
        public bool IsNomencMatch(int nomencId)
        {
            switch (NomencAreaType)
            {
                case PermNomencAreaType.All:
                    return true;
                case PermNomencAreaType.List:
                    Int32 i;
                    return PermNomenclature.TryGetValue(nomencId, out i);
                case PermNomencAreaType.AllExceptList:
                    Int32 i2;
                    return !PermNomenclature.TryGetValue(nomencId, out i2);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
