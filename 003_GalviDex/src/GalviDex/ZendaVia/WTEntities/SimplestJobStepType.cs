/*
 * Maps one row of the JobSteps table, identified by the pair of job master id and step number.
 * GetDBMetaInstance supplies a meta descriptor whose select query filters on those two columns and
 * sorts by the key, and AssignValuesToSelectParameters binds both parameters. Reading a DataRow
 * fills only the two columns, and JobStepStr formats the step number for display.
 */
using System.Data;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("JobSteps")]
    public class SimplestJobStepType : WTEntity
    {
        [DBFieldLong(Autonumber = true)]
        public long ID
        {
            get
            {
                // The key is stored in the base entity's Nr, so ID and Nr never differ.
                return Nr;
            }
            set
            {
                Nr = value;
            }
        }

        private int _JobMasterId;
        [DBFieldInt]
        public int JobMasterId
        {
            get { return _JobMasterId; }
            set { _JobMasterId = value; }
        }

        private int _JobStep;
        [DBFieldInt]
        public int JobStep
        {
            get { return _JobStep; }
            set { _JobStep = value; }
        }

        /// <summary>
        /// gets job step as two-digit text
        /// </summary>
        public string JobStepStr
        {
            // The "00" format pads to at least two digits: 5 gives "05", 10 gives "10" and 100
            // gives "100".
            get { return JobStep.ToString("00"); }
        }

        public SimplestJobStepType()
        { } // end constructor

        public SimplestJobStepType(WTDataProvider _wtdp)
            : base(_wtdp)
        {
        } // end constructor

        public SimplestJobStepType(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        { } // end constructor

        public SimplestJobStepType(WTDataProvider _wtdp, int jobMasterId, int jobStep)
            : base(_wtdp)
        {
            JobMasterId = jobMasterId;
            JobStep = jobStep;
        } // end constructor

        protected override void AssignValuesToSelectParameters()
        {
            // Both named parameters match the @JobMasterId and @JobStep placeholders in the
            // descriptor's select query.
            AssignValueToCommandParameter(SelectCommand, "JobMasterId", null);
            AssignValueToCommandParameter(SelectCommand, "JobStep", null);
        }

        public override string ToString()
        {
            string result = string.Format
            (
                "{0} instance: Id={1}, JobMasterID='{2}', JobStep='{3}'...",
                GetType().Name, ID, JobMasterId, JobStep
            );
            return result;
        } // end procedure ToString

        /// <summary>
        /// fills object variables from given data row
        /// </summary>
        /// <param name="dr">data row to read from</param>
        public override void FillDataFromWTDataSet(DataRow dr)
        {
            // Only the two key columns are read from the row; ID and any other fields keep their
            // current values.
            JobMasterId = WTDataProvider.GetFieldValueAsInt(dr, "JobMasterId");
            JobStep = WTDataProvider.GetFieldValueAsInt(dr, "JobStep");
        }

        protected override WTDataBoundMetaDescriptor GetDBMetaInstance(WTDataProvider wtdp)
        {
            // Supplying this descriptor is what makes loads use the job master and step query
            // below.
            return new JobStepTypeMetaDescriptor(wtdp);
        }
    }

    public class JobStepTypeMetaDescriptor : WTDataBoundMetaDescriptor
    {
        public JobStepTypeMetaDescriptor(WTDataProvider wtdp)
            : base(wtdp)
        {
        } // end constructor

        public override string GetSelectQuery()
        {
            // Selects the fields for one master and step pair, ordered by the table's key, so
            // duplicate pairs come back in key order.
            return string.Format("SELECT {0} FROM {1} WHERE ((JobMasterId=@JobMasterId) AND (JobStep=@JobStep)) ORDER BY {2};",
                                 GetFieldsAsString("", false, false, null),
                                 TableName,
                                 KeyName
                                 );
        }

        protected internal override string[] GetSelectParamNames()
        {
            // Yields the two parameter names from one comma-separated string, matching the
            // placeholders in the query above.
            return GetFieldsAsArray("JobMasterId, JobStep");
        }
    }
}
