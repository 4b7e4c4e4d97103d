/*
 * Static counters over the DocFlow set. InfoOnMuzzle counts scan and Diadoc documents but returns
 * an empty string. InfoOnDiadoc returns a Russian-language message that embeds the count of Diadoc
 * documents.
 */
using System;
using System.Linq;

namespace RalleRo.Data.Factories.FactCommon
{
    public class CommonFactory
    {
        public static string InfoOnMuzzle()
        {
            using (var db = DbContextBuilder.Build())
            {
                var facDoc = db.DocFlow.OfType<ScanFlow>().Count();
                var diadocDoc = db.DocFlow.OfType<DiadocFlow>().Count();
                return string.Empty;
            }
        }

        public static string InfoOnDiadoc()
        {
            using (var db = DbContextBuilder.Build())
            {
                var diadocDoc = db.DocFlow.OfType<DiadocFlow>().Count();
                return $"В хранилище \"Баланс-2: Архив ЭДО\" содержится документов системы Диадок: {diadocDoc} ";
            }
        }
    }
}
