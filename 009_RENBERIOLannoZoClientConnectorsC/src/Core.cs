/*
 * Holds several hard-coded lists of organisation records and checks whether a tax number, with or
 * without a date, is covered by one of them. Every entry is built through ic, which turns its date
 * strings into DateTime values with strParceDate. That parser uses one cached culture fixed to the
 * day.month.year pattern, and containsINN parses its query date the same way. The check methods
 * take a List, so callers must turn the sequences returned by the list methods into lists first.
 * The static constructor sets LicFile once, and each InnKpp exposes it through its own LicFile
 * property.
 */
namespace RENBERIO.LannoZo.Client.Connectors.Common
{
  using RENBERIO.LannoZo.Client.Connectors.Common.Declare;
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  public abstract class Core
  {
    /// <summary>
    /// Assigned only in the static constructor, so it is fixed for the life of the process and
    /// shared by every InnKpp instance.
    /// </summary>
    public static readonly string LicFile;
    /// <summary>
    /// Cache behind CurrentCulture; it stays null until the first date is parsed.
    /// </summary>
    private static CultureInfo _currCulture;


    /// <summary>
    /// Empty or null date strings become null DateTime values instead of reaching strParceDate,
    /// which would throw on them. A null lastDate later counts as no end date in containsINN.
    /// Contract number, tariff and seller default to empty strings.
    /// </summary>
    protected static InnKpp ic(string inn, string kpp, string name,string lastDate,  string contractNo = "", string contractDate = "", string tariff = "", string saleman = "")
    {
      InnKpp inKpp = new InnKpp
      {
        INN = inn,
        KPP = kpp,
        Name = name,
        lastDate = !string.IsNullOrEmpty(lastDate) ? strParceDate(lastDate) : default(DateTime?),
        ContractNo = contractNo,
        ContractDate = !string.IsNullOrEmpty(contractDate) ? strParceDate(contractDate) : default(DateTime?),
        Tariff = tariff,
        Saleman = saleman,
      };
      return inKpp;
    }
    /// <summary>
    /// Builds a fresh array on every call. The first four entries have no end date and so pass any
    /// date check, while the last one carries a full end date and contract data.
    /// </summary>
    public static IEnumerable<InnKpp> innsCriptoProArxiv()
    {
      return new InnKpp[]
      {

        ic("7725088527","772501001", "АО \"ПРИМЕР СОФТ\"", null),
        ic("7713695830","771301001", "Пример Отчеты", null),
        ic("7713015637","771301001", "ООО Ромашка", null),
        ic("9900000000","990000000", "Тестовый", null),
        ic(inn: "7710541631",  kpp: "774301001",  name: "АО «Северный Архив»", lastDate: "30.06.2027", 
           contractNo: "372025", contractDate: "17.03.2026", tariff: "До 50 000 контейнеров электронных документов"),
      };
    }
    /// <summary>
    /// Only the last two entries have an end date; the others match any query date.
    /// </summary>
    protected static IEnumerable<InnKpp> innsTableImport()
    {
      return new InnKpp[]
      {
        ic("7725088527","772501001", "АО \"ПРИМЕР СОФТ\"", null),
        ic("7713695830","771301001", "Пример Отчеты", null),
        ic("7713015637","771301001", "ООО Ромашка", null),
        ic("9900000000","990000000", "Тестовый", null),

        ic("7710030411","770401001", "АО ЗАРЯ КАПИТАЛ",  "31.12.2026"),
        ic("7713076301","997750001", "ПАО СВЯЗЬТЕЛЕКОМ",  "31.12.2026"),

      };
    }

    /// <summary>
    /// Always yields an empty sequence, so any check against it returns false.
    /// </summary>
    private static IEnumerable<InnKpp> innsMassImport()
    {
      return new InnKpp[]{};
    }

    /// <summary>
    /// Entries with the placeholder KPP of all zeros only match containsINN, because containsINNKPP
    /// would need that exact KPP.
    /// </summary>
    protected static IEnumerable<InnKpp> innsExcelPrevExported()
    {
      return new InnKpp[]
      {
        ic("9900000000","990000000", "ТЕСТОВЫЙ", null),
        ic("7718000137", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000874", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000842", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000962", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000105", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000419", "000000000", "ТЕСТОВЫЙ", null),
        ic("7700000009", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000440", "000000000", "ТЕСТОВЫЙ", null),

        ic("7725088527","772501001", "АО \"ПРИМЕР СОФТ\"", null),
        ic("7713695830","771301001", "Пример Отчеты", null),
        ic("7713015637","771301001", "ООО Ромашка", null),

        ic("7744000912","997950001", "ПАО \"Восход Капитал\"",  "31.12.2026", 
          contractNo: "5572025", contractDate: "18.12.2025", tariff: "Старт стандартизированный Excel, продление", 
          saleman: "Иванова А. А."),
        ic("7750005588","997950001", "ПАО РАССВЕТ ФИНАНС",  "31.12.2023"),
        ic("7705042179", "770501001", "ПАО \"ЩИТ СТРАХОВАНИЕ\"",  "31.12.2027", "152024/4", "15.02.2024", "Проф стандартизированный Excel, продление", "Петрова Б. Б."),
      
        ic("7744000302","770401001", "\"Кедр Финанс АО\"", "30.06.2028"),

        ic("7702235133","997950001", "Регулятор Пример",  "31.03.2027"),
        ic("7706092528","997950001", "ПАО \"ГОРИЗОНТ ФИНАНС\"", "30.09.2024"),
        ic("7735057951","997950001", "ООО \"Лесной Ссудный Дом\"",  "30.09.2025"),
        ic("7702070139","997950001", "ПАО \"Гранит Капитал\"", "31.12.2026"), 
        ic("7710030411","770401001", "АО ЗАРЯ КАПИТАЛ", "31.12.2026", "", "", "Премиум, продление", "Петрова Б. Б."),
        ic("7704113772","997950001", "АКБ ВЕРШИНА (АО)", "31.12.2026", "8782025", "18.11.2025", "Старт", "Сидорова В.В.")
      };
    }

    /// <summary>
    /// Shares many INNs with the Excel list, but some end dates, tariffs and names differ, so
    /// results depend on which list is passed.
    /// </summary>
    protected static IEnumerable<InnKpp> innsTraceble()
    {
      return new InnKpp[]
      {
        ic("9900000000","990000000", "Тестовый", null),
        ic("7718000137", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000874", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000842", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000962", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000105", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000419", "000000000", "ТЕСТОВЫЙ", null),
        ic("7700000009", "000000000", "ТЕСТОВЫЙ", null),
        ic("7718000440", "000000000", "ТЕСТОВЫЙ", null),

        ic("7725088527","772501001", "АО \"ПРИМЕР СОФТ\"", null),
        ic("7713695830","771301001", "Пример Отчеты", null),
        ic("7713015637","771301001", "ООО Ромашка", null),

        ic("7744000912","997950001", "ПАО \"Восход Капитал\"",  "31.12.2026", 
          contractNo: "5572025", contractDate: "18.12.2025", tariff: "Проф стандартизированный Excel, продление", 
          saleman: "Иванова А. А."),
        ic("7750005588","997950001", "ПАО РАССВЕТ ФИНАНС",  "31.12.2023"),
        ic("7705042179", "770501001", "ПАО \"ЩИТ СТРАХОВАНИЕ\"",  "31.12.2027", "152024/4", "15.02.2024", "Проф стандартизированный Excel, продление", "Петрова Б. Б."),
        ic("7750005482","770501001", "АО \"Меридиан\"",  "31.12.2023"),
        ic("7703608910","997150001", "ООО \"Орион Техника\"",  "30.09.2023"),
        ic("7702235133","997950001", "Регулятор Пример",  "31.03.2027"),
        ic("7715364168","771501001", "ООО \"Атлант Складские Машины\"",  "30.06.2025"),
        ic("7744000302","770401001", "\"Кедр Финанс АО\"", "30.06.2024"),
        ic("7704113772","997950001", "АКБ \"ВЕРШИНА\" АО", "30.09.2023"),
        ic("7702070139","997950001", "ПАО \"Гранит Капитал\"", "31.12.2026"),
        ic("7710030411","770401001", "АО ЗАРЯ КАПИТАЛ", "31.12.2026", "", "", "Премиум, продление", "Петрова Б. Б."),
        ic("7705256396","997950001", "АО ЛОТОС КАПИТАЛ (СТОЛИЦА)", "30.06.2027", "3382026", "09.06.2026", "Премиум, продление", "Иванова А. А."),
        ic("7714056040","997950001", "АО Сосна Финанс", "31.12.2026"),
        ic("6608003052","668501001", "ПАО ЯШМА", "31.03.2027", "3442026", "", "Старт", "Петрова Б. Б.")
      };
    }

    /// <summary>
    /// Returns true when some entry has exactly this INN and either has no end date or has one not
    /// earlier than the parsed lastDate. Duplicate INNs match if any one of them passes. lastDate
    /// must be in day.month.year form, because strParceDate throws on anything else.
    /// </summary>
    public static bool containsINN(List<InnKpp> INNs, string inn, string lastDate, string checkYearOnly)
    {
      DateTime? dt = strParceDate(lastDate);
      // When checkYearOnly is "true" in any letter case, Y becomes the query year and only years
      // are compared. An entry that ends mid-year then still matches a query later in that same
      // year. Any other text leaves Y at 0, and full dates are compared instead.
      int Y = "true".Equals(checkYearOnly.ToLower()) ? dt.Value.Year : 0;
      IEnumerable<InnKpp> found =
        INNs.Where(w => inn.Equals(w.INN))
            .Where(a => a.lastDate == null || (Y <= 0 ? a.lastDate >= dt.Value : a.lastDate.Value.Year >= Y));
      bool b = found.Any();
      return b;
    }
    /// <summary>
    /// Exact, case-sensitive match on both codes; end dates are ignored.
    /// </summary>
    public static bool containsINNKPP(List<InnKpp> INNs, string inn, string kpp)
    {
      bool b = INNs.Any(a => inn==a.INN && kpp==a.KPP);
      return b;
    }

    /// <summary>
    /// Parses strictly with the day.month.year pattern of the cached culture, so text such as a
    /// date with slashes throws a FormatException. A successful parse never returns null, even
    /// though the return type allows it.
    /// </summary>
    public static DateTime? strParceDate(string strDate)
    {
      DateTime dt = DateTime.ParseExact(strDate, CurrentCulture.DateTimeFormat.ShortDatePattern, CurrentCulture, DateTimeStyles.None);
      return dt;
    }

    private static CultureInfo CurrentCulture
    {
      get
      {
        // Built once. Later changes to the thread culture do not affect it.
        if (_currCulture == null)
        {
          // The thread culture can be read-only, and setting format properties on it would throw.
          // The clone is writable.
          _currCulture = (CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
          _currCulture.DateTimeFormat.DateSeparator = ".";
          _currCulture.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";

          // Decimal points and space group separators are set here, although only the date pattern
          // is used in the code shown.
          _currCulture.NumberFormat.NumberDecimalSeparator = ".";
          _currCulture.NumberFormat.CurrencyDecimalSeparator = ".";
          _currCulture.NumberFormat.CurrencyGroupSeparator = " ";
          _currCulture.NumberFormat.NumberGroupSeparator = " ";
          _currCulture.NumberFormat.NumberGroupSizes = new int[] { 3 };
          _currCulture.NumberFormat.NumberGroupSizes = new int[] { 3 };
        }
        return _currCulture;
      }
    }

    /// <summary>
    /// Creates a new dictionary on each call that maps the archive connector's license name to its
    /// organisation list.
    /// </summary>
    public static IDictionary<string, IEnumerable<InnKpp>> connNameINN() => new Dictionary<string, IEnumerable<InnKpp>>()
    {
      {connectorLicNames.ConnectorCriptoPro, innsCriptoProArxiv() }
    };
    /// <summary>
    /// Appends the 64-bit suffix to the executable name when the current process is 64-bit.
    /// </summary>
    static Core()
    {
      LicFile = "https://www.vendor.example/download/balans2_econnector/B2NConnectors"
                + (Environment.Is64BitProcess ? "_64" : "")
                + ".exe";
    }
  }
}
