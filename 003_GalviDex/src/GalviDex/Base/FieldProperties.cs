using System;
using System.Data;
using System.Data.Common;

namespace GalviDex.Base
{
    /// <summary>
    /// A table column as the database describes it.
    /// </summary>
    public class FieldProperties
    {
        /// <summary>
        /// The most characters (bytes) the column holds.
        /// </summary>
        public int ColumnSize { get; private set; }

        public FieldProperties(WTDataProvider wtdp, string tableName, string columnName)
        {
            DbConnection dbc = wtdp.GetConnection();
            try
            {
                DbCommand cmd = wtdp.GetCommand(string.Format("SELECT {0} FROM {1} WHERE 1=0", columnName, tableName), dbc, null);
                using (DbDataReader reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                    ColumnSize = Convert.ToInt32(reader.GetSchemaTable().Rows[0]["ColumnSize"]);
            }
            finally
            {
                wtdp.ReleaseConnection(dbc);
            }
        }
    }
}
