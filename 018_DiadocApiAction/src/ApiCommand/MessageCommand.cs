/*
 * Fetches one message narrowed to the given entity, passing false for both extra flags. Any
 * failure is logged and returns null.
 */
using Diadoc.Api.Proto.Events;
using NLog;
using System;

namespace DiadocApiAction.ApiCommand
{
    public class MessageCommand : ApiCommand
    {
        public Message GetMessage(string boxId, string messageId, string entityId)
        {
            try
            {
                return DiadocInstance.CurrentApi.Api.GetMessageV6(AuthToken, boxId, messageId, entityId, false, false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }

        }

    }
}
