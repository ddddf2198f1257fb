// Stand-in for the Jet/ACE OLE DB engine (Access databases) on a machine without it: results with
// Jet's names and types. SQLite's integers (Int64, also COUNT(*) and MAX()) come back as Int32, Jet's
// Long; SMALLINT (Jet's Integer), Yes/No (BIT), Single (REAL), Double (DOUBLE), Date/Time (DATETIME)
// and Text keep Mono.Data.Sqlite's short, bool, float, double, DateTime and string.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetStandIn
{
    public sealed class JetDataReader : DbDataReader
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader inner;

        internal JetDataReader(SqliteCommand command, SqliteDataReader inner)
        {
            this.command = command;
            this.inner = inner;
        }

        // SQLite names a column of a parenthesised join under a RIGHT JOIN "DMC:1" when the join
        // holds another DMC; Jet names it DMC.
        private static readonly Regex JoinSuffix = new Regex(@":\d+$");

        private static Type JetType(Type type)
        {
            // A TINYINT column that Mono.Data.Sqlite reads as byte also comes back as Int32 here,
            // where OleDb gives a Jet Byte field as Byte.
            return type == typeof(long) || type == typeof(byte) ? typeof(int) : type;
        }

        public override Type GetFieldType(int ordinal) { return JetType(inner.GetFieldType(ordinal)); }

        /// <summary>The value converted to the column's type when SQLite stored it otherwise.</summary>
        public override object GetValue(int ordinal)
        {
            object value = inner.GetValue(ordinal);
            Type type = GetFieldType(ordinal);
            if (value is long || value is byte)
                value = Convert.ToInt32(value, CultureInfo.InvariantCulture);
            if (value is DBNull || type == typeof(object) || type.IsInstanceOfType(value) || !(value is IConvertible))
                return value;
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override DataTable GetSchemaTable()
        {
            DataTable schema = inner.GetSchemaTable();
            if (schema != null)
                foreach (DataRow column in schema.Rows)
                {
                    column["ColumnName"] = GetName((int)column["ColumnOrdinal"]);
                    if (column["DataType"] is Type)
                        column["DataType"] = JetType((Type)column["DataType"]);
                }
            return schema;
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }

        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        /// <summary>
        /// These typed getters convert any convertible value. For example, GetInt32 on a Double
        /// column holding 2.5 gives 2 by Convert's rounding to even. OleDbDataReader performs no
        /// conversion and throws InvalidCastException.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }

        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }

        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }

        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }

        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }

        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }

        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }

        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }

        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }

        public override string GetString(int ordinal) { return (string)GetValue(ordinal); }

        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }

        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        /// <summary>
        /// This gives SQLite's declared column type, such as INTEGER, where OleDbDataReader gives
        /// OLE DB type names such as DBTYPE_I4.
        /// </summary>
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }

        public override string GetName(int ordinal) { return JoinSuffix.Replace(inner.GetName(ordinal), ""); }

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < FieldCount; i++)
                if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            throw new IndexOutOfRangeException(name);
        }

        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }

        public override int FieldCount { get { return inner.FieldCount; } }

        public override bool HasRows { get { return inner.HasRows; } }

        public override bool IsClosed { get { return inner.IsClosed; } }

        public override int RecordsAffected { get { return inner.RecordsAffected; } }

        public override int Depth { get { return inner.Depth; } }

        public override bool Read() { return inner.Read(); }

        public override bool NextResult() { return inner.NextResult(); }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        public override void Close()
        {
            inner.Close();
            command.Dispose();
        }
    }
}
