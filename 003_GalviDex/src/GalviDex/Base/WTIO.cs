namespace GalviDex.Base
{
    /// <summary>
    /// The application's folders.
    /// </summary>
    public static class WTIO
    {
        /// <summary>
        /// The folder of the running application, where its programs and default files lie.
        /// </summary>
        public static string WTApplicationRootDirectory
        {
            get { return System.AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// The configuration shared by all workstations: Conf in the file server's folder.
        /// </summary>
        public static string GlobalConfigDirectory
        {
            get { return System.IO.Path.Combine(WTDataPaths.FileServerPath, "Conf"); }
        }

        /// <summary>
        /// The user's data folder of LanriNor, below which lie its default data paths.
        /// </summary>
        public static string ApplicationDataRootDirectory
        {
            get { return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "LanriNor"); }
        }
    }
}
