namespace RENBERIO.QuasaNex.Backup
{
    /// <summary>
    /// One database connection chosen in ConnectForm: the database name shown in the tree and
    /// its connection string.
    /// </summary>
    public class ConnectInfo
    {
        public string Name { get; set; }
        public string ConnectionString { get; set; }
    }
}
