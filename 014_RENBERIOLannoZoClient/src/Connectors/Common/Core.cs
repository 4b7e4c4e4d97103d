/*
 * Shared base for the connector classes. It holds the static INN/KPP lookup logic and the date
 * parsing, and it lists which connector owns which organisation entries. Dates are parsed strictly
 * as dd.MM.yyyy through a culture object that is built lazily and then cached. Derived classes
 * pass their own static lists into containsINN. Utils enumerates connNameINN, which builds a new
 * dictionary and new arrays on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBERIO.LannoZo.Client.Connectors.Common.Declare;

namespace RENBERIO.LannoZo.Client.Connectors.Common
{
    /// <summary>
    /// Общие для каждого коннектора методы и свойства
    /// </summary>
    public abstract class Core
    {
        /// <summary>
        /// The "_64" suffix is inserted only when the current process runs as 64-bit.
        /// </summary>
        public static readonly string LicFile = "https://downloads.example/download/connectors/MIVEBEXConnectors" + (Environment.Is64BitProcess ? "_64" : "") + ".exe";

        #region Статические методы

        /// <summary>
        /// Succeeds when some entry has the same INN (ordinal, case-sensitive) and either has no
        /// end date or has not expired relative to lastDate.
        /// </summary>
        public static bool containsINN(List<InnKpp> INNs, string inn, string lastDate, string checkYearOnly)
        {
            // lastDate must be dd.MM.yyyy; a malformed or null string makes ParseExact throw
            // instead of returning false.
            var dt = strParceDate(lastDate);
            // Any casing of "true" switches to year-only comparison; a null checkYearOnly throws
            // here.
            var Y = "true".Equals(checkYearOnly.ToLower()) ? dt.Value.Year : 0;
            // Example: entry ends 30.06.2027, lastDate "15.08.2027". With "true", Y=2027 and
            // 2027>=2027 matches; otherwise 30.06.2027>=15.08.2027 fails.
            return INNs.Where(w => inn.Equals(w.INN)).Where(a => a.lastDate == null || ((Y > 0) ? a.lastDate.Value.Year >= Y : a.lastDate >= dt.Value)).Any();
        }

        /// <summary>
        /// Both INN and KPP must match exactly, and no date is checked.
        /// </summary>
        public static bool containsINNKPP(List<InnKpp> INNs, string inn, string kpp)
        {
            return INNs.Any(a => inn == a.INN && kpp == a.KPP);
        }

        /// <summary>
        /// The result is never null, despite the nullable type, because a bad input throws.
        /// </summary>
        public static DateTime? strParceDate(string strDate)
        {
            return DateTime.ParseExact(strDate, CurrentCulture.DateTimeFormat.ShortDatePattern, CurrentCulture, System.Globalization.DateTimeStyles.None);
        }


        #endregion

        #region Статические свойства

        private static System.Globalization.CultureInfo _currCulture;

        /// <summary>
        /// The culture is cloned from the calling thread's culture on first access only, so later
        /// changes to the thread culture are not picked up.
        /// </summary>
        private static System.Globalization.CultureInfo CurrentCulture
        {
            get
            {
                if (_currCulture == null)
                {
                    _currCulture = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                    // The separator and pattern are set together so that ParseExact accepts
                    // exactly two-digit day and month and a four-digit year.
                    _currCulture.DateTimeFormat.DateSeparator = ".";
                    _currCulture.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
                    _currCulture.NumberFormat.NumberDecimalSeparator = ".";
                    _currCulture.NumberFormat.CurrencyDecimalSeparator = ".";
                    _currCulture.NumberFormat.CurrencyGroupSeparator = " ";
                    _currCulture.NumberFormat.NumberGroupSeparator = " ";
                    _currCulture.NumberFormat.NumberGroupSizes = new[] { 3 };
                    _currCulture.NumberFormat.NumberGroupSizes = new[] { 3 };
                }

                return _currCulture;
            }
        }

        /// <summary>
        /// Список коннекторов и их инн
        ///     Обязательнно обновлять список при выпуске нового коннектора.
        /// </summary>
        /// <returns></returns>
        public static IDictionary<string,IEnumerable<InnKpp>> connNameINN()
             => new Dictionary<string, IEnumerable<InnKpp>>()
             {
                 { connectorLicNames.ConnectorCriptoPro, innsCriptoProArxiv() },
             };

        /// <summary>
        /// Создает Класс с ИНН.КПП методом конпактного обявления
        /// </summary>
        /// <param name="inn"></param>
        /// <param name="kpp"></param>
        /// <param name="name"></param>
        /// <param name="lastDate">Дата окончания услуги / Может быть пустым</param>
        /// <returns></returns>
        protected static InnKpp ic(string inn, string kpp, string name, string lastDate, string contractNo = "", string contractDate = "", string tariff = "", string saleman = "") =>
            new InnKpp() { INN = inn, KPP = kpp, Name = name, lastDate = (!string.IsNullOrEmpty(lastDate)) ? strParceDate(lastDate) : null, ContractNo = contractNo, ContractDate = (!string.IsNullOrEmpty(contractDate)) ? strParceDate(contractDate) : null, Tariff = tariff, Saleman = saleman };

        /// <summary>
        /// Список ИНН для Коннектора НОН-ПАРУС: ПРОФ-Проводник электронных документов в КриптоПроАрхив
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<InnKpp> innsCriptoProArxiv() => new[]
        {
            ic("7725088527","772501001", "АО \"ОБРАЗЕЦ\"", null),
            ic("7713695830","771301001", "Электронная отчетность", null),
            ic("7713015637","771301001", "ООО Вега", null),
            ic("9900000000","990000000", "Тестовый", null),
            ic("7710541631", "774301001", "АО «Сигма»", "30.06.2027", "372025", "17.03.2026", "До 50 000 контейнеров электронных документов"),
        };

        #endregion
    }
}
