/*
 * Stores, edits, deletes and lists custom regular-expression rows, converting between
 * CustomRegExpRow objects and the CustomRegExp entity table. Each method builds its own context
 * through DbContextBuilder, does one unit of work and disposes it, so no entity state carries over
 * between calls and they can run in any order. Target is kept as a short in the table and as
 * TargetCase on the row.
 */
using System.Collections.Generic;
using System.Linq;

using RalleRo.Data.Factories.General;

using QuasaNex.Domain.Tuning;

namespace RalleRo.Data.Factories.FactTuning
{
    public class CustomRegExpFactory : DbFactory
    {
        /// <summary>
        /// Inserts a new entity built from every field of regExpRow except Id, which the store
        /// assigns.
        /// </summary>
        public int SetCustomRegExp(CustomRegExpRow regExpRow)
        {
            using (var db = DbContextBuilder.Build())
            {
                var ent = new CustomRegExp()
                {
                    Name = regExpRow.Name,
                    RegExp = regExpRow.RegExp,
                    IsDefault = regExpRow.IsDefault,
                    Target = (short)regExpRow.Target,
                    UserId = regExpRow.UserId,
                    AdditionalTerms = regExpRow.AdditionalTerms
                };

                db.CustomRegExps.Add(ent);
                db.SaveChanges();

                // Id is read only after SaveChanges, because that is when the generated key is
                // written back onto the entity.
                return ent.Id;
            }
        }

        /// <summary>
        /// Returns false when no row has regExpRow.Id, and also when the row exists but every value
        /// already matches, since SaveChanges then reports zero written rows.
        /// </summary>
        public bool UpdateCustomRegExp(CustomRegExpRow regExpRow)
        {
            using (var db = DbContextBuilder.Build())
            {
                var founded = false;
                var ent = db.CustomRegExps.FirstOrDefault(f => f.Id == regExpRow.Id);
                if (ent == null) return founded;

                ent.Name = regExpRow.Name;
                ent.RegExp = regExpRow.RegExp;
                ent.IsDefault = regExpRow.IsDefault;
                ent.Target = (short)regExpRow.Target;
                ent.UserId = regExpRow.UserId;
                ent.AdditionalTerms = regExpRow.AdditionalTerms;

                founded = db.SaveChanges() > 0;
                return founded;
            }
        }

        public bool RemoveCustomRegExp(int id)
        {
            using (var db = DbContextBuilder.Build())
            {
                var ent = db.CustomRegExps.FirstOrDefault(f => f.Id == id);
                if (ent == null) return false;

                db.CustomRegExps.Remove(ent);

                return db.SaveChanges() > 0;
            }
        }

        public List<CustomRegExpRow> FetchCustomRegExp()
        {
            var result = new List<CustomRegExpRow>();
            using (var db = DbContextBuilder.Build())
            {
                // Loads the whole table with no filter by user or target, then maps each entity
                // into a row, turning the stored short back into TargetCase.
                db.CustomRegExps.ToList().ForEach(f =>
                {
                    // IsDefault is copied into the row along with the other columns.
                    result.Add(new CustomRegExpRow()
                    {
                        Id = f.Id,
                        Name = f.Name,
                        RegExp = f.RegExp,
                        IsDefault = f.IsDefault,
                        Target = (TargetCase)f.Target,
                        UserId = f.UserId,
                        AdditionalTerms = f.AdditionalTerms
                    });
                });
            }
            return result;
        }
    }
}
