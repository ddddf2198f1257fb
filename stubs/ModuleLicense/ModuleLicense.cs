// Stands in for LanriNor's module licence service, which tells whether a module (LanriNor, the CNC
// archive) is licensed on this installation. The service cannot be had here: it answers that no
// module is registered, and nothing can change that.
namespace GalviDex.WTUtility
{
    public static class ModuleLicense
    {
        /// <summary>
        /// The modules that are licensed one by one.
        /// </summary>
        public enum licType
        {
            LanriNor_2014,
            CNC_Archive_2014
        }

        /// <summary>
        /// The hardware lock id under which licences without a lock of their own are stored.
        /// </summary>
        public const string DefaultHLID = "00000000";

        /// <summary>
        /// Whether the module is licensed: never.
        /// </summary>
        public static bool IsRegistered(licType module)
        {
            return false;
        }
    }
}
