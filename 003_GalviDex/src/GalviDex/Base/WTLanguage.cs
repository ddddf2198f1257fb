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

        /// <summary>
        /// The message text; "" when there is none.
        /// </summary>
        public string GetMsg(int nr)
        {
            return GetText("", nr.ToString());
        }

        /// <summary>
        /// The message text for a message box; "" when there is none.
        /// </summary>
        public string GetBoxMsg(int nr)
        {
            return GetMsg(nr);
        }

        /// <summary>
        /// The caption of the named control of an object (form); "" when there is none.
        /// </summary>
        public string GetText(string objectName, string name)
        {
            string text;
            return Texts.TryGetValue(objectName + "\n" + name, out text) ? text : "";
        }

        /// <summary>
        /// The message text, or fallback when there is none.
        /// </summary>
        public string GetMsgSafe(int nr, string fallback)
        {
            string text = GetMsg(nr);
            return text.Length > 0 ? text : fallback;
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
                                texts[WTDataProvider.GetFieldValueAsString(dr, "Object") + "\n" + WTDataProvider.GetFieldValueAsString(dr, "Name")] = WTDataProvider.GetFieldValueAsString(dr, "Caption");
                }
                return texts;
            }
        }
    }
}
