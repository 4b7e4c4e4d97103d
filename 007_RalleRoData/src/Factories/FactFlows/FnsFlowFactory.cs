/*
 * Saves, deletes and lists FNS document flows with their attached media files, opening a new
 * context from DbContextBuilder.Build() for each call. SetFnsFlow adds a flow, one Media row per
 * attached file and an InterMedia row linking each file to the flow, then writes them all with a
 * single SaveChanges. RemoveFnsFlow removes the flow, the media reached through its link rows and
 * the link rows themselves in one save. FetchFnsList reads flows back as FnsView items, counting
 * files through the same link rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Fns;
using QuasaNex.Domain.Items.Media;

namespace RalleRo.Data.Factories.FactFlows
{
    public class FnsFlowFactory
    {
        /// <summary>
        /// Stamps the flow with the current time and current user and returns its Id, read after
        /// SaveChanges has written the flow.
        /// </summary>
        public long SetFnsFlow(FnsRow fnsRow)
        {
            using (SafeKeepEntities context = DbContextBuilder.Build())
            {
                var fnsFlow = new FnsFlow
                {
                    CounteragentId = fnsRow.CounteragentId,
                    OrganiztionId = fnsRow.OrganizationId,
                    Knd = fnsRow.Knd,
                    TextInfo = fnsRow.TextInfo,
                    Type = fnsRow.Type,
                    FlowType = fnsRow.FlowType,
                    LoadDate = DateTime.Now,
                    LoadUserId = SecContext.Obj.CurrentUser.UserId, 
                    Name = fnsRow.Name,
                    Folder = fnsRow.Folder
                };

                var df = context.DocFlow.Add(fnsFlow);
                foreach (var f in fnsRow.ListMedia)
                {
                    var media = new Media
                    {
                        FileName = f.FileName,
                        contentType = f.ContentType,
                        InnerText = f.InnerText,
                        guides = f.Guid,
                        blob = f.Blob,
                        stream = f.Stream
                    };
                    var md = context.Media.Add(media);

                    // The link refers to the added entity objects rather than to key values, so it
                    // can be built before either row has been saved.
                    InterMedia interMedia = new InterMedia()
                    {
                        Media = md,
                        DocFlow = df
                    };

                    context.InterMedia.Add(interMedia);
                }
                context.SaveChanges();
                return fnsFlow.Id;
            }
        }

        public bool UpdateFnsRow(FnsRow fnsRow)
        {
            return true;
        }

        public bool RemoveFnsFlow(long fnsrowId)
        {
            using (SafeKeepEntities context = DbContextBuilder.Build())
            {
                var source = context.DocFlow.FirstOrDefault(f => f.Id == fnsrowId);
                var inter = context.InterMedia.Where(w => w.DocFlowId == fnsrowId);
                // Picks every Media row whose Id appears among the MediaId values of this flow's
                // link rows.
                var ds = context.Media.Select(m => new {m, ids = inter.Select(s => s.MediaId)}).Where(h=>h.ids.Contains(h.m.Id)).Select(h=>h.m);

                context.DocFlow.Remove(source);
                context.Media.RemoveRange(ds);
                context.InterMedia.RemoveRange(inter);
                // True when SaveChanges reports at least one affected row.
                return context.SaveChanges() > 0;
            }
        }

        public List<FnsView> FetchFnsList(long id = 0)
        {
            using (SafeKeepEntities context = DbContextBuilder.Build())
            {
                // An id of 0 (the default) lists every FnsFlow; any other value keeps only flows
                // with that Id.
                var df = context.DocFlow.OfType<FnsFlow>().Where(w => id == 0 || w.Id == id);
                List<FnsView> list = new List<FnsView>();
                foreach (var item in df)
                {
                    FnsView obj = new FnsView
                    {
                        FlowId = item.Id,
                        Organization = new SubjectFactory().SubjectInfo(item.OrganiztionId??0),
                        Knd = item.Knd,
                        FnsFlowName = item.Name,
                        FileCount = context.InterMedia.Count(c => c.DocFlowId == item.Id),
                        LoadDate = item.LoadDate.ToString(),
                        Folder = item.Folder
                    };
                    list.Add(obj);
                }
                return list;
            }
        }
    }
}
