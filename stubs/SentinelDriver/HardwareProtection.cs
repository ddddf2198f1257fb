// Stands in for the driver of LanriNor's hardware key (Sentinel), a device this machine does not
// have. SOMessageBox asks it for the installed driver's version; here no driver is installed.
using System;

namespace GalviDex.Base
{
    public static class HardwareProtection
    {
        /// <summary>
        /// The installed driver's version; false and 0.0 when there is none, as here.
        /// </summary>
        public static bool SentinelDriverVersion(out Version version)
        {
            version = new Version(0, 0);
            return false;
        }
    }
}
