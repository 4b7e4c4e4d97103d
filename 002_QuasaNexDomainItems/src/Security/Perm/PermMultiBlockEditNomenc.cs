/*
 * Nomenclature counterpart of PermMultiBlockEdit. It adds to PermMultiBlock a NomencAreaType, a
 * display text chosen from it, and the chosen nomenclature items as PermNomencEdit.
 */
using System;
using System.Collections.Generic;
using QuasaNex.Domain.Items.Security.Perm.Enums;

namespace QuasaNex.Domain.Items.Security.Perm
{
    [Serializable]
    public class PermMultiBlockEditNomenc : PermMultiBlock
    {
        #region свойства
        private PermNomencAreaType _nomencAreaType;
        private List<PermNomencEdit> _permNomencs;

        public PermNomencAreaType NomencAreaType
        {
            get { return _nomencAreaType; }
            set { _nomencAreaType = value; }
        }

        /// <summary>
        /// Evaluated on each read. All, List and AllExceptList each have their own text, and any
        /// other value falls back to the unknown text rather than throwing.
        /// </summary>
        public string DisplayText
        {
            get
            {
                switch (NomencAreaType)
                {
                    case PermNomencAreaType.All:
                        return "Все разделы номенклатуры";
                    case PermNomencAreaType.List:
                        return "Разделы номенклатуры из списка ...";
                    case PermNomencAreaType.AllExceptList:
                        return "Все разделы номенклатуры, кроме ...";
                    default:
                        return "Неизвестно";
                }
            }
        }

        public List<PermNomencEdit> PermNomencs
        {
            get { return _permNomencs; }
            set { _permNomencs = value; }
        }
        #endregion

        /// <summary>
        /// PermNomencs starts empty, so adding items needs no null check unless a setter assigns
        /// null. CopyMultiBlockNomenc replaces the list with a copy of the source list.
        /// </summary>
        public PermMultiBlockEditNomenc()
        {
            PermNomencs = new List<PermNomencEdit>();
        }

    }
}
