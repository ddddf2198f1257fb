using System;
using System.Data.Common;
using GalviDex.Base;

/*
 *  The DataBoundObjects, which descend from WTID and use its InsertCommand, must have default constructor
 *  with implied allocation of WTDataProvider instance (like in descendant classes in the bottom of this file).
 *  Desired WTDataProvider instance can be changed afterwards.
 */

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Base for temporary report rows. Each row is tagged with the session WTGUID and with the
    /// insert time PTS, so cleanup can run per session or by age.
    /// </summary>
    public abstract class WTID : WTDataBoundWithNoAutoKey
    {
        /// <summary>
        /// The GUID is taken from TempSettings when the object is built. A later change to the
        /// setting does not reach objects that already exist.
        /// </summary>
        public WTID() : base()
        {
            WTGUID = TempSettings.GetInstance().WTGUID;
        }

        [DBFieldString]
        public string WTGUID { get; set; }

        [DBFieldDateTime]
        public DateTime PTS { get; set; }

        /// <summary>
        /// PTS is stamped just before the insert, so the 24-hour cleanup measures age from insert
        /// time.
        /// </summary>
        public override long DBInsert()
        {
            PTS = DateTime.Now;
            return base.DBInsert();
        }

        /// <summary>
        /// Override DBInsert to return 'affected' value in its out parameter.
        /// 
        /// Relies on base.AssignValuesToInsertParameters to assign values to the parameters of 
        /// the InsertCommand. All because Common.DbCommand.Parameters being not accessible in the 
        /// scope of this class (DB-technology agnostic). Though, forcing Non-Query execution, unlike 
        /// in implementation in the base class.
        /// </summary>
        /// <param name="affected"></param>
        /// <returns></returns>
        public override long DBInsert(out int affected)
        {
            // Uses its own connection and transaction and runs the insert as a non-query. The
            // returned value is the affected row count, not a key.
            DbConnection conn = WTDP.GetConnection(true, false);
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                AssignValuesToInsertParameters();
                affected = WTDP.ExecuteNonQuery(InsertCommand, conn, tran, true);
            }
            finally
            {
                // Releasing the connection also rolls back a transaction that was not committed.
                WTDP.ReleaseConnection(conn);
            }
            return affected;
        }

        /// <summary>
        /// Deletes this session's rows first, then rows older than 24 hours from any session.
        /// </summary>
        public override void DBDeleteAll()
        {
            WTID.DBDeleteAllByGUID(WTDP, TableName, WTGUID);
            DBDeleteAllByOldTimeStamp(WTDP, TableName);
        }

        private static void DBDeleteAllByGUID(WTDataProvider wtdp, string tableName, string guid)
        {
            // The table name is inserted into the SQL text, so it must come from entity metadata
            // and never from user input.
            DbCommand cmd = wtdp.GetCommand(string.Format("DELETE  FROM {0} WHERE WTGUID = @WTGUID;", tableName));
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = "@WTGUID";
            // A null GUID becomes "" so the parameter is never DBNull.
            p.Value = guid ?? "";
            cmd.Parameters.Add(p);
            wtdp.ExecuteNonQuery(cmd);
        }

        public static void ClearAllByWTGUID(WTDataProvider wtdp)
        {
            WTID.DBDeleteAllByGUID(wtdp, "WTDIDList", TempSettings.GetInstance().WTGUID);
            WTID.DBDeleteAllByGUID(wtdp, "WTDNCTextFile", TempSettings.GetInstance().WTGUID);
        }

        public static void ClearAllByOldTimeStamp(WTDataProvider wtdp)
        {
            DBDeleteAllByOldTimeStamp(wtdp, "WTDIDList");
            DBDeleteAllByOldTimeStamp(wtdp, "WTDNCTextFile");
        }

        /// <summary>
        /// Clears records inserted earlier than 24 hours from the specified tables.
        /// </summary>
        /// <param name="wtdp">WTDataProvider instance</param>
        /// <param name="tableName">Name of the table with WTID-bound records</param>
        public static void DBDeleteAllByOldTimeStamp(WTDataProvider wtdp, string tableName)
        {
            DbCommand cmd = wtdp.GetCommand(string.Format("DELETE FROM {0} WHERE PTS < @OldPTS;", tableName));
            // The cutoff is the local time 24 hours ago, matching how PTS is stamped in DBInsert.
            DbParameter p = wtdp.GetDbParameterOfDateTime("@OldPTS", DateTime.Now.AddHours(-24));
            cmd.Parameters.Add(p);
            wtdp.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Supot the legacy WT-applications with the compatibility views on WTDIDListEntry and WTDNCTextFile tables
        /// </summary>
        /// <param name="WTDP">WTDataProvider instance</param>
        public static void CreateCompatibilityViews(WTDataProvider WTDP)
        {
            // Real tables left under the old names are dropped so that views with the same names
            // can take their place.
            if (!WTDP.IsConnectionActive) { WTDP.OpenConnection(); }
            if(WTDP.TableMetaExists("IDList", WTDataProvider.DbSchemaTarget.Tables, null))
            {
                WTDP.ExecuteNonQuery("DROP TABLE IDList");
            }
            // The GUID is fixed into the view text, so the views only show the current session's
            // rows. They must be rebuilt if the GUID changes.
            WTDP.CreateView("IDList", string.Format("SELECT ID, Param1 FROM WTDIDList WHERE WTGUID = '{0}'",  TempSettings.GetInstance().WTGUID));
            if (WTDP.TableMetaExists("NCTextFile", WTDataProvider.DbSchemaTarget.Tables, null))
            {
                WTDP.ExecuteNonQuery("DROP TABLE NCTextFile");
            }
            WTDP.CreateView("NCTextFile", string.Format("SELECT Nr, TextLine FROM WTDNCTextFile WHERE WTGUID = '{0}'", TempSettings.GetInstance().WTGUID));
        }

    }

    /// <summary>
    /// One ID to be reported, stored in WTDIDList under the current GUID and user.
    /// </summary>
    [DBTable("WTDIDList", KeyName = "ID")]
    public class WTDIDListEntry : WTID
    {
        public WTDIDListEntry() : base() { }

        /// <summary>
        /// AppUserId comes from the logged-in user if there is one. Otherwise it is looked up by
        /// the user name in TempSettings, which needs a database round trip.
        /// </summary>
        public WTDIDListEntry(WTDataProvider _wtdp, long _activeNr)
        {
            this.WTDP = _wtdp;
            this.ID = _activeNr;
            if (ZendaViaApplication.appUser != null) 
                AppUserId = ZendaViaApplication.appUser.AppUserId;
            else
                AppUserId = AppUser.GetUserByName(WTDP, TempSettings.GetInstance().UserName).AppUserId;
        }

        [DBFieldLong]
        public long ID { get; set; }

        [DBFieldLong]
        public long AppUserId { get; set; }

        [DBFieldString]
        public string Param1 { get; set; }

        [DBFieldString]
        public string Param2 { get; set; }

        [DBFieldString]
        public string Param3 { get; set; }
    }

    /// <summary>
    /// One NC text line. Nr is numbered per GUID, not across the whole table.
    /// </summary>
    [DBTable("WTDNCTextFile", KeyName = "Nr")]
    public class WTDNCTextFileEntry : WTID
    {
        public WTDNCTextFileEntry(WTDataProvider _wtdp)
        {
            this.WTDP = _wtdp;
        }

        [DBFieldInt]
        public int Nr { get; set; }

        [DBFieldString]
        public string TextLine { get; set; }

        /// <summary>
        /// The key is set to the highest Nr for this GUID plus 1 before inserting. For example,
        /// existing rows 1..3 make the next row 4, and the first row of a GUID gets 1.
        /// </summary>
        public override long DBInsert()
        {
            this.SetFieldOrPropertyValueByName(GetKeyName(), 
                this.GetLastKey() + 1);
            return base.DBInsert();
        }

        protected override DbCommand GetLastKeyCommand()
        {
            DbCommand cmd = WTDP.GetCommand("SELECT Max(" + GetKeyName() +
                ") AS LastKey FROM " + this.GetTableName() +
                " WHERE WTGUID = @WTGUID;");
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = "@WTGUID";
            p.Value = this.WTGUID ?? "";
            cmd.Parameters.Add(p);
            return cmd;
        }
    }
}
