/*
 * Reads box events and docflow events by paging through the API with index keys, gathering every
 * page into one list. The methods differ on failure. GetNewEvents logs and returns null, and
 * GetEvent returns null without logging. GetDocflowEventsV5 logs and returns the pages read before
 * the error.
 */
using Diadoc.Api.Proto.Docflow;
using Diadoc.Api.Proto.Events;
using Diadoc.Api.Proto.Invoicing;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using Diadoc.Api.Proto;
using QuasaNex.Core;

namespace DiadocApiAction.ApiCommand
{
    public class BoxEventCommand : ApiCommand
    {
        /// <summary>
        /// Gathers new events that come after afterEventId or afterIndexKey, filtered by whichever
        /// optional criteria are given.
        /// </summary>
        public List<BoxEvent> GetNewEvents(string boxId,
                                           string afterEventId = null,
                           string afterIndexKey = null,
                           string departmentId = null,
                           string[] messageTypes = null,
                           string[] typeNamedIds = null,
                           string[] documentDirections = null,
                           long? timestampFromTicks = null,
                           long? timestampToTicks = null,
                           string counteragentBoxId = null,
                           string orderBy = null,
                           int? limit = null)
        {
            List<BoxEvent> boxEvents = new List<BoxEvent>();
            try
            {
                bool any = true;
                while (any)
                {
                    var events = DiadocInstance.CurrentApi.Api.GetNewEventsV8(AuthToken,
                                                                              boxId,
                                                                              afterEventId,
                                                                              afterIndexKey,
                                                                              departmentId,
                                                                              messageTypes,
                                                                              typeNamedIds,
                                                                              documentDirections,
                                                                              timestampFromTicks,
                                                                              timestampToTicks,
                                                                              counteragentBoxId,
                                                                              orderBy, limit);
                    boxEvents.AddRange(events.Events);
                    if (boxEvents.Any())
                    {
                        // From the second request on, paging goes by index key only. So the event
                        // id is cleared and the key of the last collected event is used.
                        afterEventId = null;
                        afterIndexKey = boxEvents.Last().IndexKey;
                    }
                    // Whether the loop continues depends on the response's TotalCount, not on
                    // whether this page held events.
                    any = events.TotalCount > 0;
                }
                return boxEvents;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // Pages already collected are thrown away on failure.
                return null;
            }
        }

        /// <summary>
        /// Fetches one event by id. Any failure returns null and is not logged.
        /// </summary>
        public BoxEvent GetEvent(string boxId, string eventId)
        {
            try
            {
                return
                        DiadocInstance.CurrentApi.Api.GetEventV3(AuthToken, boxId, eventId);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public List<DocflowEventV5> GetDocflowEventsV5(string boxId,
                                                       long? fromTimestamp = null,
                                                       long? toTimestamp = null,
                                                       string counteragentBoxId = null,
                                                       bool injectEntityContent = false,
                                                       bool populateDocuments = false,
                                                       bool populatePreviousDocumentStates = false)
        {
            List<DocflowEventV5> docflowEvents = new List<DocflowEventV5>();
            try
            {
                // A null bound leaves that side of the time filter open, and the long values are
                // passed to Timestamp as ticks. A null AfterIndexKey starts from the beginning of
                // the window.
                GetDocflowEventsRequest request = new GetDocflowEventsRequest
                {
                    Filter = new TimeBasedFilter
                    {
                        FromTimestamp = fromTimestamp.HasValue ? new Timestamp(fromTimestamp.Value) : null,
                        ToTimestamp = toTimestamp.HasValue ? new Timestamp(toTimestamp.Value) : null,
                    },
                    AfterIndexKey = null,
                    CounteragentBoxId = counteragentBoxId,
                    InjectEntityContent = injectEntityContent,
                    PopulateDocuments = populateDocuments,
                    PopulatePreviousDocumentStates = populatePreviousDocumentStates
                };

                while (true)
                {
                    var docflowEventsResponse = DiadocInstance.CurrentApi.Api.Docflow.GetDocflowEventsV5(AuthToken, boxId, request);
                    // An empty page is the only normal end of paging. Each later request starts
                    // after the IndexKey of the last event received.
                    if (!docflowEventsResponse.Events.Any())
                        break;
                    docflowEvents.AddRange(docflowEventsResponse.Events);
                    request.AfterIndexKey = docflowEventsResponse.Events.Last().IndexKey;
                }
                return docflowEvents;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // Unlike GetNewEvents, this returns the events gathered before the failure.
                return docflowEvents;
            }
        }
    }
}
