using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using QuasaNex.Domain.Items.FindFile;

namespace RalleRo.Data.Factories.FactFindFile
{
    public partial class FindFileFactory
    {
        /// <summary>
        /// Files among the given media ids whose text matches MediaInnerText through the server's
        /// full-text index (FREETEXT); the Like and None modes match as FindSimple does.
        /// </summary>
        private List<MediaQuery> FindFullText(long[] mediaIds)
        {
            if (SearchOption.MediaInnerTextType != FileTextSearchType.FreeText || string.IsNullOrEmpty(SearchOption.MediaInnerText))
            {
                return FindSimple(mediaIds);
            }

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                var found = db.Database.SqlQuery<long>("SELECT Id FROM Media WHERE FREETEXT(InnerText, @text)",
                    new SqlParameter("@text", SearchOption.MediaInnerText)).ToList();
                return QueryMedia(db, mediaIds.Intersect(found).ToArray(), null);
            }
        }

        /// <summary>
        /// Files among the given media ids whose text contains MediaInnerText (unless the text
        /// mode is None) and whose name contains MediaFileName, one row per flow link.
        /// </summary>
        private List<MediaQuery> FindSimple(long[] mediaIds)
        {
            var text = SearchOption.MediaInnerTextType == FileTextSearchType.None ? null : SearchOption.MediaInnerText;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                return QueryMedia(db, mediaIds, text);
            }
        }

        private List<MediaQuery> QueryMedia(SafeKeepEntities db, long[] mediaIds, string text)
        {
            var fileName = SearchOption.MediaFileName;
            return (from m in db.Media
                    join inter in db.InterMedia on m.Id equals inter.MediaId
                    where mediaIds.Contains(m.Id)
                          && (string.IsNullOrEmpty(text) || m.InnerText.Contains(text))
                          && (string.IsNullOrEmpty(fileName) || m.FileName.Contains(fileName))
                    select new MediaQuery { MediaMember = m, InterMediaMember = inter }).ToList();
        }
    }
}
