/*
 * Lists inbound Diadoc universal transfer documents and their revisions for the given subject ids,
 * keeping only those with function "СЧФ" and one fixed Russian status text, as unselected reply
 * rows. One query loads the flows with both subject links, then each row is filtered in memory and
 * given its organization's first Diadoc box.
 */
using System.Collections.Generic;
using System.Linq;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.DocFlow;
using System.Data.Entity;

namespace RalleRo.Data.Factories.FactFlows
{
    public class DiadocDocumentReplyFactory : DbFactory
    {
        public List<DiadocDocReplyRow> GetListUnsigned(int[] subjIds)
        {
            var data = new List<DiadocDocReplyRow>();

            using (var db = DbContextBuilder.Build())
            {
                // Both Include calls load the subjects whose Short_Name is read after ToList, and
                // an empty subjIds array returns no rows.
                var df = db.DocFlow.OfType<DiadocFlow>()
                        .Include(i => i.Subjects1).Include(i => i.Subjects)
                        .Where(w => (w.Type == "UniversalTransferDocument" || w.Type == "UniversalTransferDocumentRevision") && w.Direction == "Inbound"
                            && w.Function == "СЧФ" && w.StatusRus == "Требуется подписать извещение" && subjIds.Contains(w.Subjects.Id))
                        .ToList();

                // One factory instance serves every row's box lookup.
                var subjDiadocFactory = new SubjectDiadocFactory();

                foreach (var row in df)
                {
                    // This in-memory status check can drop rows that the query kept.
                    if (DbGeneral.IsStatusFinished(FlowType.DiadocFlow, row.Status, row.StatusRus))
                        continue;

                    data.Add(new DiadocDocReplyRow
                    {
                        Id = row.Id,
                        OrganizationName = row.Subjects.Short_Name,
                        CounteragentName = row.Subjects1.Short_Name,
                        Checked = false,
                        Title = row.Title,
                        Method = DiadocDocMethodEnum.Reply,
                        MessageId = row.MessageId,
                        EntityId = row.EntityId,
                        OrganizationBoxId = subjDiadocFactory.GetDiadocSubject(row.OrganiztionId.Value).Boxes.FirstOrDefault()?.BoxId,
                        DocumentType = row.Type
                    });
                }
            }

            return data;
        }
    }
}
