// Stands in for the licence-server setter program that LanriNor's SetSentinelServer dialog starts
// (it writes under HKEY_LOCAL_MACHINE, which the dialog itself may not). It writes the server name
// it is given into the registry value the dialog reads back, LicenseServer; a server of the
// user's own (neither "nosentinelserver" nor the backup server) is also kept in #LicenseServer,
// which the dialog shows while another choice is active.
// Usage: OBRETIX-SetSentinelServer.exe <server name>
using Microsoft.Win32;

namespace LicenseServerSetter
{
    public static class Program
    {
        private const string Key = @"HKEY_LOCAL_MACHINE\Software\Datos";

        public static int Main(string[] args)
        {
            if (args.Length != 1)
                return 2;
            Registry.SetValue(Key, "LicenseServer", args[0]);
            if (args[0] != "nosentinelserver" && args[0] != "sentinel.example")
                Registry.SetValue(Key, "#LicenseServer", args[0]);
            return 0;
        }
    }
}
