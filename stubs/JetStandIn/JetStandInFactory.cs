// Stand-in for the Jet/ACE OLE DB engine (Access databases) on a machine without it: the provider
// factory that DbProviderFactories hands out for the invariant name registered in the .config.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace JetStandIn
{
    public sealed class JetStandInFactory : DbProviderFactory
    {
        public static readonly JetStandInFactory Instance = new JetStandInFactory();

        public override DbConnection CreateConnection() { return new JetConnection(); }

        public override DbCommand CreateCommand() { return new JetCommand(); }

        /// <summary>Parameters are bound by position, as with OleDb; their names are not used.</summary>
        public override DbParameter CreateParameter() { return new SqliteParameter(); }

        public override DbDataAdapter CreateDataAdapter() { return new JetDataAdapter(); }
    }

    /// <summary>Fills through the command's reader, so it gets the Jet column types.</summary>
    public sealed class JetDataAdapter : DbDataAdapter
    {
    }
}
