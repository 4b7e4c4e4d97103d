using System.Linq;
using QuasaNex.Domain.Items.Security.Context;
using QuasaNex.Domain.Items.Security.Enums;

namespace RalleRo.Data.Factories.Security
{
    /// <summary>
    /// Reads from the database what the security checks need to know about an object.
    /// </summary>
    public class SecContextFactory
    {
        public SecContextFactory()
        {
        }

        /// <summary>
        /// The organisation (and, for a document, its general type) an object belongs to; null
        /// when the object is not found or its type has no lineage.
        /// </summary>
        public static B2EntityInfo GetGenealogy(B2EntityType objType, long objId)
        {
            using (var db = DbContextBuilder.Build())
            {
                switch (objType)
                {
                    case B2EntityType.Org:
                        return db.Subjects.Where(s => s.Id == objId)
                            .Select(s => new B2EntityInfo { OrgId = s.Id }).FirstOrDefault();
                    case B2EntityType.Document:
                        return db.DocFlow.Where(d => d.Id == objId)
                            .Select(d => new B2EntityInfo { OrgId = d.OrganiztionId ?? 0, DocTypeId = d.DocTypeGenId ?? 0 }).FirstOrDefault();
                    default:
                        return null;
                }
            }
        }
    }
}
