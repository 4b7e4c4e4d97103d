namespace RENBERIO.QuasaNex.Backup.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the images of Resources.resx.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("RENBERIO.QuasaNex.Backup.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap connect_16 => (System.Drawing.Bitmap)ResourceManager.GetObject("connect_16");

        internal static System.Drawing.Bitmap db_16 => (System.Drawing.Bitmap)ResourceManager.GetObject("db_16");
    }
}
