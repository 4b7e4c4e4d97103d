/*
 * Stores and reads string settings, keyed by name, in the Setting table, with each call on its own
 * context. SetValue always inserts a row, UpdateValue edits the first row with the key or falls
 * back to SetValue, and GetValue returns the first match's value. Failures are logged through the
 * base class Logger and reported as false or null.
 */
using RalleRo.Data.Factories.General;
using System;
using System.Linq;

namespace RalleRo.Data.Factories.Db
{
    public class SettingFactory : DbFactory
    {
        /// <summary>
        /// Inserts without checking whether the key already exists, so repeated calls can leave
        /// several rows with one key; returns true only when SaveChanges writes at least one row.
        /// </summary>
        public bool SetValue(string key, string value, string displayName)
        {
            bool rezult = true;
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    context.Setting.Add(new Setting
                    {
                        Key = key,
                        Value = value,
                        DisplayName = displayName
                    });

                    rezult = context.SaveChanges() > 0;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }

            return rezult;
        }

        public bool UpdateValue(string key, string value, string displayName)
        {
            bool rezult = true;
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    Setting setting = context.Setting.FirstOrDefault(f => f.Key == key);
                    if(setting == null)
                    {
                        // When the key is missing, the row is inserted through SetValue, which
                        // opens its own context inside this one.
                        SetValue(key, value, displayName);
                    }
                    else
                    {
                        setting.Value = value;
                        setting.DisplayName = displayName;
                        rezult = context.SaveChanges() > 0;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }

            return rezult;
        }

        public string GetValue(string key)
        {
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    var rezult = context.Setting.FirstOrDefault(f => f.Key == key)?.Value;

                    // The default for string is null, so a missing key and a stored null value
                    // both come back as null.
                    return rezult ?? default;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }
    }
}
