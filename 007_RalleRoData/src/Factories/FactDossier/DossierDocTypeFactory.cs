/*
 * Keeps a fixed in-memory table of dossier document types keyed by numeric id and returns it
 * sorted for display. Nothing is read from the database, so adding a type means adding an entry
 * here.
 */
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Domain.Items.Dossier;

namespace RalleRo.Data.Factories.FactDossier
{
    public class DossierDocTypeFactory
    {
        /// <summary>
        /// Each key repeats the Id of its row, and the ids have gaps, so lookups must go by key
        /// rather than by position. OrderNum, not Id, sets the display order, and several low
        /// OrderNum values put later ids at the head of the list.
        /// </summary>
        private static Dictionary<int, DossierDocTypeRow> _types = new Dictionary<int, DossierDocTypeRow>
        {
            {1, new DossierDocTypeRow {Id = 1, TypeName = "Неформализованный документ",OrderNum = 10, SimpleName = ""}},
            {2, new DossierDocTypeRow {Id = 2, TypeName = "Счет-фактура",OrderNum = 40, SimpleName = ""}},
            {4, new DossierDocTypeRow {Id = 4, TypeName = "Накладная",OrderNum = 50, SimpleName = ""}},
            {5, new DossierDocTypeRow {Id = 5, TypeName = "Исправление счета-фактуры",OrderNum = 110, SimpleName = ""}},
            {6, new DossierDocTypeRow {Id = 6, TypeName = "Корректировочный счет-фактура",OrderNum = 120, SimpleName = ""}},
            {7, new DossierDocTypeRow {Id = 7, TypeName = "Исправление корректировочного СФ",OrderNum = 130, SimpleName = ""}},
            {8, new DossierDocTypeRow {Id = 8, TypeName = "Акт",OrderNum = 60, SimpleName = ""}},
            {9, new DossierDocTypeRow {Id = 9, TypeName = "Счет",OrderNum = 30, SimpleName = ""}},
            {12, new DossierDocTypeRow {Id = 12, TypeName = "Ценовой лист",OrderNum = 140, SimpleName = ""}},
            {13, new DossierDocTypeRow {Id = 13, TypeName = "Протокол согласования цены",OrderNum = 150, SimpleName = ""}},
            {15, new DossierDocTypeRow {Id = 15, TypeName = "Акт сверки",OrderNum = 160, SimpleName = ""}},
            {16, new DossierDocTypeRow {Id = 16, TypeName = "Договор",OrderNum = 20, SimpleName = ""}},
            {18, new DossierDocTypeRow {Id = 18, TypeName = "Детализация",OrderNum = 170, SimpleName = ""}},
            {19, new DossierDocTypeRow {Id = 19, TypeName = "Доп. соглашение к договору",OrderNum = 80, SimpleName = ""}},
            {20, new DossierDocTypeRow {Id = 20, TypeName = "УПД",OrderNum = 180, SimpleName = ""}},
            {21, new DossierDocTypeRow {Id = 21, TypeName = "Исправление УПД",OrderNum = 190, SimpleName = ""}},
            {22, new DossierDocTypeRow {Id = 22, TypeName = "УКД",OrderNum = 200, SimpleName = ""}},
            {23, new DossierDocTypeRow {Id = 23, TypeName = "Исправление УКД",OrderNum = 210, SimpleName = ""}},
            {26, new DossierDocTypeRow {Id = 26, TypeName = "Акт об установленном расхождении ТОРГ-2",OrderNum = 220, SimpleName = ""}},
            {28, new DossierDocTypeRow {Id = 28, TypeName = "Транспортная накладная",OrderNum = 70, SimpleName = ""}},
            {29, new DossierDocTypeRow {Id = 29, TypeName = "Доверенность",OrderNum = 90, SimpleName = ""}},
            {30, new DossierDocTypeRow {Id = 30, TypeName = "Письмо",OrderNum = 100, SimpleName = ""}},
            {31, new DossierDocTypeRow {Id = 31, TypeName = "Неизвестный тип документа",OrderNum = 9, SimpleName = ""}},
            {50, new DossierDocTypeRow {Id = 50, TypeName = "Договор-Счёт",OrderNum = 8, SimpleName = ""}},
            {51, new DossierDocTypeRow {Id = 51, TypeName = "Лицензионный договор",OrderNum = 7, SimpleName = ""}},
        };

        /// <summary>
        /// Sorts by OrderNum ascending: ids 51, 50 and 31 come first with 7, 8 and 9, followed by
        /// id 1 with 10, id 16 with 20 and id 9 with 30. The list is new on each call, but its rows
        /// are the same objects held by _types, so changing a returned row changes it for every
        /// later caller.
        /// </summary>
        public static List<DossierDocTypeRow> GetList() => _types.Select(i => i.Value).OrderBy(i => i.OrderNum).ToList();
    }
}
