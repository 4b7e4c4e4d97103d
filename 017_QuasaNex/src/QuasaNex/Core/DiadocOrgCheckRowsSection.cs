/*
 * Binds a custom configuration section to typed objects. The section holds one collection element,
 * also named "DiadocOrgCheckRowsSection", and each entry in it pairs a required OrganizationId
 * attribute with an IsChecked flag. The collection creates entries through CreateNewElement and
 * keys them by OrganizationId, so the string indexer finds an entry by organization id.
 */
using System.Configuration;

namespace QuasaNex.Core
{
    /// <summary>
    /// Отка анкет документов, полученных напрямую через Диадок
    /// </summary>
    public class DiadocOrgCheckRowsSection : ConfigurationSection
    {
        #region SubClasses
        [ConfigurationProperty("DiadocOrgCheckRowsSection")]
        public DiadocOrgCheckValueCollection DiadocOrgCheckValueItems => (DiadocOrgCheckValueCollection)this["DiadocOrgCheckRowsSection"];
        #endregion
    }

    /// <summary>
    /// Класс представления свойтсв элемента DiadocOrgCheckRowsSection
    /// </summary>
    public class DiadocOrgCheckValue : ConfigurationElement
    {
        #region Properties
        [ConfigurationProperty("OrganizationId", IsRequired = true, IsKey = true, DefaultValue = "")]
        public string OrganizationId
        {
            get { return (string)this["OrganizationId"]; }
            set { this["OrganizationId"] = value; }
        }

        /// <summary>
        /// No DefaultValue is declared, so an entry without an IsChecked attribute reads as false.
        /// </summary>
        [ConfigurationProperty("IsChecked")]
        public bool IsChecked
        {
            get { return (bool)this["IsChecked"]; }
            set { this["IsChecked"] = value; }
        }
        #endregion
    }

    /// <summary>
    /// Класс представления коллекции контактов профиля [..]
    /// </summary>
    [ConfigurationCollection(typeof(DiadocOrgCheckValue))]
    public class DiadocOrgCheckValueCollection : ConfigurationElementCollection
    {
        #region Overrides

        protected override ConfigurationElement CreateNewElement()
        {
            return new DiadocOrgCheckValue();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // This key backs the string indexer, so OrganizationId has to be unique within the
            // collection.
            return ((DiadocOrgCheckValue)element).OrganizationId;
        }
        #endregion

        #region Properties

        public new DiadocOrgCheckValue this[int idx]
        {
            get { return (DiadocOrgCheckValue)BaseGet(idx); }
        }

        #endregion

        #region Methods

        public void Add(DiadocOrgCheckValue fvValue)
        {
            BaseAdd(fvValue);
        }

        public void Clear()
        {
            BaseClear();
        }

        /// <summary>
        /// BaseGet returns null when no entry has this OrganizationId, so callers must handle null.
        /// </summary>
        public new DiadocOrgCheckValue this[string name]
        {
            get { return (DiadocOrgCheckValue)BaseGet(name); }
        }

        #endregion
    }

}
