using System;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// A user of LanriNor (AppUsers), with the roles linked to it.
    /// </summary>
    [DBTable("AppUsers", KeyName = "AppUserId")]
    public class AppUser : WTEntity
    {
        private AppUserRoles _AppUserRoles;

        [DBFieldLong(Autonumber = true)]
        public long AppUserId
        {
            get { return Nr; }
            set { Nr = value; }
        }

        [DBFieldString]
        public string Name { get; set; }

        /// <summary>
        /// The user's roles, read on first use.
        /// </summary>
        public AppUserRoles AppUserRoles
        {
            get
            {
                if (_AppUserRoles == null)
                {
                    _AppUserRoles = new AppUserRoles(WTDP, NrAsInt);
                    _AppUserRoles.Load();
                }
                return _AppUserRoles;
            }
        }

        public AppUser() { }

        public AppUser(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        /// <summary>
        /// The user of that name; a user that does not exist is reported with the application's
        /// message UserNotFound.
        /// </summary>
        public static AppUser GetUserByName(WTDataProvider wtdp, string name)
        {
            using (WTDataSet wtds = wtdp.OpenDataset("SELECT AppUserId FROM AppUsers WHERE Name=@Name;", new string[] { "@Name" }, new object[] { name }))
            {
                if (wtds.IsEmpty())
                    throw new WTRecordNotFoundException(string.Format(WTApplication.WTLang.GetMsg((int)MsgIds.UserNotFound), name));
                AppUser user = new AppUser(wtdp, wtds.GetFieldValueAsLong("AppUserId"));
                user.FillData(false);
                return user;
            }
        }
    }

    /// <summary>
    /// A role that users hold (AppUserRoles).
    /// </summary>
    [DBTable("AppUserRoles", KeyName = "UserRoleId")]
    public class AppUserRole : WTEntity
    {
        [DBFieldLong(Autonumber = true)]
        public long UserRoleId
        {
            get { return Nr; }
            set { Nr = value; }
        }

        [DBFieldString]
        public string UserRole { get; set; }
    }

    /// <summary>
    /// A right that roles grant (AppUserRights).
    /// </summary>
    [DBTable("AppUserRights", KeyName = "AppRightId")]
    public class AppUserRight : WTEntity
    {
        [DBFieldLong(Autonumber = true)]
        public long AppRightId
        {
            get { return Nr; }
            set { Nr = value; }
        }
    }

    /// <summary>
    /// Roles that belong to the parent given by ParentId; the subclasses say which parent.
    /// </summary>
    public class AppRoles : ForeignEntitiesList<AppUserRole>
    {
        public AppRoles(WTDataProvider wtdp, int parentId) : base(wtdp, parentId) { }
    }
}
