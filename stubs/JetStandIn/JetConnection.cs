// Stand-in for the Jet/ACE OLE DB engine (Access databases) on a machine without it: a connection
// to an Access file is a connection to the SQLite file of the same name.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace JetStandIn
{
    public sealed class JetConnection : DbConnection
    {
        private string connectionString = "";
        internal SqliteConnection Inner;
        internal JetTransaction PendingTransaction;

        /// <summary>An OleDb connection string; only Data Source is used.</summary>
        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public override string DataSource
        {
            get
            {
                object dataSource;
                return new DbConnectionStringBuilder { ConnectionString = connectionString }.TryGetValue("Data Source", out dataSource) ? (string)dataSource : "";
            }
        }

        public override string Database { get { return ""; } }

        /// <summary>
        /// On a closed connection this gives an empty string, where OleDbConnection throws
        /// InvalidOperationException.
        /// </summary>
        public override string ServerVersion { get { return Inner == null ? "" : Inner.ServerVersion; } }

        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

        /// <summary>Like Jet, refuses a missing file instead of creating one.</summary>
        public override void Open()
        {
            if (Inner != null)
                throw new InvalidOperationException("The connection is already open.");
            SqliteConnection inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DataSource, FailIfMissing = true }.ConnectionString);
            inner.Open();
            Inner = inner;
        }

        /// <summary>A pending transaction is rolled back.</summary>
        public override void Close()
        {
            PendingTransaction = null;
            if (Inner != null)
                Inner.Dispose();
            Inner = null;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null)
                throw new InvalidOperationException("BeginTransaction requires an open connection.");
            PendingTransaction = new JetTransaction(this, isolationLevel == IsolationLevel.Unspecified ? Inner.BeginTransaction() : Inner.BeginTransaction(isolationLevel));
            return PendingTransaction;
        }

        protected override DbCommand CreateDbCommand()
        {
            return new JetCommand { Connection = this };
        }

        /// <summary>
        /// The Tables (TABLE_TYPE "TABLE" or "VIEW") and Views collections as OleDb gives them, from
        /// the SQLite catalogue; restrictions are catalog, schema, name (and type for Tables).
        /// </summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            // Only these two collections are answered; OleDbConnection also gives others, such as
            // Columns and Indexes.
            if (collectionName != "Tables" && collectionName != "Views")
                throw new NotSupportedException("Schema collection " + collectionName);
            DataTable objects = new DataTable(collectionName);
            // The rows carry only these four columns, fewer than the Tables and Views collections
            // of OleDb.
            foreach (string column in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
                objects.Columns.Add(column);
            // Only the name restriction, the third value, is applied here; catalog, schema and
            // table-type restrictions are ignored.
            string name = restrictionValues != null && restrictionValues.Length > 2 ? restrictionValues[2] : null;
            using (SqliteCommand cmd = new SqliteCommand("SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%'", Inner))
            using (SqliteDataReader reader = cmd.ExecuteReader())
                while (reader.Read())
                {
                    string type = reader.GetString(1) == "view" ? "VIEW" : "TABLE";
                    if ((name == null || string.Equals(name, reader.GetString(0), StringComparison.OrdinalIgnoreCase)) && (collectionName == "Tables" || type == "VIEW"))
                        objects.Rows.Add(null, null, reader.GetString(0), type);
                }
            return objects;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }

    public sealed class JetTransaction : DbTransaction
    {
        private readonly JetConnection connection;
        internal readonly SqliteTransaction Inner;

        internal JetTransaction(JetConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            Inner.Commit();
            connection.PendingTransaction = null;
        }

        public override void Rollback()
        {
            Inner.Rollback();
            connection.PendingTransaction = null;
        }

        /// <summary>A transaction disposed before Commit is rolled back.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && connection.PendingTransaction == this)
                Rollback();
            base.Dispose(disposing);
        }
    }
}
