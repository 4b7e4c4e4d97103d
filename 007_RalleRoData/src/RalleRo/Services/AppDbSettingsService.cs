/*
 * Stores application settings as key/value strings in the Setting table and exposes two of them as
 * bool properties. Each property getter reads its row through GetValue and parses it, falling back
 * to false. Each setter writes through SetValue with a fixed display name. Every GetValue and
 * SetValue call opens and disposes its own context from DbContextBuilder.Build, so nothing is
 * cached and each read or write goes to the database.
 */
using System;
using System.Linq;
using NLog;
using RalleRo.Data;
using QuasaNex.Interface;

namespace RalleRo.Services
{
    public class AppDbSettingsService : IAppDbSettingsService
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     Устанавливает необходимость авторизации в программе.
        /// </summary>
        public bool NeedAuthorization
        {
            get
            {
                try
                {
                    var str = GetValue(nameof(NeedAuthorization));
                    // A missing row or blank value yields false. Convert.ToBoolean accepts "True"
                    // or "False" in any letter case; other text throws FormatException, which is
                    // logged below and also ends in false.
                    if (!string.IsNullOrWhiteSpace(str)) return Convert.ToBoolean(str);
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Ошибка при чтении значения свойства {nameof(NeedAuthorization)}.");
                }

                return false;
            }
            set
            {
                try
                {
                    // bool.ToString writes "True" or "False", which the getter parses back. A
                    // failed write is only logged, so the caller sees no error and the old value
                    // stays.
                    SetValue(nameof(NeedAuthorization), value.ToString(), "Авторизация в программе");
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Ошибка при присвоении значения свойству {nameof(NeedAuthorization)}.");
                }
            }
        }

        /// <summary>
        ///     Устанавливает необходимость записи в журнал действий пользовалетя.
        /// </summary>
        public bool UserActionLog
        {
            get
            {
                try
                {
                    var str = GetValue(nameof(UserActionLog));
                    if (!string.IsNullOrWhiteSpace(str)) return Convert.ToBoolean(str);
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Ошибка при чтении значения свойства {nameof(UserActionLog)}.");
                }

                return false;
            }
            set
            {
                try
                {
                    SetValue(nameof(UserActionLog), value.ToString(), "Журнал действий пользователя");
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Ошибка при присвоении значения свойству {nameof(UserActionLog)}.");
                }
            }
        }

        /// <summary>
        ///     Метод добавляет значение в таблицу Settings. Если ключ не уникален обновляет данные.
        /// </summary>
        public void SetValue(string key, string value, string displayName)
        {
            using (var context = DbContextBuilder.Build())
            {
                // When a key occurs more than once, only the one row FirstOrDefault returns is
                // updated.
                var st = context.Setting.FirstOrDefault(f => f.Key == key);
                if (st == null)
                {
                    context.Setting.Add(new Setting { Key = key, Value = value, DisplayName = displayName });
                }
                else
                {
                    st.Value = value;
                    st.DisplayName = displayName;
                }

                // Commits the insert or update; without this call the change would be lost when
                // the context is disposed.
                context.SaveChanges();
            }
        }

        /// <summary>
        ///     Метод получает значение по ключу
        /// </summary>
        public string GetValue(string key)
        {
            using (var context = DbContextBuilder.Build())
            {
                // Returns null when no row has the key.
                return context.Setting.FirstOrDefault(f => f.Key == key)?.Value ?? null;
            }
        }
    }
}
