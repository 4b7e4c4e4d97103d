namespace QuasaNex.Interface
{
    /// <summary>
    /// Service of the Diadoc API tester (TesterDiadocApi), registered by DiadocApiActionModule; it declares no members.
    /// </summary>
    public interface ITesterDiadocApi
    {
    }
}
