// Stand-in for the Jet/ACE OLE DB engine (Access databases) on a machine without it: a command in
// the Access SQL dialect, translated at execution into SQLite's and run there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetStandIn
{
    public sealed class JetCommand : DbCommand
    {
        // Quoted strings and [names] are kept; an @name outside them becomes a ? marker.
        private static readonly Regex Markers = new Regex(@"'[^']*'|\[[^\]]*\]|@\w+");
        private static readonly Regex UpdateSet = new Regex(@"^(\s*UPDATE\s.+?\sSET\s)(.+?)(\sWHERE\b.*)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex QualifiedTarget = new Regex(@"(^|,)(\s*)(?:\[[^\]]*\]|\w+)\.(?=(?:\[[^\]]*\]|\w+)\s*=)");
        private static readonly Regex SelectTop = new Regex(@"^\s*SELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
        // Tokens: a quoted string, a (qualified) name, white space, any other character.
        private static readonly Regex Token = new Regex(@"'[^']*'|(?:\[[^\]]*\]|\w+)(?:\.(?:\[[^\]]*\]|\w+))*|\s+|.", RegexOptions.Singleline);
        private static readonly Regex TableName = new Regex(@"\b(?:FROM|JOIN)[\s(]+(?:\[([^\]]*)\]|(\w+))", RegexOptions.IgnoreCase);

        private readonly JetParameterCollection parameters = new JetParameterCollection();
        private JetConnection connection;
        private string commandText = "";

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? ""; }
        }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public override bool DesignTimeVisible { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (JetConnection)value; }
        }

        protected override DbTransaction DbTransaction { get; set; }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        protected override DbParameter CreateDbParameter()
        {
            return new SqliteParameter();
        }

        public override void Prepare()
        {
        }

        public override void Cancel()
        {
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateSqliteCommand())
                return command.ExecuteNonQuery();
        }

        /// <summary>The first column of the first row, null without a row.</summary>
        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
                return reader.Read() ? reader.GetValue(0) : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand command = CreateSqliteCommand();
            return new JetDataReader(command, command.ExecuteReader(behavior));
        }

        /// <summary>
        /// The translated statement on the open connection, in its pending transaction (which,
        /// as with OleDb, the command must carry), with the parameters in collection order.
        /// </summary>
        private SqliteCommand CreateSqliteCommand()
        {
            if (connection == null || connection.Inner == null)
                throw new InvalidOperationException("The command requires an open connection.");
            if (Transaction != connection.PendingTransaction)
                throw new InvalidOperationException("The command's Transaction must be the connection's pending transaction.");
            SqliteCommand command = new SqliteCommand(Translate(commandText, connection.Inner), connection.Inner);
            command.CommandTimeout = CommandTimeout;
            if (connection.PendingTransaction != null)
                command.Transaction = connection.PendingTransaction.Inner;
            foreach (DbParameter p in parameters)
                command.Parameters.Add(new SqliteParameter { Value = JetValue(p) });
            return command;
        }

        /// <summary>
        /// Access SQL to SQLite: named markers to positional ones, no table name before SET
        /// targets, TOP n to LIMIT n, no trailing ';', Jet's text operators and Left(). Bracketed
        /// names and parenthesised (RIGHT) joins are SQLite's too.
        /// </summary>
        internal static string Translate(string sql, SqliteConnection db)
        {
            sql = Markers.Replace(sql, m => m.Value[0] == '@' ? "?" : m.Value).Trim().TrimEnd(';').TrimEnd();
            sql = TextOperators(sql, db);
            Match update = UpdateSet.Match(sql);
            if (update.Success)
                sql = update.Groups[1].Value + QualifiedTarget.Replace(update.Groups[2].Value, "$1$2") + update.Groups[3].Value;
            Match top = SelectTop.Match(sql);
            if (top.Success)
                sql = "SELECT " + top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            return sql;
        }

        /// <summary>
        /// Jet joins text with &amp; (SQLite with ||; its &amp; is a bitwise and, and || gives NULL where
        /// Jet's &amp; takes Null as ""), and with + when all operands are text: a chain a + b + ... of
        /// string literals and TEXT columns of the tables the statement names, with no other
        /// arithmetic next to it, is joined with || (a Null in it gives Null both ways); any other +
        /// stays an addition. Left(s, n) is substr(s, 1, n).
        /// </summary>
        private static string TextOperators(string sql, SqliteConnection db)
        {
            const string arithmetic = "+-*/\\^";
            List<string> t = Token.Matches(sql).Cast<Match>().Select(m => m.Value).ToList();
            Dictionary<string, bool> textColumns = null;
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i] == "&")
                    t[i] = "||";
                else if (t[i].Equals("Left", StringComparison.OrdinalIgnoreCase) && Next(t, i) < t.Count && t[Next(t, i)] == "(")
                {
                    t[i] = "substr";
                    for (int j = Next(t, i) + 1, depth = 1; j < t.Count && depth > 0; j++)
                        if (t[j] == "(") depth++;
                        else if (t[j] == ")") depth--;
                        else if (t[j] == "," && depth == 1) { t[j] = ", 1,"; break; }
                }
                else if (t[i] == "+")
                {
                    List<int> operands = new List<int> { Prev(t, i) }, plus = new List<int>();
                    int k = i;
                    for (; k < t.Count && t[k] == "+"; k = Next(t, operands.Last()))
                    {
                        plus.Add(k);
                        operands.Add(Next(t, k));
                    }
                    int before = Prev(t, operands[0]);
                    bool text = (before < 0 || !arithmetic.Contains(t[before])) && (k >= t.Count || !arithmetic.Contains(t[k]) && t[k] != "(");
                    foreach (int o in operands)
                    {
                        bool isText = o >= 0 && o < t.Count && t[o][0] == '\'';
                        if (text && !isText && o >= 0 && o < t.Count && (char.IsLetter(t[o][0]) || t[o][0] == '['))
                            (textColumns ?? (textColumns = TextColumns(sql, db))).TryGetValue(t[o].Substring(t[o].LastIndexOf('.') + 1).Trim('[', ']'), out isText);
                        text = text && isText;
                    }
                    if (text)
                        plus.ForEach(p => t[p] = "||");
                    i = k - 1;
                }
            }
            return string.Concat(t);
        }

        private static int Prev(List<string> t, int i)
        {
            do i--; while (i >= 0 && t[i].Trim().Length == 0);
            return i;
        }

        private static int Next(List<string> t, int i)
        {
            do i++; while (i < t.Count && t[i].Trim().Length == 0);
            return i;
        }

        /// <summary>The columns of the tables the statement names: true for one that is TEXT in all of them.</summary>
        private static Dictionary<string, bool> TextColumns(string sql, SqliteConnection db)
        {
            Dictionary<string, bool> text = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (Match table in TableName.Matches(sql))
                using (SqliteCommand info = new SqliteCommand("PRAGMA table_info([" + table.Groups[1].Value + table.Groups[2].Value + "])", db))
                using (SqliteDataReader r = info.ExecuteReader())
                    while (r.Read())
                    {
                        bool before;
                        text[r.GetString(1)] = (!text.TryGetValue(r.GetString(1), out before) || before) && r.GetString(2).Equals("TEXT", StringComparison.OrdinalIgnoreCase);
                    }
            return text;
        }

        /// <summary>
        /// The value as the parameter's type takes it (a string for an Int32 parameter gives a
        /// number); Yes/No values are -1 and 0.
        /// </summary>
        private static object JetValue(DbParameter p)
        {
            object value = p.Value;
            if (value == null || value is DBNull)
                return DBNull.Value;
            if (value is bool)
                return (bool)value ? -1 : 0;
            CultureInfo ic = CultureInfo.InvariantCulture;
            switch (p.DbType)
            {
                case DbType.Boolean:
                    return Convert.ToBoolean(value, ic) ? -1 : 0;
                case DbType.Byte:
                case DbType.SByte:
                case DbType.Int16:
                case DbType.Int32:
                case DbType.Int64:
                case DbType.UInt16:
                case DbType.UInt32:
                case DbType.UInt64:
                    return Convert.ToInt64(value, ic);
                case DbType.Single:
                case DbType.Double:
                case DbType.Decimal:
                case DbType.Currency:
                case DbType.VarNumeric:
                    return Convert.ToDouble(value, ic);
                case DbType.String:
                case DbType.AnsiString:
                case DbType.StringFixedLength:
                case DbType.AnsiStringFixedLength:
                    return Convert.ToString(value, ic);
                case DbType.Date:
                case DbType.DateTime:
                    return Convert.ToDateTime(value, ic);
                default:
                    return value;
            }
        }
    }

    internal sealed class JetParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> items = new List<DbParameter>();

        public override int Count { get { return items.Count; } }

        public override object SyncRoot { get { return items; } }

        public override int Add(object value)
        {
            items.Add((DbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear() { items.Clear(); }

        public override bool Contains(object value) { return items.Contains((DbParameter)value); }

        public override bool Contains(string value) { return IndexOf(value) >= 0; }

        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }

        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        protected override DbParameter GetParameter(int index) { return items[index]; }

        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }

        public override int IndexOf(object value) { return items.IndexOf((DbParameter)value); }

        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) { items.Insert(index, (DbParameter)value); }

        public override void Remove(object value) { items.Remove((DbParameter)value); }

        public override void RemoveAt(int index) { items.RemoveAt(index); }

        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }

        protected override void SetParameter(int index, DbParameter value) { items[index] = value; }

        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = value; }
    }
}
