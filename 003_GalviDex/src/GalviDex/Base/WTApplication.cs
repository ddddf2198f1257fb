using System;

namespace GalviDex.Base
{
    /// <summary>
    /// The running application's database, language and user, for the classes that are not handed
    /// them.
    /// </summary>
    public class WTApplication
    {
        public static WTDataProvider WTDP { get; set; }

        public static WTLanguage WTLang { get; set; }

        /// <summary>
        /// Occurs when another user (by name) logs in; the value is the user's name.
        /// </summary>
        public static event EventHandler<ValueEventArgs<string>> AppUserChanged;

        /// <summary>
        /// Starts the application on the default database: its language is the texts of
        /// langAppId, the session's user the one named user.
        /// </summary>
        public static void Initialize(string user, string appId, string langAppId)
        {
            WTDP = WTDataProvider.GetDefaultInstance();
            WTLang = WTLanguage.GetInstance(langAppId, false);
            TempSettings settings = TempSettings.GetInstance();
            if (settings.UserName != user)
            {
                settings.UserName = user;
                EventHandler<ValueEventArgs<string>> handler = AppUserChanged;
                if (handler != null)
                    handler(null, new ValueEventArgs<string>(user));
            }
        }
    }

    /// <summary>
    /// Gives an application's own messages (ids of an enum) their texts where its language has
    /// none.
    /// </summary>
    public class WTLanguageHelper<T> where T : struct
    {
        private readonly WTLanguage wtl;

        public WTLanguageHelper(WTLanguage wtl)
        {
            this.wtl = wtl;
        }

        public void AddMsg(T id, string text)
        {
            wtl.AddMsg(Convert.ToInt32(id), text);
        }
    }
}
