/*
 * Stores an editor-settings blob for each pair of NC machine number and NC object type number; the
 * pair identifies a row of NCMachineEditors in place of a single key column. A private meta
 * descriptor supplies select and update statements filtered on both numbers. The parameter
 * assignment overrides fill the select, insert and update commands to match. Insert runs its own
 * command on a connection taken from the data provider and returns the affected row count.
 */
using System;
using GalviDex.Base;
using System.Data.OleDb;
using GalviDex.LogWork;
using System.Data.Common;


namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("NCMachineEditors")]
    public class NCMachineEditors : WTEntity
    {
        [DBFieldInt] public int NCMachineNr { get; set; }
        [DBFieldInt] public int NCObjectTypeNr { get; set; }
        [DBFieldBLOB(DefaultValue=null)] public byte[] EditorSettings { get; set; }
        

        public NCMachineEditors(WTDataProvider wtdp, int ncMachineNr, int ncObjectTypeNr) : base (wtdp) { NCMachineNr = ncMachineNr; NCObjectTypeNr = ncObjectTypeNr; }

        protected override void AssignValuesToSelectParameters()
        {
            // The select parameters are the two numbers named in GetSelectParamNames.
            AssignValueToCommandParameter(SelectCommand, "NCMachineNr", null);
            AssignValueToCommandParameter(SelectCommand, "NCObjectTypeNr", null);
        }

        protected override void AssignValuesToInsertParameters()
        {
            AssignValuesToCommandParameters(InsertCommand);
        }

        protected override void AssignValuesToUpdateParameters()
        {
            AssignValuesToCommandParameters(UpdateCommand);
        }       

        /// <summary>
        /// Any failure is rethrown as WTEntityException with the command text, and the connection
        /// is released in every case; the result is a row count, not a key.
        /// </summary>
        public override long DBInsert(out int affected)
        {
            AssignValuesToInsertParameters();
            DbConnection cn = WTDP.GetConnection(true);
            try
            {
                affected = WTDP.ExecuteNonQuery(InsertCommand, cn);
            }
            catch (Exception x)
            {
                string s = string.Format("DBInsert transaction failed for {0},\n\t{1}", this, Diag.OleDbCommand2String(InsertCommand));
                throw new WTEntityException(s, x);
            }
            finally
            {
                WTDP.ReleaseConnection(cn);
            }
            return affected;
        }

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            return new NCMachineEditorsMetaDescriptor(wtdp);
        }

        private class NCMachineEditorsMetaDescriptor : WTDataBoundMetaDescriptor
        {
            public NCMachineEditorsMetaDescriptor(WTDataProvider wtdp) : base(wtdp) { }

            public override string GetSelectQuery()
            {
                // Filters on both numbers together.
                return string.Format("SELECT {0} FROM {1} WHERE ((NCMachineNr=@NCMachineNr) AND (NCObjectTypeNr=@NCObjectTypeNr))", GetFieldsAsString("", false), TableName);
            }

            protected internal override string[] GetSelectParamNames()
            {
                return GetFieldsAsArray("NCMachineNr, NCObjectTypeNr");
            }

            protected internal override string GetUpdateQuery()
            {
                // Only EditorSettings is written; the two numbers locate the row and are not
                // changed.
                return string.Format("Update {0} SET EditorSettings=@EditorSettings WHERE NCMachineNr=@NCMachineNr AND NCObjectTypeNr=@NCObjectTypeNr;", TableName);
            }

            protected internal override string[] GetUpdateParamNames()
            {
                // The names follow the order of the placeholders in the update text; keep the two
                // in step if either changes.
                return GetFieldsAsArray("EditorSettings, NCMachineNr, NCObjectTypeNr");
            }
        } // NCMachineEditorsMetaDescriptor
    }
}
