/*
 * Defines a public class whose parameterless constructor does nothing.
 */
using Newtonsoft.Json.Linq;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;
using Newtonsoft.Json;

namespace QuasaNex.Forms.Cabinet_CB
{
    public class testExchange
    {
        public testExchange() 
        {
        }
    }
}
