/*
 * Reads docflows. GetDocflows fetches the docflow of a single document through a batch request.
 * GetDocflowEvents pages through docflow events in a fixed time window, groups them by document,
 * and fetches the box event for each event of the first group.
 */
using Diadoc.Api.Proto.Docflow;
using Diadoc.Api.Proto.Events;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DiadocApiAction.ApiCommand
{
    public class DocFlowsCommand : ApiCommand
    {
        /// <summary>
        /// Only the first entity id and the first message id form the one batch request; other
        /// array elements are not sent. Null or empty arrays make First throw, and that, like any
        /// API failure, returns null.
        /// </summary>
        public List<DocumentWithDocflowV5> GetDocflows(string boxId, string[] entityIds, string[] messageIds, bool injects, string lastEventId = null)
        {
            try
            {
                GetDocflowBatchRequest request = new GetDocflowBatchRequest
                {
                    Requests =
                    {
                          new Diadoc.Api.Proto.Docflow.GetDocflowRequest
                          {
                              DocumentId = new Diadoc.Api.Proto.DocumentId
                              {
                                  EntityId = entityIds.First(),
                                  MessageId = messageIds.First()
                              },
                              InjectEntityContent = injects
                          }
                    }
                };
                return DiadocInstance.CurrentApi.Api.Docflow.GetDocflowsV5(AuthToken, boxId, request).Documents;
            }
            catch (Exception)
            {
                return null;
            }

        }

        public void GetDocflowEvents(string boxId)
        {
            // PopulateDocuments fills in each event's Document, which the last loop reads to get
            // LastEvent.
            var request = new GetDocflowEventsRequest
            {
                Filter = new Diadoc.Api.Proto.TimeBasedFilter
                {
                    FromTimestamp = new Diadoc.Api.Proto.Timestamp(new System.DateTime(2023, 09, 01).Ticks),
                    ToTimestamp = new Diadoc.Api.Proto.Timestamp(new System.DateTime(2023, 11, 20).Ticks),
                },
                AfterIndexKey = null,
                PopulateDocuments = true,
                PopulatePreviousDocumentStates = true
            };

            var allEvents = new List<DocflowEventV5>();

            while (true)
            {
                var docflowEventsResponse = DiadocInstance.CurrentApi.Api.Docflow.GetDocflowEventsV5(AuthToken, boxId, request);
                // An empty page ends paging. Each next request resumes after the IndexKey of the
                // last event received.
                if (!docflowEventsResponse.Events.Any())
                {
                    break;
                }

                Console.Out.WriteLine("Events count: {0} (of total {1})", docflowEventsResponse.Events.Count, docflowEventsResponse.TotalCount);

                allEvents.AddRange(docflowEventsResponse.Events);
                request.AfterIndexKey = docflowEventsResponse.Events.Last().IndexKey;
            }

            // Only the events of the first document group are used. First throws when no events
            // were read.
            var docflows = allEvents.GroupBy(g => g.DocumentId).First();
            List<BoxEvent> boxEvents = new List<BoxEvent>();
            foreach (var doc in docflows)
            {
                // A new BoxEventCommand is made for each event, so each one reads the token again.
                // GetEvent returns null on failure, so the list may hold nulls.
                boxEvents.Add(new BoxEventCommand().GetEvent(boxId, doc.Document.LastEvent.EventId));
            }

        }
    }
}
