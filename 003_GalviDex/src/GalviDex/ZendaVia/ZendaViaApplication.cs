/*
 * Holds application-wide static state: the current AppUser, with a change event, plus accessors to
 * the settings singletons. WTDIDListEntry reads appUser and falls back to a database lookup by
 * user name when it is null. Initialize runs the base initialization and then registers a message
 * text.
 */
using System;
using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.ZendaVia
{
    public class ZendaViaApplication : WTApplication
    {
        private static AppUser _appUser;
        private static WTLanguageHelper<MsgIds> WTLHelper;

        public static AppUser appUser 
        { 
            get { return _appUser; } 
            set 
            {
                // The event fires only when the reference changes; assigning the same user again
                // raises nothing. Subscribers receive a null sender.
                if (_appUser != value)
                {
                    _appUser = value;
                    OnAppUserChanged(new ValueEventArgs<AppUser>(value));
                }
            } 
        }

        /// <summary>
        /// Occurs when the user has changed
        /// 
        /// Implements safe to invoke multicast event pattern
        /// </summary>
        public new static event EventHandler<ValueEventArgs<AppUser>> AppUserChanged;
        private static void OnAppUserChanged(ValueEventArgs<AppUser> e)
        {
            // CompareExchange with null, null reads the delegate atomically into a local, so an
            // unsubscribe between the null check and the call cannot leave a null handler.
            var temp = System.Threading.Interlocked.CompareExchange(ref AppUserChanged, null, null);
            if (temp != null)
                temp(null, e);
        }

        public static AppUserSettings AppUserSettings 
        {
            get { return AppUserSettings.GetInstance(); } 
        }

        public static TempSettings TempSettings
        {
            get { return TempSettings.GetInstance(); }
        }

        public static AppUserSelections AppUserSelections 
        {
            get { return AppUserSelections.GetInstance(); }
        }

        public static void Initialize(string user, string appId, string langAppId)
        {
            WTApplication.Initialize(user, appId, langAppId);
            // The helper wraps WTLang as it stands after WTApplication.Initialize has run.
            WTLHelper = new WTLanguageHelper<MsgIds>(WTLang);
            // The {0} placeholder receives the user name when the message is formatted.
            WTLHelper.AddMsg(MsgIds.UserNotFound, "User {0} is not found.");

        }
    }
}
