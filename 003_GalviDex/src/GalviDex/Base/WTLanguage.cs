using System.Collections.Generic;
using System.Data;

namespace GalviDex.Base
{
    /// <summary>
    /// The texts of one application code ("NC", "WTT", ...): the Translations rows of the default
    /// database with that Application. Messages have an empty Object and their number as Name; a
    /// form's captions have the form's name as Object and the control's name as Name. One
    /// instance per code.
    /// </summary>
    public class WTLanguage
    {
        private static readonly Dictionary<string, WTLanguage> instances = new Dictionary<string, WTLanguage>();

        private readonly string appCode;

        /// <summary>
        /// The culture the texts are in, as the reporting application takes it (e.g. "de-DE"):
        /// the user interface's.
        /// </summary>
        public string culture = System.Globalization.CultureInfo.CurrentUICulture.Name;
        private Dictionary<string, string> texts;

        private WTLanguage(string appCode)
        {
            this.appCode = appCode;
        }

        /// <summary>
        /// The instance of the code; with reload a new one that reads its texts again.
        /// </summary>
        public static WTLanguage GetInstance(string appCode, bool reload)
        {
            WTLanguage wtl;
            if (reload || !instances.TryGetValue(appCode, out wtl))
                instances[appCode] = wtl = new WTLanguage(appCode);
            return wtl;
        }

        public static WTLanguage GetInstance(string appCode)
        {
            return GetInstance(appCode, false);
        }

        /// <summary>
        /// The language of the running application (WTApplication.Initialize).
        /// </summary>
        public static WTLanguage GetDefaultInstance()
        {
            return WTApplication.WTLang;
        }

        /// <summary>
        /// The text of the named control of an object (form, table) in the texts of another
        /// application code; its Caption is "" when there is none.
        /// </summary>
        public WTLanguageEntry GetEntry(string appCode, string objectName, string name)
        {
            return GetInstance(appCode).GetEntry(objectName, name, true);
        }

        /// <summary>
        /// The text of the named control of an object (form, table). When there is none, beQuiet
        /// gives an entry with the Caption "", else WTRecordNotFoundException.
        /// </summary>
        public WTLanguageEntry GetEntry(string objectName, string name, bool beQuiet)
        {
            string caption;
            if (!Texts.TryGetValue(Key(objectName, name), out caption) && !beQuiet)
                throw new WTRecordNotFoundException(string.Format("No text {0}.{1} in {2}.", objectName, name, appCode));
            return new WTLanguageEntry { Caption = caption ?? "" };
        }

        /// <summary>
        /// The message text; "" when there is none.
        /// </summary>
        public string GetMsg(int nr)
        {
            return GetEntry("", nr.ToString(), true).Caption;
        }

        /// <summary>
        /// The message text for a message box; "" when there is none.
        /// </summary>
        public string GetBoxMsg(int nr)
        {
            return GetMsg(nr);
        }

        /// <summary>
        /// Gives the message the text where the language has none.
        /// </summary>
        public void AddMsg(int nr, string text)
        {
            if (GetMsg(nr).Length == 0)
                Texts[Key("", nr.ToString())] = text;
        }

        /// <summary>
        /// The message text, or fallback when there is none.
        /// </summary>
        public string GetMsgSafe(int nr, string fallback)
        {
            string text = GetMsg(nr);
            return text.Length > 0 ? text : fallback;
        }

        private static string Key(string objectName, string name)
        {
            return objectName + "\n" + name;
        }

        /// <summary>
        /// Read on first use; without a default database there are none.
        /// </summary>
        private Dictionary<string, string> Texts
        {
            get
            {
                if (texts == null)
                {
                    texts = new Dictionary<string, string>();
                    WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
                    if (wtdp != null)
                        using (WTDataSet wtds = wtdp.OpenDataset("SELECT [Object], Name, Caption FROM Translations WHERE Application=@Application;",
                            new string[] { "Application" }, new object[] { appCode }))
                            foreach (DataRow dr in wtds.GetRows())
                                texts[Key(WTDataProvider.GetFieldValueAsString(dr, "Object"), WTDataProvider.GetFieldValueAsString(dr, "Name"))] = WTDataProvider.GetFieldValueAsString(dr, "Caption");
                }
                return texts;
            }
        }
    }

    /// <summary>
    /// One text of a language.
    /// </summary>
    public class WTLanguageEntry
    {
        public string Caption { get; set; }
    }
}
