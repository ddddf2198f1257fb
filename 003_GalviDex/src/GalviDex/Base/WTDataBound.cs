using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace GalviDex.Base
{
    /// <summary>
    /// One row of a table as an object. The DBTable and DBField attributes of the subclass say
    /// which row and columns (see WTDataBoundMetaDescriptor); FillData loads the row by its key,
    /// DBInsert, DBUpdate and DBDelete write it back. Setters report changes through
    /// OnPropertyChanged, which also marks the object Changed.
    /// </summary>
    public abstract class WTDataBound : INotifyPropertyChanged
    {
        private WTDataProvider _WTDP;
        private WTDataBoundMetaDescriptor _DBMeta;
        private DbCommand _SelectCommand, _InsertCommand, _UpdateCommand, _DeleteCommand;

        public event PropertyChangedEventHandler PropertyChanged;

        protected WTDataBound() { }

        protected WTDataBound(WTDataProvider wtdp)
        {
            _WTDP = wtdp;
        }

        public virtual WTDataProvider WTDP
        {
            get { return _WTDP; }
            set
            {
                _WTDP = value;
                _SelectCommand = _InsertCommand = _UpdateCommand = _DeleteCommand = null;
            }
        }

        /// <summary>
        /// The application's default provider.
        /// </summary>
        public static WTDataProvider GetWTDataProvider()
        {
            return WTDataProvider.GetDefaultInstance();
        }

        public bool Changed { get; set; }

        public string EntityName { get; set; }

        public virtual string DisplayedName
        {
            get { return EntityName ?? GetType().Name; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            Changed = true;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region meta data
        public WTDataBoundMetaDescriptor DBMeta
        {
            get
            {
                if (_DBMeta == null)
                {
                    _DBMeta = GetDBMetaInstance(WTDP);
                    _DBMeta.Describe(GetType());
                }
                return _DBMeta;
            }
        }

        protected virtual WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new WTDataBoundMetaDescriptor(wtdp);
        }

        public string TableName { get { return GetTableName(); } }

        public string KeyName { get { return GetKeyName(); } }

        public virtual string GetTableName()
        {
            return DBMeta.TableName;
        }

        public virtual string GetKeyName()
        {
            return DBMeta.KeyName;
        }

        public virtual string GetSelectQuery()
        {
            return DBMeta.GetSelectQuery();
        }

        public virtual string GetSelectAllQuery()
        {
            return string.Format("SELECT {0} FROM {1} ORDER BY {2};", DBMeta.GetFieldsAsString(), GetTableName(), GetKeyName());
        }
        #endregion

        #region commands
        private DbCommand BuildCommand(string sql, string[] fieldNames)
        {
            DbCommand cmd = WTDP.GetCommand(sql);
            foreach (string fieldName in fieldNames)
            {
                WTDataBoundMetaDescriptor.DBField field = DBMeta.GetField(fieldName);
                cmd.Parameters.Add(WTDP.GetDbParameter(WTDataBoundMetaDescriptor.FieldNameToParamName(fieldName),
                    field == null ? DbType.Int32 : field.Attribute.DbType, 0, fieldName.Trim('[', ']')));
            }
            return cmd;
        }

        public virtual DbCommand SelectCommand
        {
            get { return _SelectCommand ?? (_SelectCommand = BuildCommand(DBMeta.GetSelectQuery(), DBMeta.GetSelectParamNames())); }
        }

        protected virtual DbCommand InsertCommand
        {
            get { return _InsertCommand ?? (_InsertCommand = BuildCommand(DBMeta.GetInsertQuery(), DBMeta.GetInsertParamNames())); }
        }

        protected virtual DbCommand UpdateCommand
        {
            get { return _UpdateCommand ?? (_UpdateCommand = BuildCommand(DBMeta.GetUpdateQuery(), DBMeta.GetUpdateParamNames())); }
        }

        protected virtual DbCommand DeleteCommand
        {
            get { return _DeleteCommand ?? (_DeleteCommand = BuildCommand(DBMeta.GetDeleteQuery(), DBMeta.GetDeleteParamNames())); }
        }

        /// <summary>
        /// Sets the parameter of the field; a null value takes the value of the member that maps
        /// the field (or is named like it).
        /// </summary>
        protected void AssignValueToCommandParameter(DbCommand cmd, string fieldName, object value)
        {
            DbParameter param = cmd.Parameters[WTDataBoundMetaDescriptor.FieldNameToParamName(fieldName)];
            param.Value = QueryParametersDefinition.ConvertValue(value ?? GetFieldOrPropertyValueByName(fieldName), param.DbType);
        }

        /// <summary>
        /// Sets every parameter of the command from the member its source column names.
        /// </summary>
        protected void AssignValuesToCommandParameters(DbCommand cmd)
        {
            foreach (DbParameter param in cmd.Parameters)
                param.Value = QueryParametersDefinition.ConvertValue(GetFieldOrPropertyValueByName(param.SourceColumn), param.DbType);
        }

        protected virtual void AssignValuesToSelectParameters()
        {
            AssignValuesToCommandParameters(SelectCommand);
        }

        protected virtual void AssignValuesToInsertParameters()
        {
            AssignValuesToCommandParameters(InsertCommand);
        }

        protected virtual void AssignValuesToUpdateParameters()
        {
            AssignValuesToCommandParameters(UpdateCommand);
        }

        protected virtual void AssignValuesToDeleteParameters()
        {
            AssignValuesToCommandParameters(DeleteCommand);
        }
        #endregion

        #region members by name
        /// <summary>
        /// The member that maps the column of that name, else the member named so.
        /// </summary>
        public object GetFieldOrPropertyValueByName(string name)
        {
            WTDataBoundMetaDescriptor.DBField field = DBMeta.GetField(name);
            return field != null ? field.GetValue(this) : Reflection.GetFieldOrPropertyValueByName(this, name);
        }

        public void SetFieldOrPropertyValueByName(string name, object value)
        {
            WTDataBoundMetaDescriptor.DBField field = DBMeta.GetField(name);
            if (field != null)
                field.SetValue(this, value);
            else
                Reflection.SetFieldOrPropertyValueByName(this, name, value);
        }

        /// <summary>
        /// Makes this object a copy to be inserted as a new row: the members marked Copyable=false
        /// (keys, positions, unique names) go back to their DefaultValue.
        /// </summary>
        public virtual void PrepareThisForCopy()
        {
            foreach (WTDataBoundMetaDescriptor.DBField field in DBMeta.Fields.Where(f => !f.Attribute.Copyable))
                field.SetValue(this, field.Attribute.DefaultValue);
        }

        protected virtual void SetKeyValue(object value)
        {
            SetFieldOrPropertyValueByName(GetKeyName(), value);
        }

        /// <summary>
        /// Takes the key from a result row that holds the key column; used by the lists, whose
        /// items may fill only their other members.
        /// </summary>
        internal void FillKeyFromRow(DataRow dr)
        {
            string key = GetKeyName();
            if (key != null && dr.Table.Columns.Contains(key.Trim('[', ']')))
                SetFieldOrPropertyValueByName(key, dr[key.Trim('[', ']')]);
        }
        #endregion

        #region loading
        /// <summary>
        /// Loads the row of the current key. A missing row throws WTRecordNotFoundException, or with
        /// beQuiet leaves the object as it is.
        /// </summary>
        public virtual void FillData(bool beQuiet = false)
        {
            AssignValuesToSelectParameters();
            using (WTDataSet wtds = WTDP.OpenDataset(SelectCommand))
            {
                if (wtds.IsEmpty())
                {
                    if (beQuiet)
                        return;
                    throw new WTRecordNotFoundException(string.Format("{0}: no record with {1} = {2} in {3}.",
                        DisplayedName, GetKeyName(), GetFieldOrPropertyValueByName(GetKeyName()), GetTableName()));
                }
                FillDataFromWTDataSet(wtds);
            }
            Changed = false;
        }

        /// <summary>
        /// Whether the row of the current key exists; with fillDataIfExists it is loaded too.
        /// </summary>
        public virtual bool Exists(bool fillDataIfExists = true)
        {
            AssignValuesToSelectParameters();
            using (WTDataSet wtds = WTDP.OpenDataset(SelectCommand))
            {
                if (wtds.IsEmpty())
                    return false;
                if (fillDataIfExists)
                {
                    FillDataFromWTDataSet(wtds);
                    Changed = false;
                }
                return true;
            }
        }

        protected virtual void FillDataFromWTDataSet(WTDataSet wtds)
        {
            FillDataFromWTDataSet(wtds.GetDefaultTable().Rows[0]);
        }

        public virtual void FillDataFromWTDataSet(DataRow dr)
        {
            FillDataFromDataRow(dr);
        }

        /// <summary>
        /// Sets each selectable member whose column the row holds; NULL gives the field's
        /// DefaultValue.
        /// </summary>
        protected virtual void FillDataFromDataRow(DataRow dr)
        {
            foreach (WTDataBoundMetaDescriptor.DBField field in DBMeta.Fields.Where(f => f.Attribute.Selectable && dr.Table.Columns.Contains(f.Column)))
                field.SetValue(this, dr.IsNull(field.Column) ? field.Attribute.DefaultValue : dr[field.Column]);
        }
        #endregion

        #region writing
        public virtual long DBInsert()
        {
            int affected;
            return DBInsert(out affected);
        }

        /// <summary>
        /// Inserts the row with the key the object holds; returns that key.
        /// </summary>
        public virtual long DBInsert(out int affected)
        {
            AssignValuesToInsertParameters();
            affected = WTDP.ExecuteNonQuery(InsertCommand);
            Changed = false;
            return Convert.ToInt64(GetFieldOrPropertyValueByName(GetKeyName()));
        }

        public virtual int DBUpdate()
        {
            AssignValuesToUpdateParameters();
            int affected = WTDP.ExecuteNonQuery(UpdateCommand);
            Changed = false;
            return affected;
        }

        /// <summary>
        /// Updates the row of the current key, or inserts it when there is none; returns the rows
        /// written.
        /// </summary>
        public virtual int DBUpdateOrInsert()
        {
            int affected = DBUpdate();
            if (affected == 0)
                DBInsert(out affected);
            return affected;
        }

        public virtual int DBDelete()
        {
            AssignValuesToDeleteParameters();
            return WTDP.ExecuteNonQuery(DeleteCommand);
        }

        /// <summary>
        /// Deletes all rows of the table.
        /// </summary>
        public virtual void DBDeleteAll()
        {
            WTDP.ExecuteNonQuery(string.Format("DELETE FROM {0};", GetTableName()));
        }

        protected virtual DbCommand GetLastKeyCommand()
        {
            return WTDP.GetCommand(string.Format("SELECT MAX({0}) AS LastKey FROM {1};", GetKeyName(), GetTableName()));
        }

        /// <summary>
        /// The highest key of the table (of the named column, if given), read inside the
        /// transaction when one is given, which commit then commits. An empty table gives 0, or
        /// throws WTRecordNotFoundException without zeroIfEmpty.
        /// </summary>
        public int GetLastKey(string keyName = null, bool zeroIfEmpty = true, DbConnection dbc = null, DbTransaction transaction = null, bool commit = false)
        {
            DbCommand cmd = keyName == null ? GetLastKeyCommand()
                : WTDP.GetCommand(string.Format("SELECT MAX({0}) AS LastKey FROM {1};", keyName, GetTableName()));
            object lastKey;
            if (dbc == null)
            {
                using (WTDataSet wtds = WTDP.OpenDataset(cmd))
                    lastKey = wtds.GetFieldValue("LastKey");
            }
            else
            {
                cmd.Connection = dbc;
                cmd.Transaction = transaction;
                lastKey = cmd.ExecuteScalar();
                if (commit)
                    transaction.Commit();
            }
            if (lastKey == null || lastKey == DBNull.Value)
            {
                if (!zeroIfEmpty)
                    throw new WTRecordNotFoundException(string.Format("No records in {0}.", GetTableName()));
                return 0;
            }
            return Convert.ToInt32(lastKey);
        }
        #endregion
    }
}
