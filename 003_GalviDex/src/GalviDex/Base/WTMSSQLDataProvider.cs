using System;
using System.Data.Common;

namespace GalviDex.Base
{
    /// <summary>
    /// A LanriNor database on SQL Server, through SqlClient.
    /// </summary>
    public class WTMSSQLDataProvider : WTDataProvider
    {
        public WTMSSQLDataProvider(string connectionString)
            : base(DbProviderFactories.GetFactory("System.Data.SqlClient"), connectionString)
        {
        }

        /// <summary>
        /// Turns the ODBC connect string of an Access link ("ODBC;DRIVER=SQL Server;SERVER=s;
        /// DATABASE=d;UID=u;PWD=p" or with Trusted_Connection=Yes) into a SqlClient one.
        /// </summary>
        public static string ConnectionStringFromOdbc(string odbcConnect)
        {
            DbConnectionStringBuilder odbc = new DbConnectionStringBuilder();
            odbc.ConnectionString = odbcConnect.StartsWith("ODBC;", StringComparison.OrdinalIgnoreCase) ? odbcConnect.Substring(5) : odbcConnect;
            DbConnectionStringBuilder sql = new DbConnectionStringBuilder();
            sql["Data Source"] = odbc["SERVER"];
            if (odbc.ContainsKey("DATABASE"))
                sql["Initial Catalog"] = odbc["DATABASE"];
            if (odbc.ContainsKey("UID"))
            {
                sql["User ID"] = odbc["UID"];
                sql["Password"] = odbc.ContainsKey("PWD") ? odbc["PWD"] : "";
            }
            else
                sql["Integrated Security"] = "True";
            return sql.ConnectionString;
        }
    }
}
