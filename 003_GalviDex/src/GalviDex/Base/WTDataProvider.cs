using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Datos.TALLANOR.Util;

namespace GalviDex.Base
{
    /// <summary>
    /// Access to one LanriNor database through ADO.NET. The subclasses pick the engine (Access
    /// files through OleDb, SQL Server through SqlClient); queries, commands and field reading are
    /// the same for both. Queries run on one shared connection, which the adapters open and close
    /// as needed unless OpenConnection keeps it open; GetConnection hands out a connection of its
    /// own, for transactions, which ReleaseConnection closes again.
    /// </summary>
    public abstract class WTDataProvider
    {
        private static WTDataProvider defaultInstance;

        private readonly DbProviderFactory factory;
        private DbConnection connection;
        private Version version;

        protected WTDataProvider(DbProviderFactory factory, string connectionString)
        {
            this.factory = factory;
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }

        #region instances
        /// <summary>
        /// The provider for a LanriNor Access file; systemDatabase is the Jet workgroup file, if
        /// any. With setAsDefault it also becomes what GetDefaultInstance returns.
        /// </summary>
        public static WTDataProvider GetInstance(string dataSource, string systemDatabase, string user, string password, bool setAsDefault)
        {
            WTDataProvider wtdp = new WTOleDbDataProvider(dataSource, systemDatabase, user, password);
            if (setAsDefault)
                defaultInstance = wtdp;
            return wtdp;
        }

        public static WTDataProvider GetDefaultInstance()
        {
            return defaultInstance;
        }

        /// <summary>
        /// The provider for the database that really holds the table: the one a front end links
        /// it to, or this one when the table is its own.
        /// </summary>
        public virtual WTDataProvider GetInstanceForLink(string tableName, string systemDatabase)
        {
            return this;
        }

        public WTGenericQueryProvider GetQuery
        {
            get { return WTGenericQueryProvider.GetInstance(this); }
        }
        #endregion

        #region version
        /// <summary>
        /// MainVersion.Version from the WTData table, read once.
        /// </summary>
        public Version Version
        {
            get
            {
                if (version == null)
                    using (WTDataSet wtds = OpenDataset("SELECT MainVersion, Version FROM WTData"))
                        version = new Version(wtds.GetFieldValueAsInt("MainVersion"), wtds.GetFieldValueAsInt("Version"));
                return version;
            }
        }

        /// <summary>
        /// The 2010 database format starts at major version 6.
        /// </summary>
        public bool IsWT2010AndAbove
        {
            get { return Version.Major >= 6; }
        }
        #endregion

        #region connections
        private DbConnection Connection
        {
            get
            {
                if (connection == null)
                    connection = CreateConnection();
                return connection;
            }
        }

        private DbConnection CreateConnection()
        {
            DbConnection dbc = factory.CreateConnection();
            dbc.ConnectionString = ConnectionString;
            return dbc;
        }

        public bool IsConnectionActive
        {
            get { return connection != null && connection.State == ConnectionState.Open; }
        }

        public void OpenConnection()
        {
            if (!IsConnectionActive)
                Connection.Open();
        }

        public void CloseConnection()
        {
            if (connection != null)
                connection.Close();
        }

        /// <summary>
        /// An open connection of its own; give it back with ReleaseConnection.
        /// </summary>
        public DbConnection GetConnection()
        {
            return GetConnection(true);
        }

        /// <summary>
        /// A connection of its own, opened when open is true; give it back with ReleaseConnection.
        /// </summary>
        public DbConnection GetConnection(bool open)
        {
            return GetConnection(open, false);
        }

        /// <summary>
        /// With shared the connection the queries use (which ReleaseConnection leaves alone),
        /// else one of its own; opened when open is true.
        /// </summary>
        public DbConnection GetConnection(bool open, bool shared)
        {
            DbConnection dbc = shared ? Connection : CreateConnection();
            if (open && dbc.State != ConnectionState.Open)
                dbc.Open();
            return dbc;
        }

        public void ReleaseConnection(DbConnection dbc)
        {
            if (dbc != connection)
                dbc.Dispose();
        }
        #endregion

        #region commands
        public DbCommand GetCommand(string sql)
        {
            return GetCommand(sql, Connection, null);
        }

        public DbCommand GetCommand(string sql, DbConnection dbc, DbTransaction transaction)
        {
            DbCommand cmd = factory.CreateCommand();
            cmd.CommandText = sql;
            cmd.Connection = dbc;
            cmd.Transaction = transaction;
            return cmd;
        }

