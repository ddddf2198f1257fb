namespace GalviDex.Base
{
    /// <summary>
    /// What the current session works on: the active tool, part and cut data. One instance per
    /// process.
    /// </summary>
    public class TempSettings
    {
        private TempSettings() { }

        public static TempSettings GetInstance()
        {
            return Singleton<TempSettings>.Instance;
        }

        public int? ActiveToolNr { get; set; }
        public int? ActivePartID { get; set; }
        public int? ActiveCutDataNrT { get; set; }
        public int? ActiveCutDataNrP { get; set; }

        /// <summary>
        /// The name of the session's user.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The session's identity, with which it tags its rows in shared work tables (WTDIDList).
        /// </summary>
        public string WTGUID { get; set; } = System.Guid.NewGuid().ToString();
    }

    /// <summary>
    /// The user's current choices in selection lists (material, material class, class). One
    /// instance per process.
    /// </summary>
    public class AppUserSelections
    {
        private AppUserSelections() { }

        public static AppUserSelections GetInstance()
        {
            return Singleton<AppUserSelections>.Instance;
        }

        public int SelMaterialNr { get; set; }
        public int SelMatClassNr { get; set; }
        public int SelClassNr { get; set; }
    }

    /// <summary>
    /// The user's settings. One instance per process.
    /// </summary>
    public class AppUserSettings
    {
        private AppUserSettings() { }

        public static AppUserSettings GetInstance()
        {
            return Singleton<AppUserSettings>.Instance;
        }

        /// <summary>
        /// The Material member shown as the material's first norm; empty means StNr.
        /// </summary>
        public string MaterialField1 { get; set; }

        /// <summary>
        /// The owner under which the user creates owner-keyed rows (groups, match codes); none
        /// means owner 1.
        /// </summary>
        public int? MasterOwnerNr { get; set; }
    }

    /// <summary>
    /// The application's settings: the revision control mode and which entities it tracks. One
    /// instance per process.
    /// </summary>
    public class AppSettings
    {
        private AppSettings() { }

        public static AppSettings GetInstance()
        {
            return Singleton<AppSettings>.Instance;
        }

        public int TrackMode { get; set; }
        public bool TrackParts { get; set; }
        public bool TrackTools { get; set; }
        public bool TrackToolLists { get; set; }
    }

    /// <summary>
    /// This workstation's settings: its name and the notices its user chose not to see again.
    /// One instance per process.
    /// </summary>
    public class LocalSettings
    {
        private LocalSettings() { }

        public static LocalSettings GetInstance()
        {
            return Singleton<LocalSettings>.Instance;
        }

        public string WorkstationName { get; set; }
        public bool NoDispSSlow { get; set; }
        public bool NoDispSOld { get; set; }
        public bool NoDispCOld { get; set; }
        public bool NoDispDBSize { get; set; }
    }
}
