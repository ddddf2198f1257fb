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
    }
}
