/*
 * Adds revision-control state to database entities. Subclasses supply the revisions table and the
 * column that links a revision row to an entity, and this class builds its queries from those
 * names and the entity's Nr. The current state is the ChangeToState of the newest revision row, or
 * Edit when there is none. State names are read once from the RCStates table into a static cache
 * keyed by state ID and shared by all instances. Subclasses also report whether dependent records
 * lack revisions and supply a command that lists them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using GalviDex.Base;


namespace GalviDex.ZendaVia.WTEntities
{
   public abstract class RevisionedEntity : WTEntity
    {
        /// <summary>
        /// Filled on the first call to GetRevisionStateName and not reloaded afterwards. Because it
        /// is static, every instance of every subclass shares one copy and one database read.
        /// </summary>
        static Dictionary<int, string> RCStateNamesFromRCStatesTable = null;


        public abstract string GetRevisionEntityName();
        public abstract string GetRevisionEntityDescription();
        public abstract RevisionBase GetRevisionInstance(WTDataProvider wtdp, int nr);
        public abstract string GetRevisionsTableName();
        public abstract string GetRevisionEntityFieldName();
        public abstract bool HasCascaded();
        public abstract DbCommand GetCascadedCommand();

        public RevisionedEntity() : base() { }

        public RevisionedEntity(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        #region Properties
        public override string DisplayedName => GetRevisionEntityName();
        #endregion

        /* Calculates the actual RC-State as RevisionState of the current object
                from the ChangeToState of its latest revision record.
                 
                If there is no revision record, the current state is RevisionStates.Edit.
        */
        public virtual RevisionStates GetLastRevisionState()
        {
            // Sorting by Revision descending and taking TOP 1 picks the highest revision. For
            // example, revisions 1, 2 and 3 give the ChangeToState of revision 3.
            using (WTDataSet wtData = WTDP.OpenDataset($"SELECT TOP 1 ChangeToState AS State FROM {GetRevisionsTableName()} WHERE {GetRevisionEntityFieldName()}={Nr} ORDER BY Revision DESC;"))
            {
                if (wtData.IsEmpty())
                    return RevisionStates.Edit;
                else
                    return (RevisionStates)wtData.GetFieldValueAsInt("State");
            }
        }

        public string GetRevisionStateName(RevisionStates RevisionState)
        {
            if (RCStateNamesFromRCStatesTable == null)
            {
                // The field is assigned before the rows are read, so any later call sees it as
                // non-null and skips loading.
                RCStateNamesFromRCStatesTable = new Dictionary<int, string>();
                using (WTDataSet wtData = WTDP.OpenDataset("SELECT ID, Name FROM RCStates ORDER BY RCStates.ID"))
                {
                    var rows = wtData.GetRows();
                    foreach (DataRow dr in rows)
                    {
                        // IDs go through Int16 and are widened to int keys. A state with no
                        // matching row falls through to the empty string below.
                        RCStateNamesFromRCStatesTable.Add(Convert.ToInt16(dr["ID"]), dr["Name"].ToString());
                    }
                }
            }
            if (RCStateNamesFromRCStatesTable.TryGetValue((int)RevisionState, out string value))
            {
                return value;
            }
            else
            {
                return string.Empty;
            }
        }

        //Name of the state returned by GetLastRevisionState()
        public string GetLastRevisionStateName()
        {
            return GetRevisionStateName(GetLastRevisionState());
        }

        //Alias for GetLastRevisionStateName()
        public string RCStateName
        {
            get { return GetLastRevisionStateName(); }
        }

        // Alias for GetLastRevisionState()
        public RevisionStates RCState
        {
            get { return GetLastRevisionState(); }
        }

        public virtual string GetMaxRevisionQuery()
        {
            // Grouping by the entity column makes MAX return one row for this entity, or no row
            // when it has no revisions.
            return $"SELECT {GetRevisionEntityFieldName()}, Max(Revision) AS MaxRevision FROM {GetRevisionsTableName()} WHERE {GetRevisionEntityFieldName()}={Nr} GROUP BY {GetRevisionEntityFieldName()};";
        }

        public virtual int GetMaxRevision()
        {
            using (WTDataSet wtData = WTDP.OpenDataset(GetMaxRevisionQuery()))
            {
                // With no revision rows the maximum is reported as 1, not 0.
                if (wtData.IsEmpty())
                    return 1;
                else
                    return wtData.GetFieldValueAsInt("MaxRevision");
            }
        }
    }
}
