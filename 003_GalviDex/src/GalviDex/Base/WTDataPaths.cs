using Microsoft.Win32;

namespace GalviDex.Base
{
    /// <summary>
    /// The data paths of this workstation (the folders LanriNor's DataPaths table names), kept in
    /// the registry under the path's name so that other programs find them.
    /// </summary>
    public static class WTDataPaths
    {
        private const string Key = @"HKEY_CURRENT_USER\Software\Datos\DataPaths";

        /// <summary>
        /// The stored path of that name; "" when there is none.
        /// </summary>
        public static string GetRegistry(string name)
        {
            return WTDataExchange.GetRegistry(Key, name, "").ToString();
        }

        public static void SetRegistry(string name, string path)
        {
            Registry.SetValue(Key, name, path ?? "");
        }

        public static string FileServerPath
        {
            get { return GetRegistry("FileServerPath"); }
        }

        public static string Export
        {
            get { return GetRegistry("Export"); }
        }
    }
}
