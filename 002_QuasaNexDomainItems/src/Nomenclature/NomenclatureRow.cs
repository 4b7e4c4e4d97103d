/*
 * NomenclatureRow describes one nomenclature: its index, name, kind, validity period, year, owner
 * subject and department, storage period and method, filling rules and display rules. Static
 * dictionaries map the byte codes for kind and storage method to labels. Setting StorageMonth also
 * refreshes StorageMonthString. FilingRuleObject holds the criteria a rule matches on: file names,
 * KND codes, types, counterparties and Diadoc departments.
 */
using QuasaNex.Domain.Items.ObjectFolders;
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Nomenclature
{
    public class NomenclatureRow
    {
        /// <summary>
        /// The values are powers of two, so they combine bitwise. DocType | Quarter equals 5 and
        /// Counteragent alone equals 2.
        /// </summary>
        [Flags]
        public enum DisplayItem
        {
            None = 0,
            DocType = 1,
            Counteragent = 2,
            Quarter = 4
        }

        /// <summary>
        /// This is a static mutable dictionary shared by every instance, keyed by the Kind byte,
        /// with codes 0 and 1.
        /// </summary>
        public static Dictionary<byte, string> KindDict = new Dictionary<byte, string>()
        {
            { 0, "Сводная по организации" },
            { 1, "Номенклатура подразделения" }

        };

        /// <summary>
        /// Keys 0 to 3 cover the storage method codes. Key 3 is the combination of 1 and 2.
        /// </summary>
        public static Dictionary<byte, string> StorageMethodDict = new Dictionary<byte,string>()
        {
            {0, "Не определен" },
            {1, "Бумажный" },
            {2, "Электронный" },
            {3, "Бумажный и электронный" }
        };

        public int Id { get; set; }

        public string Name { get; set; }

        public string IndexNmc { get; set; }

        public byte? Kind { get; set; }

        public string KindName { get; set; }

        public string Remark { get; set; }

        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }

        public int Year { get; set; }

        public DateTime? StorageDate { get; set; }

        public int SubjectId { get; set; }

        public int? DepartamentId{ get; set; }

        /// <summary>
        /// The backing field starts at 0, but StorageMonthString stays null until the setter runs.
        /// </summary>
        private int storageMonth;
        public int StorageMonth
        {
            get { return storageMonth; }
            set 
            {
                storageMonth = value;
                // -1 marks permanent storage and gets the fixed label. Any other value is shown as
                // its number, so 36 gives "36". Setting StorageMonthString directly afterwards
                // overrides this text.
                StorageMonthString = storageMonth == -1 
                        ? "Постоянно" : storageMonth.ToString();
            }
        }

        public string StorageMonthString { get; set; }

        public string DisplayOrgName { get; set; }

        public string DisplayDepartName { get; set; }

        public int DocCount { get; set; }

        public string FillingRules { get; set; }

        public short? DisplayRules { get; set; }

        public DepotMethod StorageMethod { get; set; }

        public string StoragePoint { get; set; }
    }

    public class FilingRuleObject
    {
        /// <summary>
        /// Every array starts empty, so IsEmpty and callers can read Length without a null check
        /// unless a caller assigns null later.
        /// </summary>
        public FilingRuleObject()
        {
            FileNames = new string[] { };
            Knd = new string[] { };
            Types = new int[] { };
            Counteragents = new int[] { };
            DiadocDeps = new int[] { };
        }

        public int[] DiadocDeps { get; set; }

        public string[] FileNames { get; set; }

        public string[] Knd { get; set; }

        public int[] Types { get; set; }

        public int[] Counteragents { get; set; }

        public bool OnlyNonformalized { get; set; }

        /// <summary>
        /// TypesOrAnd and OnlyNonformalized are plain flags. Nothing in this class reads them.
        /// </summary>
        public bool TypesOrAnd { get; set; }

        public bool IsEmpty() 
        { 
            // DiadocDeps and the two flags are not checked here. A rule that sets only DiadocDeps
            // still counts as empty.
            return FileNames.Length == 0 && Knd.Length == 0 && Types.Length == 0 && Counteragents.Length == 0; 
        }
    }
}
