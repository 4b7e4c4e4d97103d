/*
 * Queries per-box data from the Diadoc API with AuthToken: the document types available to a box
 * and the list returned by GetMyCertificates. Any failure is passed to _logger.Error and reported
 * to the caller as null.
 */
using System;
using System.Collections.Generic;
using Diadoc.Api.Proto.Certificates;
using Diadoc.Api.Proto.Documents.Types;

namespace DiadocApiAction.ApiCommand
{
    public class ServiceCommand : ApiCommand
    {
        public List<DocumentTypeDescriptionV2> GetDocumentsType(string boxId)
        {
            try
            {
                var docTypes = DiadocInstance.CurrentApi.Api.GetDocumentTypesV2(AuthToken, boxId);
                // Only the DocumentTypes list is taken from the response, so null here always
                // means the request failed.
                return docTypes.DocumentTypes;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return null;
            }

        }

        public CertificateList GetMyCertificates(string boxId)
        {
            try
            {
                var myCerts = DiadocInstance.CurrentApi.Api.GetMyCertificates(AuthToken, boxId, false);
                return myCerts;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return null;
            }
        }
    }
}
