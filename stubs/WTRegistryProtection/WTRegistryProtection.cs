// Stands in for LanriNor's licence protection (WTRegistryProtection / WTKeyLicense), which the CAM
// interface asks for a professional licence (WTCAMInterfaceApp.CAMMain). The real service cannot be
// had here, so this one always answers that no licence is present; nothing can change that.
namespace Datos.TALLANOR.Util
{
    /// <summary>
    /// Licence levels the protection reports.
    /// </summary>
    public enum WTKeyLicense
    {
        /// <summary>No licence found.</summary>
        None,
        Professional
    }

    /// <summary>
    /// The licence protection, one instance per process.
    /// </summary>
    public sealed class WTRegistryProtection
    {
        private static readonly WTRegistryProtection instance = new WTRegistryProtection();

        private WTRegistryProtection()
        {
        }

        public static WTRegistryProtection GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The licence of this installation: always None.
        /// </summary>
        public WTKeyLicense GetLicense()
        {
            return WTKeyLicense.None;
        }
    }
}
