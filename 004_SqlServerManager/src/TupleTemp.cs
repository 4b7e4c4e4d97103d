namespace SqlServerManager
{
    /// <summary>
    /// An update script found among the resources: its resource name and the versions it
    /// updates from and to.
    /// </summary>
    public class TupleTemp<T1, T2, T3>
    {
        public TupleTemp(T1 resourceName, T2 versionFrom, T3 versionTo)
        {
            ResourceName = resourceName;
            VersionFrom = versionFrom;
            VersionTo = versionTo;
        }

        public T1 ResourceName { get; }
        public T2 VersionFrom { get; }
        public T3 VersionTo { get; }
    }
}
