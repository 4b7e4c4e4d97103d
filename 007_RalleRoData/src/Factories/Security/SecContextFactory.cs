namespace RalleRo.Data.Factories.Security
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class SecContextFactory
    {
        public SecContextFactory()
        {
        }
    }
}
