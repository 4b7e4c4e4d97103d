/*
 * Extends a list of general document types with their direct child types read from the database.
 */
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.DocumentTypes
{
    public static class Hier
    {
        /// <summary>
        /// Yields each non-null type followed by the types whose ParentId equals its Id. This goes
        /// one level deep only. The database context stays open until enumeration finishes or is
        /// disposed.
        /// </summary>
        public static IEnumerable<DocTypesGeneral> Descendants(this List<DocTypesGeneral> c)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                foreach (DocTypesGeneral type in c.OfType<DocTypesGeneral>())
                {
                    yield return type;
                    foreach (DocTypesGeneral dtype in db.DocTypesGeneral.Where(w => w.ParentId == type.Id))
                    {
                        yield return dtype;
                    }
                }
            }
        }
    }
}
