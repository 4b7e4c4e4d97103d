namespace DiadocApiAction
{
    /// <summary>
    /// ClientIdSource
    /// </summary>
    public enum ClientIdSource
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Profile
        /// </summary>
        Profile = 1,

        /// <summary>
        /// License
        /// </summary>
        License = 2
    }
}
