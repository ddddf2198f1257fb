using System.Collections.Generic;
using System.Data;

namespace GalviDex.Base
{
    /// <summary>
    /// The texts of one application code ("NC", "WTT", ...): the Translations rows of the default
    /// database with that Application, an empty Object and the message number as Name. One
    /// instance per code.
    /// </summary>
    public class WTLanguage
    {
        private static readonly Dictionary<string, WTLanguage> instances = new Dictionary<string, WTLanguage>();

        private readonly string appCode;
        private Dictionary<string, string> messages;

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
            string text;
            return Messages.TryGetValue(nr.ToString(), out text) ? text : "";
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
        private Dictionary<string, string> Messages
        {
            get
            {
                if (messages == null)
                {
                    messages = new Dictionary<string, string>();
                    WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
                    if (wtdp != null)
                        using (WTDataSet wtds = wtdp.OpenDataset("SELECT Name, Caption FROM Translations WHERE Application=@Application AND ([Object]='' OR [Object] IS NULL);",
                            new string[] { "Application" }, new object[] { appCode }))
                            foreach (DataRow dr in wtds.GetRows())
                                messages[WTDataProvider.GetFieldValueAsString(dr, "Name")] = WTDataProvider.GetFieldValueAsString(dr, "Caption");
                }
                return messages;
            }
        }
    }
}
