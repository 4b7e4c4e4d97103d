/*
 * Gets an auth token from the API, either with a certificate or with a login and password. Any
 * failure is rethrown unchanged to the caller.
 */
using Diadoc.Api.Proto;
using NLog;
using System;

namespace DiadocApiAction.ApiCommand
{
    public class AuthenticateCommand : ApiCommand
    {
        public string Authenticate(byte[] cert)
        {
            try
            {
                return DiadocInstance.CurrentApi.Api.Authenticate(cert);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public string Authenticate(string login, string password)
        {
            try
            {
                return DiadocInstance.CurrentApi.Api.Authenticate(login, password);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
