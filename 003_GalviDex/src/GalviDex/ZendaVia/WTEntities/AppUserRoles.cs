using System;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    // CLASSES

    /// <summary>
    /// The Entity 'AppUserRole' list of associated 'AppUser' objects. A specialized sub-class of «Entities{ForeignKeyEntityBase}».
    /// </summary>
    public class AppUserRoles : AppRoles
    {
        /// <summary>Constructs a new instance for the specified user. 
        /// The data are not been loaded (Count = 0); to load the data, call method «Load([foreignKeyEntityId])» or «{implicit}Fill()».</summary>
        /// <param name="userId">Id of the assigned user object.</param>
        /// <param name="wtdp">WTDataProvider instance that has already connected to the data server.</param>
        public AppUserRoles(WTDataProvider wtdp, int userId) : base(wtdp, userId) { }

        /// <summary>Returns the standard SELECT query for this container.
        /// The DataReader in the base class uses this query to retrieve the child data.</summary>
        /// <returns>The standard query for this container. Returns null if there is no standard query available.</returns>
        protected override string GetQuery()
        {
            // ParentId is concatenated into the SQL text rather than bound as a parameter; it is
            // an int, so only digits or a minus sign can reach the query.
            return "SELECT AppUserRoles.* FROM AppUsers INNER JOIN (AppUserRoles INNER JOIN AppUserRoleLinks ON "
                + "AppUserRoles.UserRoleId = AppUserRoleLinks.UserRoleId) ON AppUsers.AppUserId = "
                + "AppUserRoleLinks.AppUserId WHERE (AppUsers.AppUserId=" + ParentId + ")";
        }

        /// <summary>Persistently assigns a role object to this user. 
        /// First, adds it to the in-memory list; then inserts a row into the referential table AppUserRoleLinks.</summary>
        /// <param name="role">The role object to be assigned to this user.</param>
        public override void DBAdd(AppUserRole role)
        {
            // The list is updated before the insert, so if the INSERT throws, the in-memory list
            // already holds the role while the link table does not.
            Add(role);
            // Inserting a pair that already exists adds a second link row or fails, depending on
            // the table's keys; nothing here checks for duplicates first.
            WTDP.ExecuteNonQuery("INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (@AppUserId, @UserRoleId);",
                new[]{"@AppUserId", "@UserRoleId"}, new object[]{ParentId, role.Nr});
        }

        ///<summary>Persistently removes the link of this role to this user. 
        ///First, deletes the reference row in the db-table AppUserRoleLinks; if this succeeded, 
        ///then removes the role object from the  in-memory list.</summary>
        /// <param name="role">The role object to be unassigned from this user.</param>
        public override void DBRemove(AppUserRole role)
        {
            // The delete runs first, so a failing DELETE leaves the in-memory list unchanged.
            WTDP.ExecuteNonQuery("DELETE FROM AppUserRoleLinks WHERE AppUserId=@AppUserId AND UserRoleId=@UserRoleId;",
                new[]{"@AppUserId", "@UserRoleId"}, new object[]{ParentId, role.Nr});
            // Remove runs even when the DELETE matched zero rows, so the list and the table agree
            // afterwards either way.
            Remove(role);
        }

        ///<summary>Persistently removes all role objects from this user.
        ///First, clears the in-memory list; then deletes all referential keys in the db-table AppUserRoleLinks.</summary>
        public override void DBRemoveAll()
        {
            // The list is cleared before the DELETE, so a failing DELETE leaves an empty list
            // while the links remain in the table.
            Clear();
            WTDP.ExecuteNonQuery("DELETE FROM AppUserRoleLinks WHERE AppUserId=@AppUserId;", new[]{"@AppUserId"}, new object[]{ParentId});
        }

        public override string ToString()
        {
            // Joins the role names in alphabetical order, e.g. "Admin, Editor"; Aggregate without
            // a seed throws on an empty sequence, so Count is checked first and an empty list
            // gives "".
            return this.Count > 0 ? this.OrderBy(role => role.UserRole).Select(role => role.UserRole).Aggregate((current, next) => current + ", " + next) : "";
        }
    }

    /// <summary>
    /// Users that hold the role given by ParentId; the mirror of AppUserRoles, seen from the role's
    /// side of the same link table.
    /// </summary>
    public class AppUserRoleUsers : ForeignEntitiesList<AppUser>
    {
        /// <summary>
        /// ParentId 0 means no role is selected yet; Load with a role id fills the list.
        /// </summary>
        public AppUserRoleUsers(WTDataProvider wtdp) : base(wtdp, 0) { }
        public AppUserRoleUsers(WTDataProvider wtdp, int pId) : base(wtdp, pId) { }
        protected override string GetQuery()
        {
            // PHash is selected together with Id and Name, so every loaded AppUser carries its
            // stored hash.
            return "SELECT AppUsers.AppUserId, AppUsers.Name, AppUsers.PHash FROM AppUsers INNER JOIN AppUserRoleLinks ON "
                + "AppUsers.AppUserId = AppUserRoleLinks.AppUserId WHERE AppUserRoleLinks.UserRoleId = " + ParentId + " ORDER BY [Name]";
        }

        /// <summary>
        /// Same column pair as AppUserRoles.DBAdd, with the sides swapped: here the user is the
        /// child and ParentId is the role.
        /// </summary>
        public override void DBAdd(AppUser user)
        {
            Add(user);
            WTDP.ExecuteNonQuery("INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (@AppUserId, @UserRoleId);",
                new[]{"@AppUserId", "@UserRoleId"}, new object[]{user.Nr, ParentId});
        }

        public override void DBRemove(AppUser user)
        {
            WTDP.ExecuteNonQuery("DELETE FROM AppUserRoleLinks WHERE AppUserId=@AppUserId AND UserRoleId=@UserRoleId;",
                new[]{"@AppUserId", "@UserRoleId"}, new object[]{user.Nr, ParentId});
            Remove(user);
        }
    }

    /// <summary>
    /// Users that do NOT hold the role ParentId, used as the pool of candidates for assignment.
    /// </summary>
    public class AppUserRoleNILUsers : ForeignEntitiesList<AppUser>
    {
        public AppUserRoleNILUsers(WTDataProvider wtdp) : base(wtdp, 0) { }
        public AppUserRoleNILUsers(WTDataProvider wtdp, int pId) : base(wtdp, pId) { }
        protected override string GetQuery()
        {
            // NOT IN over a subquery yields no rows if the subquery returns a NULL AppUserId.
            return "SELECT AppUserId, Name, PHash FROM AppUsers WHERE AppUsers.AppUserId NOT IN "
                + "(SELECT AppUserRoleLinks.AppUserId FROM AppUserRoleLinks WHERE UserRoleId = " + ParentId + ") ORDER BY [Name]";
        }
    }

    /// <summary>
    /// Convert.ToInt32 throws an OverflowException for a roleId outside the int range.
    /// </summary>
    public class AppRoleUsers : ForeignEntitiesList<AppUserRole>
    {
        public AppRoleUsers(WTDataProvider wtdp, long roleId) : base(wtdp, Convert.ToInt32(roleId)) { }

        /// <summary>
        /// Drops every user link to this role; the list is cleared first, the same order as in
        /// AppUserRoles.DBRemoveAll.
        /// </summary>
        public override void DBRemoveAll()
        {
            Clear();
            WTDP.ExecuteNonQuery("DELETE FROM AppUserRoleLinks WHERE UserRoleId=@UserRoleId;", new[]{"@UserRoleId"}, new object[]{ParentId});
        }
    }

    /// <summary>The Entity 'AppUserRight' container class for the list of associated 'AppUserRight' objects. A specialized sub-class of «EntitiesBase».
    /// This applies the foreign key with the Id of a parent to implicitly load and/or update related children; see also base class.</summary>
    public class AppUserRights : ForeignEntitiesList<AppUserRight>
    {
        /// <summary>Constructs a new instance for the specified role. 
        /// The data are not been loaded (Count = 0); to load the data, call method «Load(roleId)» or «{implicit}Fill()».</summary>
        /// <param name="roleId">Id of the assigned role object.</param>
        /// <param name="wtdp">WTDataProvider instance that has already connected to the data server.</param>
        public AppUserRights(WTDataProvider wtdp, int roleId) : base(wtdp, roleId) { }

        /// <summary>Returns the standard SELECT query for this container.
        /// The DataReader in the base class uses this query to retrieve the child data.</summary>
        /// <returns>The standard query for this container. Returns null if there is no standard query available.</returns>
        protected override string GetQuery()
        {
            // As in AppUserRoles, the role id is concatenated into the SQL text; it is an int, not
            // a string.
            return "SELECT AppUserRights.* FROM AppUserRoles INNER JOIN (AppUserRights INNER JOIN AppRoleRightLinks ON "
                + "AppUserRights.AppRightId = AppRoleRightLinks.AppRightId) ON AppUserRoles.UserRoleId = "
                + "AppRoleRightLinks.UserRoleId WHERE (AppUserRoles.UserRoleId=" + ParentId + ");";
        }

        /// <summary>Adds a right object to this role's logical list (not executed in transaction, as in the base class method).
        /// First, adds it to the list; then inserts a db-row into a referential table to assign the right.</summary>
        /// <param name="right">The right object to be added to the list.</param>
        public override void DBAdd(AppUserRight right)
        {
            // Same order as AppUserRoles.DBAdd: a failing INSERT leaves the right in the list
            // only.
            Add(right);
            WTDP.ExecuteNonQuery("INSERT INTO AppRoleRightLinks (UserRoleId, AppRightId) VALUES (@UserRoleId, @AppRightId);",
                new[]{"@UserRoleId", "@AppRightId"}, new object[]{ParentId, right.Nr});
        }

        ///<summary>Removes a right object from this role's logical list (not executed in transaction, as in the base class method). 
        ///First, deletes the db-row in the referential table that assigns the right. 
        ///If this succeeded then removes it from this role.</summary>
        ///<param name="right">The right object to be removed from the list.</param>
        public override void DBRemove(AppUserRight right)
        {
            WTDP.ExecuteNonQuery("DELETE FROM AppRoleRightLinks WHERE UserRoleId=@UserRoleId AND AppRightId=@AppRightId;",
                new[]{"@UserRoleId", "@AppRightId"}, new object[]{ParentId, right.Nr});
            Remove(right);
        }

        ///<summary>Removes the assignment of all rights of this role (not executed in transaction, as in the base class method).
        ///First, clears this list of rights; then drops all rows containing references to this role.</summary>
        public override void DBRemoveAll()
        {
            // Clearing first means a failing DELETE leaves the list empty while the rows remain.
            Clear();
            WTDP.ExecuteNonQuery("DELETE FROM AppRoleRightLinks WHERE UserRoleId=@UserRoleId;", new[]{"@UserRoleId"}, new object[]{ParentId});
        }
    }
}
