using System.Collections.Generic;
using System.Configuration;

namespace QuasaNex.Core
{
    /// <summary>
    /// Исключения файлов из списка на подпись
    /// </summary>
    public class FileExclusionSection : ConfigurationSection
    {
        #region SubClasses
        /// <summary>
        /// The collection lives in a child element also named "FileExclusionSection", so the
        /// section holds a nested element with its own name.
        /// </summary>
        [ConfigurationProperty("FileExclusionSection")]
        public FileExclusionCollection FileExclusionValueItems => (FileExclusionCollection)this["FileExclusionSection"];
        #endregion
    }

    /// <summary>
    /// Класс представления свойтсв элемента FileExclusionSection
    /// </summary>
    public class FileExclusionValue : ConfigurationElement
    {
        #region Properties
        /// <summary>
        /// The file name string is the key; lookups by name match this value.
        /// </summary>
        [ConfigurationProperty("FileExclusion", IsRequired = true, IsKey = true, DefaultValue = "")]
        public string FileExclusion
        {
            get { return (string)this["FileExclusion"]; }
            set { this["FileExclusion"] = value; }
        }
        #endregion
    }

    /// <summary>
    /// Класс представления коллекции файлов исключений [..]
    /// </summary>
    [ConfigurationCollection(typeof(FileExclusionValue))]
    public class FileExclusionCollection : ConfigurationElementCollection
    {
        #region Overrides

        protected override ConfigurationElement CreateNewElement()
        {
            return new FileExclusionValue();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // This key is what BaseGet(name) matches against.
            return ((FileExclusionValue)element).FileExclusion;
        }
        #endregion

        #region Properties

        public new FileExclusionValue this[int idx]
        {
            get { return (FileExclusionValue)BaseGet(idx); }
        }

        #endregion

        #region Methods

        public void Add(FileExclusionValue fvValue)
        {
            BaseAdd(fvValue);
        }

        public void Clear()
        {
            BaseClear();
        }

        /// <summary>
        /// Returns null when no entry has this file name.
        /// </summary>
        public new FileExclusionValue this[string name]
        {
            get { return (FileExclusionValue)BaseGet(name); }
        }

        #endregion
    }

    /// <summary>
    /// Класс представления и работы со списком исключений файлов
    /// </summary>
    public class FileExclusions
    {
        /// <summary>
        /// Свойство текущего профиля компании
        /// </summary>
        public static FileExclusion CurrentExclusion { get; set; }

        /// <summary>
        /// Инициализация списка исключений
        /// </summary>
        /// <returns></returns>
        public static void InitProfile(FileExclusion exclusion)
        {
            // Replaces the single process-wide exclusion; every later call overwrites it, and null
            // is stored as given.
            CurrentExclusion = exclusion;
        }
    }

    /// <summary>
    /// описание полей элемента списка
    /// </summary>
    public class FileExclusion
    {
        /// <summary>
        /// Свойство имени файла для исключения
        /// </summary>
        public string FileExclusionProp { get; set; }
    }
    
    /// <summary>
    /// Список элементов для исключения
    /// </summary>
    public class FileExclusionList : List<FileExclusion>
    { }


}
