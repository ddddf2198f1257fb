/*
 * Turns the DBTable and DBField attributes of an entity type into table, key and field metadata,
 * and builds SELECT, INSERT, UPDATE and DELETE texts with matching parameter name lists from them.
 * Describe must run before any other member is used, because Fields stays null until it does. Each
 * SQL marker comes from FieldNameToParamName. The paired name arrays follow the same order, as the
 * provider binds values by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace GalviDex.Base
{
    /// <summary>
    /// What the DBTable and DBField attributes of one data bound class say: table, key, mapped
    /// members, and the SQL and parameter names built from them. Subclasses replace single queries.
    /// Parameter names are always listed in the order their markers stand in the query.
    /// </summary>
    public class WTDataBoundMetaDescriptor
    {
        /// <summary>
        /// One mapped member. Name is the column as written in SQL (possibly bracketed), Column the
        /// plain column name of a result row.
        /// </summary>
        public class DBField
        {
            public string Name;
            public string Column;
            public MemberInfo Member;
            public DBFieldAttribute Attribute;

            public Type MemberType
            {
                // Describe only collects members from GetProperties and GetFields, so Member is a
                // PropertyInfo or a FieldInfo.
                get { return Member is PropertyInfo ? ((PropertyInfo)Member).PropertyType : ((FieldInfo)Member).FieldType; }
            }

            public object GetValue(object entity)
            {
                return Member is PropertyInfo ? ((PropertyInfo)Member).GetValue(entity, null) : ((FieldInfo)Member).GetValue(entity);
            }

            public void SetValue(object entity, object value)
            {
                // The incoming value is passed through Reflection.ConvertTo with the member's type
                // before it is assigned.
                value = Reflection.ConvertTo(value, MemberType);
                if (Member is PropertyInfo)
                    ((PropertyInfo)Member).SetValue(entity, value, null);
                else
                    ((FieldInfo)Member).SetValue(entity, value);
            }
        }

        protected WTDataProvider WTDP;

        public WTDataBoundMetaDescriptor(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        public string TableName { get; private set; }

        public string KeyName { get; private set; }

        public List<DBField> Fields { get; private set; }

        /// <summary>
        /// Reads the attributes of the entity's class and of its base classes.
        /// </summary>
        internal void Describe(Type entityType)
        {
            // The walk goes from the entity type up through its base types, and a value is taken
            // only while still null, so the most derived class that names one wins. For example, a
            // base with Items/ID and a subclass with Items2 give TableName Items2 and KeyName ID.
            for (Type t = entityType; t != null; t = t.BaseType)
            {
                DBTableAttribute table = (DBTableAttribute)Attribute.GetCustomAttribute(t, typeof(DBTableAttribute), false);
                if (table == null)
                    continue;
                if (TableName == null && !string.IsNullOrEmpty(table.TableName))
                    TableName = table.TableName;
                if (KeyName == null && !string.IsNullOrEmpty(table.KeyName))
                    KeyName = table.KeyName;
            }
            Fields = new List<DBField>();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            // Public instance properties are examined before public fields, and the DBField
            // attribute may be inherited.
            foreach (MemberInfo member in entityType.GetProperties(flags).Cast<MemberInfo>().Concat(entityType.GetFields(flags)))
            {
                DBFieldAttribute attribute = (DBFieldAttribute)Attribute.GetCustomAttribute(member, typeof(DBFieldAttribute), true);
                if (attribute == null)
                    continue;
                string name = attribute.DBFieldName ?? member.Name;
                // Only brackets at the ends are stripped: "[T-Number]" gives the column
                // "T-Number".
                string column = name.Trim('[', ']');
                // Columns are compared without brackets and ignoring case, and the first member
                // wins. A property mapped to "[Text]" and a field named "text" yield one entry,
                // the property's.
                if (!Fields.Exists(f => f.Column.Equals(column, StringComparison.OrdinalIgnoreCase)))
                    Fields.Add(new DBField { Name = name, Column = column, Member = member, Attribute = attribute });
            }
        }

        public DBField GetField(string nameOrColumn)
        {
            string column = nameOrColumn.Trim('[', ']');
            // The result is null when no field has that column.
            return Fields.Find(f => f.Column.Equals(column, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The selectable columns as a comma separated list, or only the one named.
        /// </summary>
        public virtual string GetFieldsAsString(string theOnlyFieldToBeProcessed = "", bool skipAutonumbered = false, bool skipKeyField = false, Func<string, string> fieldNameProc = null)
        {
            // Non-selectable fields never appear in any query built here, including the insert and
            // update lists.
            IEnumerable<DBField> fields = Fields.Where(f => f.Attribute.Selectable);
            if (!string.IsNullOrEmpty(theOnlyFieldToBeProcessed))
                fields = fields.Where(f => f.Column.Equals(theOnlyFieldToBeProcessed.Trim('[', ']'), StringComparison.OrdinalIgnoreCase));
            if (skipAutonumbered)
                fields = fields.Where(f => !f.Attribute.Autonumber);
            if (skipKeyField)
                fields = fields.Where(f => !f.Column.Equals(KeyName, StringComparison.OrdinalIgnoreCase));
            // fieldNameProc receives the plain Column, not the bracketed Name. For example, Name
            // "[Text]" with c => "t." + c gives "t.Text".
            return string.Join(", ", fields.Select(f => fieldNameProc == null ? f.Name : fieldNameProc(f.Column)).ToArray());
        }

        public string[] GetFieldsAsArray()
        {
            return GetFieldsAsArray(GetFieldsAsString());
        }

        public string[] GetFieldsAsArray(string commaList)
        {
            // Empty pieces are dropped, so "" gives an empty array.
            return commaList.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        /// <summary>
        /// "[Text]" gives "@Text", "[T-Number]" gives "@TNumber".
        /// </summary>
        public static string FieldNameToParamName(string fieldName)
        {
            return "@" + Regex.Replace(fieldName, @"[^\w]", "");
        }

        private static string Assignments(string[] fields)
        {
            return string.Join(", ", fields.Select(f => f + "=" + FieldNameToParamName(f)).ToArray());
        }

        public virtual string GetSelectQuery()
        {
            // With table Items, key ID and fields ID and [Text], this gives "SELECT ID, [Text]
            // FROM Items WHERE (ID=@ID);".
            return string.Format("SELECT {0} FROM {1} WHERE ({2}={3});", GetFieldsAsString(), TableName, KeyName, FieldNameToParamName(KeyName));
        }

        protected internal virtual string[] GetSelectParamNames()
        {
            return new string[] { KeyName };
        }

        protected internal virtual string GetInsertQuery()
        {
            // The column list and the VALUES list come from the same array, so each marker stands
            // in the same position as its column and its name.
            string[] fields = GetInsertParamNames();
            return string.Format("INSERT INTO {0} ({1}) VALUES ({2});", TableName, string.Join(", ", fields),
                string.Join(", ", fields.Select(FieldNameToParamName).ToArray()));
        }

        protected internal virtual string[] GetInsertParamNames()
        {
            // Autonumbered fields are left out, but the key is kept, so a key the caller sets gets
            // written.
            return GetFieldsAsArray(GetFieldsAsString("", true, false));
        }

        /// <summary>
        /// The columns an update writes: all selectable ones but the key and autonumbers.
        /// </summary>
        protected internal virtual string GetUpdateFieldsList()
        {
            return GetFieldsAsString("", true, true);
        }

        protected internal virtual string GetUpdateQuery()
        {
            // Each column becomes an assignment to its marker, e.g. "[Text]=@Text", followed by
            // the key condition.
            return string.Format("UPDATE {0} SET {1} WHERE ({2}={3});", TableName, Assignments(GetFieldsAsArray(GetUpdateFieldsList())), KeyName, FieldNameToParamName(KeyName));
        }

        protected internal virtual string[] GetUpdateParamNames()
        {
            // The key name comes last because its marker follows all the SET markers in the update
            // text.
            return GetFieldsAsArray(GetUpdateFieldsList()).Concat(new string[] { KeyName }).ToArray();
        }

        protected internal virtual string GetDeleteQuery()
        {
            return string.Format("DELETE FROM {0} WHERE ({1}={2});", TableName, KeyName, FieldNameToParamName(KeyName));
        }

        protected internal virtual string[] GetDeleteParamNames()
        {
            return new string[] { KeyName };
        }
    }
}
