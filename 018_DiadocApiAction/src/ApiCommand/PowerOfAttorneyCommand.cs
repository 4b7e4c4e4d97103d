/*
 * Fetches power-of-attorney details for one entity of a message in a box through the shared Diadoc
 * API client, and passes any exception to _logger.Error, returning null.
 */
using System;
using Diadoc.Api.Proto.PowersOfAttorney;

namespace DiadocApiAction.ApiCommand
{
    public class PowerOfAttorneyCommand:ApiCommand
    {
        public PowerOfAttorney GetPowerOfAttorneyInfo(string boxId, string messageId, string entityId)
        {
            try
            {
                return DiadocInstance.CurrentApi.Api.GetPowerOfAttorneyInfo(AuthToken, boxId, messageId, entityId);
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return null;
            }
        }
    }
}
