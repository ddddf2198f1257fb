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
    /// Settings kept across program starts under LanriNor's key, in a subkey named after the class
    /// with one value per setting name: read when the instance is made, written when set.
    /// </summary>
    public abstract class StoredSettings
    {
        private readonly System.Collections.Generic.Dictionary<string, object> settings = new System.Collections.Generic.Dictionary<string, object>();
        private readonly string keyName;

        protected StoredSettings()
        {
            keyName = "Software\\Datos\\LanriNor\\" + GetType().Name;
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName))
                foreach (string name in key == null ? new string[0] : key.GetValueNames())
                    settings[name] = key.GetValue(name);
        }

        /// <summary>
        /// Whether a setting of that name has been made.
        /// </summary>
        public bool SettingExists(string name)
        {
            return settings.ContainsKey(name);
        }

        public void SetSetting(string name, object value)
        {
            settings[name] = value;
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName))
            {
                if (value == null)
                    key.DeleteValue(name, false);
                else
                    key.SetValue(name, value);
            }
        }

        /// <summary>
        /// The setting of that name; null when there is none.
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

        /// <summary>
        /// The setting named after the calling property; the default when there is none.
        /// </summary>
        protected T Get<T>(T defaultValue, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            object value = GetSetting(name);
            return value == null ? defaultValue : (T)System.Convert.ChangeType(value, typeof(T));
        }

        protected void Set(object value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            SetSetting(name, value);
        }
    }

    /// <summary>
    /// The user's current choices in selection lists (material, material class, class, and the
    /// lists of the forms), kept by name. One instance per process.
    /// </summary>
    public class AppUserSelections : StoredSettings
    {
        private AppUserSelections() { }

        public static AppUserSelections GetInstance()
        {
            return Singleton<AppUserSelections>.Instance;
        }

        public int SelMaterialNr { get { return Get(0); } set { Set(value); } }
        public int SelMatClassNr { get { return Get(0); } set { Set(value); } }
        public int SelClassNr { get { return Get(0); } set { Set(value); } }

        /// <summary>
        /// Whether the user lists all classes rather than the chosen one.
        /// </summary>
        public bool SelAllClasses { get { return Get(false); } set { Set(value); } }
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
    public class AppSettings : StoredSettings
    {
        private AppSettings() { }

        public static AppSettings GetInstance()
        {
            return Singleton<AppSettings>.Instance;
        }

        public int TrackMode { get { return Get(0); } set { Set(value); } }
        public bool TrackParts { get { return Get(false); } set { Set(value); } }
        public bool TrackTools { get { return Get(false); } set { Set(value); } }
        public bool TrackToolLists { get { return Get(false); } set { Set(value); } }
    }

    /// <summary>
    /// This workstation's settings: its name and the notices its user chose not to see again.
    /// One instance per process.
    /// </summary>
    public class LocalSettings : StoredSettings
    {
        private LocalSettings() { }

        public static LocalSettings GetInstance()
        {
            return Singleton<LocalSettings>.Instance;
        }

        public string WorkstationName { get { return Get(""); } set { Set(value); } }
        public bool NoDispSSlow { get { return Get(false); } set { Set(value); } }
        public bool NoDispSOld { get { return Get(false); } set { Set(value); } }
        public bool NoDispCOld { get { return Get(false); } set { Set(value); } }
        public bool NoDispDBSize { get { return Get(false); } set { Set(value); } }
    }
}