        /// <summary>
        /// The names are given in the order the markers appear in the SQL: OleDb binds by position.
        /// </summary>
        public DbCommand GetCommand(string sql, string[] paramNames, object[] values)
        {
            DbCommand cmd = GetCommand(sql);
            for (int i = 0; i < paramNames.Length; i++)
            {
                DbParameter param = factory.CreateParameter();
                param.ParameterName = ParameterName(paramNames[i]);
                param.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(param);
            }
            return cmd;
        }

        public DbParameter GetDbParameter(string name, DbType dbType, int size, string sourceColumn)
        {
            DbParameter param = factory.CreateParameter();
            param.ParameterName = ParameterName(name);
            param.DbType = dbType;
            if (size > 0)
                param.Size = size;
            param.SourceColumn = sourceColumn;
            return param;
        }

        public DbParameter GetDbParameterOfDateTime(string name, DateTime value)
        {
            DbParameter param = GetDbParameter(name, DbType.DateTime, 0, null);
            param.Value = value;
            return param;
        }

        private DbParameter GetDbParameter(QueryParametersDefinition qpd)
        {
            DbParameter param = GetDbParameter(qpd.Name, qpd.DbType, qpd.Size, qpd.SourceColumn);
            param.Value = qpd.Value;
            return param;
        }

        private static string ParameterName(string name)
        {
            return name.StartsWith("@") ? name : "@" + name;
        }
        #endregion

        #region queries
        public WTDataSet OpenDataset(string sql)
        {
            return OpenDataset(GetCommand(sql));
        }

        public WTDataSet OpenDataset(string sql, params QueryParametersDefinition[] parameters)
        {
            DbCommand cmd = GetCommand(sql);
            foreach (QueryParametersDefinition qpd in parameters)
                cmd.Parameters.Add(GetDbParameter(qpd));
            return OpenDataset(cmd);
        }

        public WTDataSet OpenDataset(string sql, string[] paramNames, object[] values)
        {
            return OpenDataset(GetCommand(sql, paramNames, values));
        }

        public WTDataSet OpenDataset(DbCommand cmd)
        {
            if (cmd.Connection == null)
                cmd.Connection = Connection;
            DbDataAdapter adapter = factory.CreateDataAdapter();
            adapter.SelectCommand = cmd;
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            return new WTDataSet(ds, adapter);
        }

        public DataTable OpenDataTable(string sqlFormat, params object[] args)
        {
            return OpenDataset(string.Format(sqlFormat, args)).DefaultTable;
        }

        public int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(GetCommand(sql));
        }

        public int ExecuteNonQuery(string sql, string[] paramNames, object[] values)
        {
            return ExecuteNonQuery(GetCommand(sql, paramNames, values));
        }

        public int ExecuteNonQuery(DbCommand cmd)
        {
            return ExecuteNonQuery(cmd, Connection);
        }

