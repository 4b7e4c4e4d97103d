/*
 * Document-type sub-rule in editable form. It adds to PermMultiBlock an area type, a display text
 * derived from that type, and the list of chosen document types.
 */
using System;
using System.Collections.Generic;
using QuasaNex.Domain.Items.Security.Perm.Enums;

namespace QuasaNex.Domain.Items.Security.Perm
{
    [Serializable]
    public class PermMultiBlockEdit : PermMultiBlock
    {
        #region свойства
        private PermDocAreaType _docAreaType;
        private List<PermDocTypeEdit> _permDocTypes;

        public PermDocAreaType DocAreaType
        {
            get { return _docAreaType; }
            set { _docAreaType = value; }
        }

        /// <summary>
        /// Computed on each read from DocAreaType. An undefined enum value gives the fallback text
        /// instead of throwing, unlike PermMultiBlockInfo.IsDocMatch.
        /// </summary>
        public string DisplayText
        {
            get
            {
                switch (DocAreaType)
                {
                    case PermDocAreaType.All:
                        return "Все документы";
                    case PermDocAreaType.List:
                        return "Документы из списка ...";
                    case PermDocAreaType.AllExceptList:
                        return "Все документы, кроме ...";
                    default:
                        return "Неизвестно";
                }
            }
        }

        public List<PermDocTypeEdit> PermDocTypes
        {
            get { return _permDocTypes; }
            set { _permDocTypes = value; }
        }
        #endregion

        /// <summary>
        /// Starts with an empty list so a new sub-rule can take entries at once;
        /// PermBlockEdit.CopyMultiBlock later replaces it with a copy of the source list.
        /// </summary>
        public PermMultiBlockEdit()
        {
            PermDocTypes = new List<PermDocTypeEdit>();
        }

    }
}
