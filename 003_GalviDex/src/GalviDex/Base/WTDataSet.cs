using System;
using System.Data;
using System.Data.Common;

namespace GalviDex.Base
{
    /// <summary>
    /// The result of a query: the filled DataSet and the adapter that filled it. The field getters
    /// read the first row of the first table; no row or DBNull gives null, 0, "" or false.
    /// </summary>
    public class WTDataSet : IDisposable
    {
        public DataSet DataSet { get; private set; }

        public DbDataAdapter DataAdapter { get; private set; }

        public WTDataSet(DataSet dataSet, DbDataAdapter dataAdapter)
        {
            DataSet = dataSet;
            DataAdapter = dataAdapter;
        }

        public DataTable DefaultTable { get { return DataSet.Tables[0]; } }

        public DataTable GetDefaultTable()
        {
            return DefaultTable;
        }

        public DataRowCollection GetRows()
        {
            return DefaultTable.Rows;
        }

        public bool IsEmpty()
        {
            return DefaultTable.Rows.Count == 0;
        }

        public object GetFieldValue(string fieldName)
        {
            return WTDataProvider.GetFieldValue(DataSet, fieldName);
        }

        public int GetFieldValueAsInt(string fieldName)
        {
            return Convert.ToInt32(GetFieldValue(fieldName));
        }

        public long GetFieldValueAsLong(string fieldName)
        {
            return Convert.ToInt64(GetFieldValue(fieldName));
        }

        public float GetFieldValueAsFloat(string fieldName)
        {
            return Convert.ToSingle(GetFieldValue(fieldName));
        }

        public bool GetFieldValueAsBool(string fieldName)
        {
            return Convert.ToBoolean(GetFieldValue(fieldName));
        }

        public string GetFieldValueAsString(string fieldName)
        {
            return Convert.ToString(GetFieldValue(fieldName));
        }

        public DateTime GetFieldValueAsDateTime(string fieldName)
        {
            return Convert.ToDateTime(GetFieldValue(fieldName));
        }

        /// <summary>
        /// Disposes the data; the adapter's commands may be an entity's and stay usable.
        /// </summary>
        public void Dispose()
        {
            DataSet.Dispose();
        }
    }
}