        public int ExecuteNonQuery(DbCommand cmd, DbConnection dbc)
        {
            cmd.Connection = dbc;
            return (int)Execute(dbc, () => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// Runs the command inside the transaction and commits it when commit is true.
        /// </summary>
        public int ExecuteNonQuery(DbCommand cmd, DbConnection dbc, DbTransaction transaction, bool commit)
        {
            cmd.Connection = dbc;
            cmd.Transaction = transaction;
            int affected = cmd.ExecuteNonQuery();
            if (commit)
                transaction.Commit();
            return affected;
        }

        /// <summary>
        /// Runs on the shared connection when none is given, and inside the transaction when one
        /// is given (commit then commits it).
        /// </summary>
        public int ExecuteNonQuery(string sql, string[] paramNames, object[] values, DbConnection dbc, DbTransaction transaction, bool commit)
        {
            DbCommand cmd = GetCommand(sql, paramNames, values);
            if (dbc == null)
                return ExecuteNonQuery(cmd);
            if (transaction == null)
                return ExecuteNonQuery(cmd, dbc);
            return ExecuteNonQuery(cmd, dbc, transaction, commit);
        }

        public object ExecuteScalar(string sql)
        {
            return ExecuteScalar(sql, Connection);
        }

        public object ExecuteScalar(string sql, DbConnection dbc)
        {
            DbCommand cmd = GetCommand(sql, dbc, null);
            return Execute(dbc, () => cmd.ExecuteScalar());
        }

        /// <summary>
        /// Opens a closed connection for the call and closes it again afterwards.
        /// </summary>
        private static object Execute(DbConnection dbc, Func<object> call)
        {
            bool wasOpen = dbc.State == ConnectionState.Open;
            if (!wasOpen)
                dbc.Open();
            try
            {
                return call();
            }
            finally
            {
                if (!wasOpen)
                    dbc.Close();
            }
        }

        /// <summary>
        /// The kinds of objects the database's schema lists.
        /// </summary>
        public enum DbSchemaTarget
        {
            Tables,
            Views
        }

        /// <summary>
        /// Whether the database holds a table (Tables: a real one, no view) or a view of that
        /// name, in the schema given (null: any).
        /// </summary>
        public bool TableMetaExists(string name, DbSchemaTarget target, string schema)
        {
            DataTable objects = (DataTable)Execute(Connection, () => Connection.GetSchema(target.ToString(), new[] { null, schema, name }));
            return objects.Rows.Cast<DataRow>().Any(dr => target == DbSchemaTarget.Views
                || !objects.Columns.Contains("TABLE_TYPE") || !Convert.ToString(dr["TABLE_TYPE"]).Contains("VIEW"));
        }

        /// <summary>
        /// Creates the view of that name on the query, in place of one there is already.
        /// </summary>
        public void CreateView(string name, string sql)
        {
            if (TableMetaExists(name, DbSchemaTarget.Views, null))
                ExecuteNonQuery(string.Format("DROP VIEW {0}", name));
            ExecuteNonQuery(string.Format("CREATE VIEW {0} AS {1}", name, sql));
        }

        /// <summary>
        /// Names of the table's columns for which the filter is true.
        /// </summary>
        public List<string> GetColumnsByType(string tableName, Func<DataColumn, bool> filter)
        {
            using (WTDataSet wtds = OpenDataset(string.Format("SELECT * FROM {0} WHERE 1=0", tableName)))
                return wtds.DefaultTable.Columns.Cast<DataColumn>().Where(filter).Select(dc => dc.ColumnName).ToList();
        }
        #endregion

        #region field values
        public static DataTable GetTable(WTDataSet wtds)
        {
            return wtds.DefaultTable;
        }

        /// <summary>
        /// The field of the first row of the first table; null when there is no row or the value
        /// is DBNull.
        /// </summary>
        public static object GetFieldValue(DataSet ds, string fieldName)
        {
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            object value = ds.Tables[0].Rows[0][fieldName];
            return value == DBNull.Value ? null : value;
        }

        public static string GetFieldValueAsString(DataSet ds, string fieldName)
        {
            return Convert.ToString(GetFieldValue(ds, fieldName));
        }

        private static object GetFieldValue(DataRow dr, string fieldName)
        {
            return dr.IsNull(fieldName) ? null : dr[fieldName];
        }

        public static string GetFieldValueAsString(DataRow dr, string fieldName)
        {
            return Convert.ToString(GetFieldValue(dr, fieldName));
        }

        public static int GetFieldValueAsInt(DataRow dr, string fieldName)
        {
            return Convert.ToInt32(GetFieldValue(dr, fieldName));
        }

        public static int? GetFieldValueAsNullableInt(DataRow dr, string fieldName)
        {
            object value = GetFieldValue(dr, fieldName);
            return value == null ? (int?)null : Convert.ToInt32(value);
        }

        public static long GetFieldValueAsLong(DataRow dr, string fieldName)
        {
            return Convert.ToInt64(GetFieldValue(dr, fieldName));
        }

        public static short GetFieldValueAsShort(DataRow dr, string fieldName)
        {
            return Convert.ToInt16(GetFieldValue(dr, fieldName));
        }

        public static float GetFieldValueAsFloat(DataRow dr, string fieldName)
        {
            return Convert.ToSingle(GetFieldValue(dr, fieldName));
        }

        public static bool GetFieldValueAsBool(DataRow dr, string fieldName)
        {
            return Convert.ToBoolean(GetFieldValue(dr, fieldName));
        }

        /// <summary>
        /// DBNull gives DateTime.MinValue.
        /// </summary>
        public static DateTime GetFieldValueAsDateTime(DataRow dr, string fieldName)
        {
            return Convert.ToDateTime(GetFieldValue(dr, fieldName));
        }

        /// <summary>
        /// The bytes of a binary (OLE object, BLOB) field; null when it is DBNull.
        /// </summary>
        public static byte[] GetFieldValueAsByteArray(DataRow dr, string fieldName)
        {
            return (byte[])GetFieldValue(dr, fieldName);
        }
        #endregion
    }
}
