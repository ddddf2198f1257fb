/*
 * Holds one query parameter and converts its value to the DbType once, in the constructor.
 * ConvertValue is internal static, so WTDataBound also uses it when it fills its command
 * parameters.
 */
using System;
using System.Data;
using System.Globalization;

namespace GalviDex.Base
{
    /// <summary>
    /// One parameter of a query: name (with or without '@'), type, size and value. The value is
    /// converted to the type here, so callers may pass a tool number as "12", 12L or (int?)12;
    /// null becomes DBNull.
    /// </summary>
    public class QueryParametersDefinition
    {
        public string Name;
        public DbType DbType;
        public int Size;
        public string SourceColumn;
        public object Value;

        /// <summary>
        /// Leaves SourceColumn null.
        /// </summary>
        public QueryParametersDefinition(string name, DbType dbType, int size, object value)
            : this(name, dbType, size, null, value)
        {
        }

        public QueryParametersDefinition(string name, DbType dbType, int size, string sourceColumn, object value)
        {
            Name = name;
            DbType = dbType;
            Size = size;
            SourceColumn = sourceColumn;
            // Because conversion runs here, a value that cannot be converted throws at
            // construction rather than when the command runs.
            Value = ConvertValue(value, dbType);
        }

        internal static object ConvertValue(object value, DbType dbType)
        {
            // Both null and DBNull become DBNull.Value, so the provider writes SQL NULL.
            if (value == null || value == DBNull.Value)
                return DBNull.Value;
            // With the invariant culture, "1.5" parses the same on every machine locale. For
            // example, "12" with Int32 gives 12. Convert throws FormatException,
            // InvalidCastException or OverflowException, for example when 70000 is converted to
            // Int16.
            CultureInfo ci = CultureInfo.InvariantCulture;
            switch (dbType)
            {
                case DbType.Int16: return Convert.ToInt16(value, ci);
                case DbType.Int32: return Convert.ToInt32(value, ci);
                case DbType.Int64: return Convert.ToInt64(value, ci);
                case DbType.Single: return Convert.ToSingle(value, ci);
                case DbType.Double: return Convert.ToDouble(value, ci);
                case DbType.Decimal:
                case DbType.Currency: return Convert.ToDecimal(value, ci);
                case DbType.Boolean: return Convert.ToBoolean(value, ci);
                case DbType.DateTime:
                case DbType.Date: return Convert.ToDateTime(value, ci);
                case DbType.String:
                case DbType.AnsiString: return Convert.ToString(value, ci);
                // Other types, such as Guid or Binary, are passed on unchanged.
                default: return value;
            }
        }
    }
}
