using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace GalviDex.Base
{
    /// <summary>
    /// Values the application shares with other programs through the registry.
    /// </summary>
    public static class WTDataExchange
    {
        private static readonly Dictionary<string, RegistryKey> hives =
            new[] { Registry.ClassesRoot, Registry.CurrentUser, Registry.LocalMachine, Registry.Users, Registry.CurrentConfig }.ToDictionary(hive => hive.Name);

        /// <summary>
        /// The value of the key (e.g. @"HKEY_LOCAL_MACHINE\Software\Datos"); defaultValue when the
        /// key or the value is missing. The key is opened for this read alone, so a value that
        /// another program has changed meanwhile is read anew.
        /// </summary>
        public static object GetRegistry(string keyName, string valueName, object defaultValue)
        {
            int split = keyName.IndexOf('\\');
            using (RegistryKey key = hives[keyName.Substring(0, split)].OpenSubKey(keyName.Substring(split + 1)))
                return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
        }
    }
}
