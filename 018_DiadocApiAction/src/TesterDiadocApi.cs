using QuasaNex.Interface;

namespace DiadocApiAction
{
    /// <summary>
    /// Описание класса TesterDiadocApi: ITesterDiadocApi; в пространстве DiadocApiAction;
    /// </summary>
    public class TesterDiadocApi : ITesterDiadocApi
    {
        /// <summary>
        /// Описание метода TesterDiadocApi класса TesterDiadocApi;
        /// </summary>
        public TesterDiadocApi()
        { }
    }
}
