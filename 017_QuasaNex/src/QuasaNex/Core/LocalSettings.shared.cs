/*
 * Stores named database connection strings in a custom section of the shared Configuration, which
 * the class's static constructor opens. One or more entries can carry a Selected flag. Single
 * entries are added or updated by name, and SetSelectedB2DbConnection moves the flag onto one
 * name. Whole lists are written by clearing and re-adding, and read back as copies. Every change
 * ends with Configuration.Save, and failures are logged, returning null or an empty list.
 */
using System;
using System.Configuration;

namespace QuasaNex.Core
{
    public partial class LocalSettings
    {
        /// <summary>
        /// The one section name that every method here reads or creates.
        /// </summary>
        private const string B2DbConnectionSectionName = "B2DbConnectionSection";
        /// <summary>
        /// Установка значения в секции b2 DbConnection
        /// </summary>
        /// <param name="name"></param>
        /// <param name="connStr"></param>
        /// <param Name="selected"></param>
        public static void SetB2DbConnectionValue(string name, string connStr, bool selected)
        {
            try
            {
                // Adds the entry if its name is new, otherwise overwrites its connection string
                // and Selected flag.
                var section = (B2DbConnectionSection) Configuration.Sections[B2DbConnectionSectionName];
                if (section == null)
                {
                    Configuration.Sections.Add(B2DbConnectionSectionName, new B2DbConnectionSection());
                    section = (B2DbConnectionSection)Configuration.Sections[B2DbConnectionSectionName];
                }

                var founded = false;
                for (var i = 0; i < section.Items.Count; i++)
                {
                    if (section.Items[i].Name != name) continue;

                    section.Items[i].ConnectionString = connStr;
                    // Other entries keep their Selected flags, so several entries can be selected
                    // at once. GetSelectedB2DbConnection then returns the first of them in stored
                    // order.
                    section.Items[i].Selected= selected;
                    founded = true;
                    break;
                }

                if (!founded)
                {
                    var item = new B2DbConnectionValue
                    {
                        Name = name,
                        ConnectionString = connStr,
                        Selected = selected
                    };
                    section.Items.Add(item);
                }
                Configuration.Save();
            }
            catch (Exception ex)
            {
                // The log message includes the name and flag but not the connection string.
                NLog.LogManager.GetCurrentClassLogger().Error(ex,
                    $"Ошибка сохранения в файле настроек строки подключения: name = {name}, selected = {selected}");
            }
        }

        /// <summary>
        /// Чтение значения из секции b2 DbConnection
        /// </summary>
        /// <param name="name"></param>
        public static B2DbConnectionValue GetB2DbConnectionValue(string name)
        {
            try
            {
                var section = (B2DbConnectionSection)Configuration.Sections[B2DbConnectionSectionName];
                if (section == null)
                    return null;
                for (var i = 0; i < section.Items.Count; i++)
                {
                    if (section.Items[i].Name == name)
                    {
                        // Returns the element held by the section, not a copy. Changing it alters
                        // the in-memory configuration, and the change is written by the next Save
                        // from any method.
                        return section.Items[i];
                    }
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex, "Ошибка чтения в файле настроек строки подключения: name = " + name);
            }

            return null;
        }

        /// <summary>
        /// Получить строку подключения из секции b2 DbConnection, которая выделена как выбранная
        /// </summary>
        public static B2DbConnectionValue GetSelectedB2DbConnection()
        {
            try
            {
                var section = (B2DbConnectionSection)Configuration.Sections[B2DbConnectionSectionName];
                if (section == null)
                    return null;
                for (var i = 0; i < section.Items.Count; i++)
                {
                    // The first selected entry in stored order wins; if none is selected, null is
                    // returned.
                    if (section.Items[i].Selected )
                    {
                        return section.Items[i];
                    }
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex, "Ошибка чтения текущей строки подключения в файле настроек.");
            }

            return null;
        }
        /// <summary>
        /// Сохранить строку подключения, выделена как выбранная, предварительно снять выделения со всех строк подключения
        /// </summary>
        /// <param name="name"></param>
        public static void SetSelectedB2DbConnection(string name)
        {
            try
            {
                var section = (B2DbConnectionSection)Configuration.Sections[B2DbConnectionSectionName];
                if (section == null)
                    return;
                var founded = false;
                // The loop does not stop at the first match, so every entry with this name becomes
                // selected.
                for (var i = 0; i < section.Items.Count; i++)
                {
                    if (section.Items[i].Name == name)
                    {
                        section.Items[i].Selected = true;
                        founded = true;
                    }
                }

                // An unknown name leaves all flags unchanged and skips the save.
                if (!founded) return;
                // сняли выделения со всех  секции b2 DbConnection
                for (var i = 0; i < section.Items.Count; i++)
                {
                    // Clears the flag on every other entry. For example, with A selected and B
                    // not, SetSelectedB2DbConnection("B") leaves B selected and A cleared.
                    if (section.Items[i].Name != name)
                    {
                        section.Items[i].Selected = false;
                    }
                }
                Configuration.Save();
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex, "Ошибка выбора текущей строки подключения в файле настроек.");
            }
        }
        /// <summary>
        /// Сохранение значений в секции b2 DbConnection
        /// </summary>
        /// <param name="list"></param>
        public static void SetB2DbConnectionList(System.Collections.Generic.List<B2DbConnectionValue> list)
        {
            try
            {
                var section = (B2DbConnectionSection)Configuration.Sections[B2DbConnectionSectionName];
                if (section == null)
                {
                    Configuration.Sections.Add(B2DbConnectionSectionName, new B2DbConnectionSection());
                    section = (B2DbConnectionSection)Configuration.Sections[B2DbConnectionSectionName];
                }
                else
                {
                    // Clearing first makes the given list replace the stored entries in its own
                    // order.
                    section.Items.Clear();
                }

                for (var i = 0; i < list.Count; i++)
                {
                    // Copies each entry, so later changes to the caller's objects do not affect
                    // the section.
                    var item = new B2DbConnectionValue
                    {
                        Selected = list[i].Selected,
                        Name = list[i].Name,
                        ConnectionString = list[i].ConnectionString
                    };
                    section.Items.Add(item);
                }
                Configuration.Save();
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex, "Ошибка сохранения в файле настроек списка строк подключения.");
            }
        }

        /// <summary>
        /// Чтение значений из в секции b2 DbConnection
        /// </summary>
        public static System.Collections.Generic.List<B2DbConnectionValue> GetB2DbConnectionList()
        {
            var result = new System.Collections.Generic.List<B2DbConnectionValue>();
            try
            {
                var section = (B2DbConnectionSection)Configuration.Sections[B2DbConnectionSectionName];
                if (section == null)
                    return result;

                foreach (B2DbConnectionValue item in section.Items)
                {
                    // Returns new objects, unlike GetB2DbConnectionValue, so the caller can edit
                    // them without touching the configuration.
                    var row = new B2DbConnectionValue
                    {
                        ConnectionString = item.ConnectionString, 
                        Selected = item.Selected,
                        Name = item.Name
                    };
                    result.Add(row);
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex, "Ошибка чтения из файла настроек списка строк подключения.");
            }

            return result;
        }
        /// <summary>
        /// Для тестов
        /// </summary>
        public void TestInitB2DbConnectionSection()
        {

        }
    }
}
