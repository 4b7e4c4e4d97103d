/*
 * Serializable building blocks for sub-rule editing. PermMultiBlock holds the id, parent block id,
 * item type, order and M/V pair. The smaller classes each hold one listed id, linked to a sub-rule
 * by PermMultiBlockId. PermMultiBlockEdit and PermMultiBlockEditNomenc derive from PermMultiBlock,
 * and PermBlockEdit.Clone copies PermDocTypeEdit and PermNomencEdit items field by field.
 */
using QuasaNex.Domain.Items.Security.Perm.Enums;
using System;

namespace QuasaNex.Domain.Items.Security.Perm
{
    /// <summary>
    /// Base class for the document and nomenclature sub-rule editors. Every property is a plain
    /// get/set over its backing field, with no validation.
    /// </summary>
    [Serializable]
    public class PermMultiBlock
    {
        private int _id;

        private int _permBlockId;
        private PermItemType _itemType;
        private int _orderNum;
        private int _m;
        private int _v;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int PermBlockId
        {
            get { return _permBlockId; }
            set { _permBlockId = value; }
        }

        public PermItemType ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        public int OrderNum
        {
            get { return _orderNum; }
            set { _orderNum = value; }
        }

        public int M
        {
            get { return _m; }
            set { _m = value; }
        }

        public int V
        {
            get { return _v; }
            set { _v = value; }
        }
    }

    /// <summary>
    /// One listed document type of a sub-rule, held in PermMultiBlockEdit.PermDocTypes.
    /// PermBlockEdit.CopyMultiBlock copies all three of its fields.
    /// </summary>
    [Serializable]
    public class PermDocTypeEdit
    {
        private int _id;
        private int _permMultiBlockId;
        private int _docTypeId;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int PermMultiBlockId
        {
            get { return _permMultiBlockId; }
            set { _permMultiBlockId = value; }
        }

        public int DocTypeId
        {
            get { return _docTypeId; }
            set { _docTypeId = value; }
        }
    }

    [Serializable]
    public class PermNomenclatureEdit1
    {
        private int _id;
        private int _permMultiBlockId;
        private int _NomencId;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int PermMultiBlockId
        {
            get { return _permMultiBlockId; }
            set { _permMultiBlockId = value; }
        }

        public int NomencId
        {
            get { return _NomencId; }
            set { _NomencId = value; }
        }
    }

    /// <summary>
    /// One listed nomenclature item of a sub-rule, held in PermMultiBlockEditNomenc.PermNomencs and
    /// copied field by field by PermBlockEdit.CopyMultiBlockNomenc.
    /// </summary>
    [Serializable]
    public class PermNomencEdit
    {
        #region свойства
        private int _id;
        private int _permMultiBlockId;
        private int _nomencId;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int PermMultiBlockId
        {
            get { return _permMultiBlockId; }
            set { _permMultiBlockId = value; }
        }

        public int NomencId
        {
            get { return _nomencId; }
            set { _nomencId = value; }
        }
        #endregion
    }
}
