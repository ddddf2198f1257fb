using System;
using System.Data;

namespace GalviDex.Base
{
    /// <summary>
    /// The table a data bound class maps and its key column. A class without its own KeyName takes
    /// the one of its nearest base class that names one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class DBTableAttribute : Attribute
    {
        public DBTableAttribute() { }

        public DBTableAttribute(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; set; }

        public string KeyName { get; set; }
    }

    /// <summary>
    /// Maps a property or public field to a column: the column name given to the constructor or
    /// as DBFieldName, else the member's name. Selectable=false keeps the column out of the
    /// generated field lists, Autonumber keeps it out of inserts, Copyable=false marks values a
    /// copy must not take over. A NULL column loads as DefaultValue.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public abstract class DBFieldAttribute : Attribute
    {
        protected DBFieldAttribute(string dbFieldName, DbType dbType, object defaultValue)
        {
            DBFieldName = dbFieldName;
            DbType = dbType;
            DefaultValue = defaultValue;
            Selectable = true;
            Copyable = true;
        }

        public string DBFieldName { get; set; }

        public bool Selectable { get; set; }

        public bool Copyable { get; set; }

        public bool Autonumber { get; set; }

        public object DefaultValue { get; set; }

        public DbType DbType { get; private set; }
    }

    public class DBFieldIntAttribute : DBFieldAttribute
    {
        public DBFieldIntAttribute() : this(null) { }
        public DBFieldIntAttribute(string dbFieldName) : base(dbFieldName, DbType.Int32, 0) { }
    }

    /// <summary>
    /// An Access Long Integer, 32 bits wide, whatever the member's type.
    /// </summary>
    public class DBFieldLongAttribute : DBFieldAttribute
    {
        public DBFieldLongAttribute() : this(null) { }
        public DBFieldLongAttribute(string dbFieldName) : base(dbFieldName, DbType.Int32, 0) { }
    }

    public class DBFieldNullableLongAttribute : DBFieldAttribute
    {
        public DBFieldNullableLongAttribute() : this(null) { }
        public DBFieldNullableLongAttribute(string dbFieldName) : base(dbFieldName, DbType.Int32, null) { }
    }

    public class DBFieldShortAttribute : DBFieldAttribute
    {
        public DBFieldShortAttribute() : this(null) { }
        public DBFieldShortAttribute(string dbFieldName) : base(dbFieldName, DbType.Int16, (short)0) { }
    }

    public class DBFieldStringAttribute : DBFieldAttribute
    {
        public DBFieldStringAttribute() : this(null) { }
        public DBFieldStringAttribute(string dbFieldName) : base(dbFieldName, DbType.String, "") { }
    }

    public class DBFieldBoolAttribute : DBFieldAttribute
    {
        public DBFieldBoolAttribute() : this(null) { }
        public DBFieldBoolAttribute(string dbFieldName) : base(dbFieldName, DbType.Boolean, false) { }
    }

    public class DBFieldFloatAttribute : DBFieldAttribute
    {
        public DBFieldFloatAttribute() : this(null) { }
        public DBFieldFloatAttribute(string dbFieldName) : base(dbFieldName, DbType.Single, 0f) { }
    }

    public class DBFieldDoubleAttribute : DBFieldAttribute
    {
        public DBFieldDoubleAttribute() : this(null) { }
        public DBFieldDoubleAttribute(string dbFieldName) : base(dbFieldName, DbType.Double, 0d) { }
    }

    public class DBFieldDateTimeAttribute : DBFieldAttribute
    {
        public DBFieldDateTimeAttribute() : this(null) { }
        public DBFieldDateTimeAttribute(string dbFieldName) : base(dbFieldName, DbType.DateTime, null) { }
    }

    public class DBFieldBLOBAttribute : DBFieldAttribute
    {
        public DBFieldBLOBAttribute() : this(null) { }
        public DBFieldBLOBAttribute(string dbFieldName) : base(dbFieldName, DbType.Binary, null) { }
    }
}
