/*
 * Reads and writes per-user settings, each identified by user id, setting type and key string and
 * carrying a value. Inserting, updating, removing and querying each open their own context.
 * Removal and querying share one filter: an array of setting types selects the rows, and a null
 * key widens the match to every key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuasaNex.Domain.Items.Security.User;

using RalleRo.Data.Factories.General;

namespace RalleRo.Data.Factories.FactUser
{
    public class UserSettingFactory : RalleRo.Data.Factories.General.DbFactory
    {
        /// <summary>
        /// Adds one entity per row and writes them all with a single SaveChanges. Existing rows
        /// with the same user, type and key are not looked up or replaced.
        /// </summary>
        public void SetUserSetting(List<UserSettingRow> settingRows)
        {
            using (var db = DbContextBuilder.Build())
            {
                foreach (var row in settingRows)
                {
                    db.UserSetting.Add(
                        new UserSetting()
                        {
                            UserId = row.UserId,
                            SettingType = (byte)row.SettingType,
                            Keys = row.Keys,
                            Value = row.Value,
                        }
                    );
                }

                db.SaveChanges();
            }
        }
        /// <summary>
        /// Changes the value of the first setting matching user, type and key. The result stays
        /// true when that row is found, and becomes false when none matches or when any exception
        /// is raised, because the exception is caught here instead of propagating.
        /// </summary>
        public bool UpdateUserSetting(int userId, SettingType type, string key, string value)
        {
            using (var db = DbContextBuilder.Build())
            {
                bool result = true;
                try
                {
                    var setting = db.UserSetting.Where(w => w.UserId == userId
                                                            && w.SettingType == (short)type
                                                            && w.Keys == key)
                                                    .FirstOrDefault();
                    if (setting != null)
                    {
                        setting.Value = value;
                        db.SaveChanges();
                    }
                    else
                        result = false;
                }
                catch(Exception )
                {
                    result = false;
                }
                return result;
            }
        }

        public void RemoveUserSetting(int userId, SettingType[] type, string key = null)
        {
            using (var db = DbContextBuilder.Build())
            {
                // The enum array is turned into ints so the query can test membership; a null type
                // array becomes empty, so no row matches and nothing is removed.
                var settingCast = type != null ? type.Cast<int>().ToArray() : new int[0];
                var settings = db.UserSetting.Where(w => w.UserId == userId
                                                                && settingCast.Contains((int)w.SettingType)
                                                                && (key == null || w.Keys == key));
                db.UserSetting.RemoveRange(settings);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Uses the same filter as RemoveUserSetting. For example, types {A, B} with a null key
        /// return every A or B setting of that user, while a null type array returns an empty list.
        /// The stored type is cast back to SettingType.
        /// </summary>
        public List<UserSettingRow> GetUserSetting(int userId, SettingType[] type, string key = null)
        {
            var result = new List<UserSettingRow>();
            using (var db = DbContextBuilder.Build())
            {
                var settingCast = type != null ? type.Cast<int>().ToArray() : new int[0];
                var settings = db.UserSetting.Where(w => w.UserId == userId
                                                            && settingCast.Contains((int)w.SettingType)
                                                            && (key == null || w.Keys == key))
                                            .ToList();
                foreach(var item in settings)
                {
                    result.Add(new UserSettingRow()
                    {
                        Id = item.Id,
                        UserId = item.UserId,
                        SettingType = (SettingType) item.SettingType,
                        Keys = item.Keys,
                        Value = item.Value
                    });
                }
            }
            return result;
        }
    }
}
