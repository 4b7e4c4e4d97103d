/*
 * Stores and reads the Diadoc document type catalogue in the DocTypesDiadoc table. FillDocTypes
 * writes a caller-supplied name/title dictionary and inserts only names not yet stored.
 * FetchDocTypes and GetDocTypes read the table back, either as a name-to-title dictionary or as a
 * list with display titles. Each method opens its own context, and each catches and logs its own
 * failures.
 */
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.DocumentType;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.DocumentTypes
{
    public class DiadocDocTypesFactory : DbFactory
    {
        /// <summary> Заполнение типов документов Диадока </summary>
        public bool FillDocTypes(Dictionary<string, string> types)
        {
            try
            {
                // Adds the unknown-type entry (Diadoc's DocumentType.UnknownDocumentType) to the
                // caller's own dictionary, so the caller sees it afterwards.
                const string unknownType = "UnknownDocumentType";
                if (!types.TryGetValue(unknownType, out _))
                {
                    types.Add(unknownType, "Неизвестный тип документа");
                }

                using (var db = DbContextBuilder.Build())
                {
                    // All stored rows are loaded once and the loop below checks against this
                    // in-memory list. A name that is already stored keeps its old Title even if
                    // the dictionary gives a new one.
                    var dt = db.DocTypesDiadoc.Select(s => s).ToList();

                    foreach (var item in types)
                    {
                        if (!dt.Any(a => a.Name == item.Key))
                        {
                            db.DocTypesDiadoc.Add(new DocTypesDiadoc()
                            {
                                Name = item.Key,
                                Title = item.Value
                            });
                        }
                    }

                    // All new rows are written in one save. A failure here or earlier is logged
                    // and reported as false.
                    db.SaveChanges();
                }

                return true;
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary> Загрузка всех типов документов диадока </summary>
        public Dictionary<string, string> FetchDocTypes()
        {
            var types = new Dictionary<string, string>();

            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    // ToDictionary throws if two rows share a Name. The error is then logged and
                    // the empty dictionary created above is returned.
                    types = db.DocTypesDiadoc.Select(s => new { s.Name, s.Title }).OrderBy(o => o.Title).ToDictionary(t => t.Name, t => t.Title);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }

            return types;
        }

        /// <summary> Выдача типов документов диадока </summary>
        public List<DiadocDocType> GetDocTypes()
        {
            var rezult = new List<DiadocDocType>();

            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var query = db.DocTypesDiadoc.Select(s => new { s.Id, s.Name, s.Title }).ToList();

                    query.ForEach(fe =>
                    {
                        // A title shared by several rows gets its Name appended so entries can be
                        // told apart. For example, two rows titled "Акт" with names A1 and A2 show
                        // as "Акт (A1)" and "Акт (A2)", while a unique title stays as is.
                        rezult.Add(new DiadocDocType
                        {
                            Id = fe.Id,
                            Name = fe.Name,
                            Title = fe.Title,
                            DisplayTitle = query.Count(c => c.Title == fe.Title) > 1 ? $"{fe.Title} ({fe.Name})" : fe.Title
                        });
                    });
                }
            }
            catch (System.Exception e)
            {
                // On failure the rows added before the error are returned, which may be none.
                Logger.Error(e);
            }

            return rezult;
        }
    }
}
