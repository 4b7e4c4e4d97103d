/*
 * Provides an ITesterDiadocApi implementation with no state and an empty constructor.
 */
using Diadoc.Api.Proto;
using QuasaNex.Interface;

namespace DiadocApiAction
{
    public class TesterDiadocApi : ITesterDiadocApi
    {
        public TesterDiadocApi() { }
    }
}
