/*
 * Maps a configuration section whose "B2DbConnections" child holds a collection of named database
 * connection entries, each with a connection string and a Selected flag. While reading the file,
 * the configuration system calls CreateNewElement for each child entry and GetElementKey to key it
 * by Name. That same key backs the string indexer, and the integer indexer reads entries by
 * position.
 */
using System.Configuration;

namespace QuasaNex.Core
{
    public class B2DbConnectionSection : ConfigurationSection
    {
        [ConfigurationProperty("B2DbConnections")]
        public B2DbConnectionValueCollection Items
        {
            get { return (B2DbConnectionValueCollection)base["B2DbConnections"]; }
        }
    }

    [ConfigurationCollection(typeof(B2DbConnectionValue))]
    public class B2DbConnectionValueCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new B2DbConnectionValue();
        }
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((B2DbConnectionValue)element).Name;
        }

        public B2DbConnectionValue this[int idx]
        {
            get { return (B2DbConnectionValue)BaseGet(idx); }
        }

        public void Add(B2DbConnectionValue fvValue)
        {
            BaseAdd(fvValue);
        }

        public void Clear()
        {
            BaseClear();
        }
        /// <summary>
        /// Hides the inherited string indexer and looks entries up by their Name key. BaseGet
        /// returns null when no entry has that name.
        /// </summary>
        public new B2DbConnectionValue this[string name]
        {
            get { return (B2DbConnectionValue)BaseGet(name); }
        }
    }

    public class B2DbConnectionValue : ConfigurationElement
    {
        /// <summary>
        /// Name is the collection key and must be present.
        /// </summary>
        [ConfigurationProperty("Name" ,DefaultValue = "", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this["Name"]; }
            set { this["Name"] = value; }
        }

        [ConfigurationProperty("ConnectionString")]
        public string ConnectionString
        {
            get { return (string)this["ConnectionString"]; }
            set { this["ConnectionString"] = value; }
        }

        [ConfigurationProperty("Selected")]
        public bool Selected
        {
            // The attribute has no DefaultValue, so an entry without it reads as false.
            get { return (bool)this["Selected"]; }
            set { this["Selected"] = value; }
        }
    }
}
