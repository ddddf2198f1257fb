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
    /// The user's current choices in selection lists (material, material class, class, and the
    /// lists of the forms), kept by name. One instance per process.
    /// </summary>
    public class AppUserSelections
    {
        private readonly System.Collections.Generic.Dictionary<string, object> settings = new System.Collections.Generic.Dictionary<string, object>();

        private AppUserSelections() { }

        public static AppUserSelections GetInstance()
        {
            return Singleton<AppUserSelections>.Instance;
        }

        public int SelMaterialNr { get { return GetIntSetting("SelMaterialNr") ?? 0; } set { SetSetting("SelMaterialNr", value); } }
        public int SelMatClassNr { get { return GetIntSetting("SelMatClassNr") ?? 0; } set { SetSetting("SelMatClassNr", value); } }
        public int SelClassNr { get { return GetIntSetting("SelClassNr") ?? 0; } set { SetSetting("SelClassNr", value); } }

        /// <summary>
        /// Whether the user lists all classes rather than the chosen one.
        /// </summary>
        public bool SelAllClasses { get { return System.Convert.ToBoolean(GetSetting("SelAllClasses")); } set { SetSetting("SelAllClasses", value); } }

        /// <summary>
        /// Whether the user has made a choice of that name.
        /// </summary>
        public bool SettingExists(string name)
        {
            return settings.ContainsKey(name);
        }

        public void SetSetting(string name, object value)
        {
            settings[name] = value;
        }

        /// <summary>
        /// The choice of that name; null when there is none.
        /// </summary>
        private object GetSetting(string name)
        {
            object value;
            return settings.TryGetValue(name, out value) ? value : null;
        }

        public int? GetIntSetting(string name)
        {
            object value = GetSetting(name);
            return value == null ? (int?)null : System.Convert.ToInt32(value);
        }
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
