/*
 * Holds the rights linked to one parent role, ParentId, loaded by joining AppUserRoles,
 * AppRoleRightLinks and AppUserRights. Adding and removing change only the AppRoleRightLinks rows
 * alongside the in-memory list, never the AppUserRights rows themselves.
 */
namespace Datos.ZendaVia.WTEntities
{
    public class AppUserRights : ForeignEntitiesList<AppUserRight>
    {
        public AppUserRights(Datos.TALLANOR.Util.WTDataProvider wtdp, int roleId) : base(wtdp, roleId)
        {
        }

        protected override string GetQuery()
        {
            return "SELECT AppUserRights.* FROM AppUserRoles INNER JOIN (AppUserRights INNER JOIN AppRoleRightLinks ON AppUserRights.AppRightId = AppRoleRightLinks.AppRightId) ON AppUserRoles.UserRoleId = AppRoleRightLinks.UserRoleId WHERE (AppUserRoles.UserRoleId=" + ParentId + ");";
        }

        public override void DBAdd(AppUserRight right)
        {
            // DBAdd updates the list before the insert runs, while DBRemove deletes the link first
            // and DBRemoveAll clears the list first.
            Add(right);
            WTDP.ExecuteNonQuery("INSERT INTO AppRoleRightLinks (UserRoleId, AppRightId) VALUES (@UserRoleId, @AppRightId);", new string[] { "@UserRoleId", "@AppRightId" }, new object[] { ParentId, right.Nr }, (System.Data.Common.DbConnection)null, (System.Data.Common.DbTransaction)null, false);
        }

        public override void DBRemove(AppUserRight right)
        {
            WTDP.ExecuteNonQuery("DELETE FROM AppRoleRightLinks WHERE UserRoleId=@UserRoleId AND AppRightId=@AppRightId;", new string[] { "@UserRoleId", "@AppRightId" }, new object[] { ParentId, right.Nr }, (System.Data.Common.DbConnection)null, (System.Data.Common.DbTransaction)null, false);
            Remove(right);
        }

        public override void DBRemoveAll()
        {
            Clear();
            WTDP.ExecuteNonQuery("DELETE FROM AppRoleRightLinks WHERE UserRoleId=@UserRoleId;", new string[] { "@UserRoleId" }, new object[] { ParentId }, (System.Data.Common.DbConnection)null, (System.Data.Common.DbTransaction)null, false);
        }
    }
}
