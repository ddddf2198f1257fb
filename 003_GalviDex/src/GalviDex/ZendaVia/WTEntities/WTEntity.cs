/*
 * Base for numbered database entities. It holds the Nr key, builds select, count and first/min/max
 * queries from the table and key names, and loads records by number. Its insert runs the generated
 * insert command inside a transaction, reads the new key back on the same connection and stores it
 * in Nr. Deletes bind their key parameter from Nr. A generic helper keeps a related entity in a
 * reference owned by the caller and reloads it only when the requested ID changes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable(KeyName = "ID")]
    public abstract class WTEntity : WTDataBound
    {

        private long _Nr;

        /// <summary>
        /// Nr property baseclass, ist layoutabhängig
        /// </summary>
        [DBFieldLongAttribute("Nr", Selectable = false, Copyable = false)]
        public virtual long Nr
        {
            get { return _Nr; }
            set
            {
                _Nr = value;
            }
        }

        /// <summary>
        /// Int view of Nr: the getter throws OverflowException beyond the int range, and the setter
        /// widens the value to long.
        /// </summary>
        public int NrAsInt { get { return Convert.ToInt32(Nr); } set { Nr = value; } }

        public WTEntity() : base() { }

        public WTEntity(WTDataProvider _wtdp) : base(_wtdp)
        {
        }

        /// <summary>
        /// Sets only the number; nothing is loaded until FillData is called.
        /// </summary>
        public WTEntity(WTDataProvider _wtdp, long activeNr) : base(_wtdp)
        {
            Nr = activeNr;
        }

        public virtual void FillData(long nr, bool beQuiet)
        {
            Nr = nr;
            FillData(beQuiet);
        }

        [Obsolete("Moved to WTDataBoundMetaDescriptor")]
        public override string GetSelectQuery()
        {
            return $"SELECT {DBMeta.GetFieldsAsString("", false, false)} FROM {GetTableName()} WHERE (({GetKeyName()}=@{GetKeyName()})) ORDER BY {GetKeyName()};";
        }

        public override string GetSelectAllQuery()
        {
            return $"SELECT {GetKeyName()}, {DBMeta.GetFieldsAsString("", false, false)} FROM {GetTableName()} ORDER BY {GetKeyName()};";
        }

        public virtual bool RecordExists(int nr)
        {
            // The number is written into the SQL text. COUNT always returns one row, so the result
            // is true only when the count is above zero.
            var sqlSelect = $"SELECT COUNT({GetKeyName()}) AS cnt FROM {GetTableName()} WHERE (({GetKeyName()}={nr}));";
            using (var wtData = WTDP.OpenDataset(sqlSelect))
            {
                return wtData.GetFieldValueAsLong("cnt") > 0;
            }
        }
        public int GetFirstNr()
        {
            return GetFirstNr(WTDP, TableName, KeyName);
        }

        public static int GetFirstNr(WTDataProvider wtdp, string tableName, string keyName = "Nr")
        {
            // TOP 1 has no ORDER BY here, so it returns the first row the database yields, which
            // may differ from GetMinNr.
            return GetSomeNr(wtdp, "TOP 1 {0}", tableName, keyName);
        }

        public int GetMinNr()
        {
            return GetMinNr(WTDP, TableName, KeyName);
        }
        public static int GetMinNr(WTDataProvider wtdp, string tableName, string keyName = "Nr")
        {
            return GetSomeNr(wtdp, "MIN({0})", tableName, keyName);
        }

        public int GetMaxNr()
        {
            return GetMaxNr(WTDP, TableName, KeyName);
        }

        public static int GetMaxNr(WTDataProvider wtdp, string tableName, string keyName = "Nr")
        {
            return GetSomeNr(wtdp, "MAX({0})", tableName, keyName);
        }

        public static int GetSomeNr(WTDataProvider wtdp, string selectString, string tableName, string keyName = "Nr")
        {
            // selectString is a template whose {0} is replaced by the key column. For example,
            // "MAX({0})" with "Nr" and table Tools gives SELECT MAX(Nr) FROM Tools;.
            selectString = String.Format(selectString, keyName);
            var query = $"SELECT {selectString} FROM {tableName};";

            var result = wtdp.ExecuteScalar(query);
            // An empty table gives null for TOP 1 (no row) and DBNull for MIN and MAX; both raise
            // WTRecordNotFoundException. Convert.ToInt32 throws on keys beyond the int range.
            if (result == null || DBNull.Value == result)
            {
                throw new WTRecordNotFoundException($"No records is found in {tableName} table.");
            }
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Inserts a new record of the data bound object and stores the autoincremented value in property Nr.
        /// </summary>
        public override long DBInsert(out int affected)
        {
            var lastKey = 0;
            // Parameters are filled before the connection is taken. The key is then read back on
            // the same connection and transaction as the insert.
            AssignValuesToInsertParameters();
            DbConnection dbc = WTDP.GetConnection();
            DbTransaction transact = dbc.BeginTransaction();
            try
            {
                affected = WTDP.ExecuteNonQuery(InsertCommand, dbc, transact, false);
                // Changed becomes true only when the insert reported at least one row.
                Changed = affected > 0;
                lastKey = GetLastKey(null, true, dbc, transact, true);
            }
            catch (Exception)
            {
                // On failure the transaction is rolled back and the exception rethrown, leaving Nr
                // unchanged.
                transact.Rollback();
                throw;
            }
            finally
            {
                WTDP.ReleaseConnection(dbc);
            }
            // Nr is assigned only after success and after the connection has been released.
            Nr = lastKey;
            return lastKey;
        }

        protected override void AssignValuesToDeleteParameters()
        {
            // The parameter name is derived from the key column name, so the delete command must
            // use the same mapping.
            DeleteCommand.Parameters[WTDataBoundMetaDescriptor.FieldNameToParamName(GetKeyName())].Value = Nr;
        }

        public override string ToString()
        {
            return $"{GetType().Name}: Nr={Nr}";
        }

        /// <summary>
        /// A null or 0 id sets the caller's reference to null. Otherwise the cached entity is
        /// reused when its Nr equals id, and a new one is created and loaded when it does not. For
        /// example, id 5 with a cached Nr of 5 runs no query, while id 7 replaces the cache and
        /// calls FillData.
        /// </summary>
        public static T GetForeignRelation<T>(WTDataProvider wtdp, int? id, ref T entity) where T : WTEntity, new()
        {
            if (id.GetValueOrDefault() != 0)
            {
                if ((entity == null) || (entity.Nr != id))
                {
                    entity = new T
                    {
                        WTDP = wtdp,
                        Nr = id.Value
                    };
                    entity.FillData(false);
                }
            }
            else
            {
                entity = null;
            }
            return entity;
        }
    }
}
