/*
 * Holds the step rows that belong to one job master, whose id serves as the parent id. GetQuery
 * picks rows by that id, DBRemoveAll empties both memory and database, and GetJobStepByJSId
 * searches the loaded items.
 */
using System.Linq;
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public class SimplestJobStepsList : ForeignEntitiesList<SimplestJobStepType>
    {
        public SimplestJobStepsList(WTDataProvider wtdp, long JobMasterId)
            : base(wtdp, (int)JobMasterId)
        {

        }

        protected override string GetQuery()
        {
            // The table name is taken from JobStepType, which is mapped to JobSteps; the parent id
            // is written straight into the query text.
            return string.Format("SELECT * FROM {0} WHERE (JobMasterId={1});",
                                 new JobStepType().GetTableName(),
                                 ParentId
                                 );
        }

        public override void DBRemoveAll()
        {
            // The in-memory list is emptied before the database rows go, so the list is empty even
            // if the delete fails.
            this.Clear();
            // remove from database
            WTDP.ExecuteNonQuery(
                "DELETE FROM JobSteps WHERE "+GetItemKeyName()+"=@" + GetItemKeyName() + ";",
                new string[] { GetItemKeyName() },
                new object[] { ParentId },
                null,
                null,
                false
            );
        }

        /// <summary>
        /// gives the step of this list with the given job step id
        /// </summary>
        /// <param name="jobStepId">job step id to search for</param>
        /// <returns>found step, else null</returns>
        public SimplestJobStepType GetJobStepByJSId(int jobStepId)
        {
            foreach (SimplestJobStepType step in this)
            {
                // Returns the first step with this number; with duplicates, later ones are never
                // returned, and null means none matched.
                if (step.JobStep == jobStepId)
                {
                    return step;
                }
            }
            return null;
        }
    }
}
