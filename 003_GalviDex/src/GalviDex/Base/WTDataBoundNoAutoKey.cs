namespace GalviDex.Base
{
    /// <summary>
    /// A data bound object whose numeric key the database does not generate: the caller sets it,
    /// or DBInsert(true) takes the table's highest key plus 1.
    /// </summary>
    public abstract class WTDataBoundWithNumNoAutoKey : WTDataBound
    {
        protected WTDataBoundWithNumNoAutoKey() { }

        protected WTDataBoundWithNumNoAutoKey(WTDataProvider wtdp) : base(wtdp) { }

        /// <summary>
        /// Inserts the row; with newKey under the highest key of the table plus 1, else under the
        /// key the object holds. Returns the key.
        /// </summary>
        public virtual long DBInsert(bool newKey)
        {
            if (newKey)
                SetKeyValue(GetLastKey() + 1);
            int affected;
            return DBInsert(out affected);
        }
    }

    /// <summary>
    /// A data bound object whose key (of any type, or several columns) the caller sets. DBInsert
    /// returns the number of rows written, as there is no numeric key to return.
    /// </summary>
    public abstract class WTDataBoundWithNoAutoKey : WTDataBound
    {
        protected WTDataBoundWithNoAutoKey() { }

        protected WTDataBoundWithNoAutoKey(WTDataProvider wtdp) : base(wtdp) { }

        public override long DBInsert(out int affected)
        {
            AssignValuesToInsertParameters();
            affected = WTDP.ExecuteNonQuery(InsertCommand);
            Changed = false;
            return affected;
        }
    }
}
