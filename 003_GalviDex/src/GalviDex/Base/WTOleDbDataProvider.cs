using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;

namespace GalviDex.Base
{
    /// <summary>
    /// An Access database (.mde/.mdb) through OleDb with the Jet provider. The ADO.NET factory is
    /// the one registered under the invariant name in the appSettings key OleDbProviderInvariantName,
    /// System.Data.OleDb when the key is absent.
    /// </summary>
    public class WTOleDbDataProvider : WTDataProvider
    {
        public const string ProviderInvariantNameKey = "OleDbProviderInvariantName";

        private const int LocalTable = 1, OdbcLinkedTable = 4, AccessLinkedTable = 6;

        public string DataSource { get; private set; }
        public string SystemDatabase { get; private set; }
        public string User { get; private set; }
        public string Password { get; private set; }

        public WTOleDbDataProvider(string dataSource, string systemDatabase, string user, string password)
            : base(DbProviderFactories.GetFactory(ConfigurationManager.AppSettings[ProviderInvariantNameKey] ?? "System.Data.OleDb"),
                   BuildConnectionString(dataSource, systemDatabase, user, password))
        {
            DataSource = dataSource;
            SystemDatabase = systemDatabase;
            User = user;
            Password = password;
        }

        private static string BuildConnectionString(string dataSource, string systemDatabase, string user, string password)
        {
            DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
            csb["Provider"] = "Microsoft.Jet.OLEDB.4.0";
            csb["Data Source"] = dataSource;
            if (!string.IsNullOrEmpty(user))
            {
                csb["User ID"] = user;
                csb["Password"] = password;
            }
            if (!string.IsNullOrEmpty(systemDatabase))
                csb["Jet OLEDB:System database"] = systemDatabase;
            return csb.ConnectionString;
        }

        /// <summary>
        /// Looks the table up in the front end's MSysObjects: an Access link gives a provider for
        /// the linked file (a relative path counts from this file's folder), an ODBC link one for
        /// its SQL Server database, a local table this provider. Without a workgroup file of its
        /// own the link uses this provider's.
        /// </summary>
        public override WTDataProvider GetInstanceForLink(string tableName, string systemDatabase)
        {
            using (WTDataSet link = OpenDataset("SELECT [Type], [Database], [Connect] FROM MSysObjects WHERE [Name] = @Name AND [Type] IN (1, 4, 6)",
                new QueryParametersDefinition("@Name", DbType.String, 255, tableName)))
            {
                if (link.IsEmpty())
                    throw new WTException("Table {0} was not found in {1}.", tableName, DataSource);
                switch (link.GetFieldValueAsInt("Type"))
                {
                    case AccessLinkedTable:
                        string linkedFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(DataSource)), link.GetFieldValueAsString("Database"));
                        return new WTOleDbDataProvider(linkedFile, systemDatabase ?? SystemDatabase, User, Password);
                    case OdbcLinkedTable:
                        return new WTMSSQLDataProvider(WTMSSQLDataProvider.ConnectionStringFromOdbc(link.GetFieldValueAsString("Connect")));
                    default:
                        return this;
                }
            }
        }
    }
}
