using System;
using System.Configuration;
using System.Net;
using System.Xml.Linq;
using QuasaNex.Core.Classes;

namespace QuasaNex.ExternalComm
{
    /// <summary>
    /// Asks the EGRUL requisites service (Kontur.Focus) for an organization by INN. The address and the
    /// key come from the appSettings FocusApiUrl and FocusApiKey; the answer is XML with the elements
    /// kpp, shortName, longName and ogrn. A failure is returned in error, with a null document.
    /// </summary>
    public class FocusApi
    {
        public XDocument GetByInn(string inn, out B2Error error)
        {
            error = null;
            var url = ConfigurationManager.AppSettings["FocusApiUrl"];
            if (string.IsNullOrEmpty(url))
            {
                error = new B2Error("Не задан адрес сервиса сведений ЕГРЮЛ (FocusApiUrl).");
                return null;
            }
            try
            {
                using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                {
                    var query = "inn=" + Uri.EscapeDataString(inn ?? "") + "&key=" + Uri.EscapeDataString(ConfigurationManager.AppSettings["FocusApiKey"] ?? "");
                    return XDocument.Parse(client.DownloadString(url + (url.Contains("?") ? "&" : "?") + query));
                }
            }
            catch (Exception ex)
            {
                error = new B2Error(ex.Message);
                return null;
            }
        }
    }
}
