/*
 * Maps a job master row of the JobMaster table and owns the list of job steps that belong to it.
 * The two-argument constructor creates that step list for the given number. Loading from a data
 * set then reloads the steps, deleting removes them before the master row, and changing ID keeps
 * the list's parent id in step. The parameterless constructor leaves JobSteps null, so the members
 * that use it need an instance built with a data provider and number.
 */
using System;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("JobMaster")]
    public class JobMaster : WTEntity
    {
        [DBFieldLong(Autonumber = true)]
        public long ID 
        {
            get
            {
                // The key is kept in the base entity's Nr, so ID and Nr always read the same
                // value.
                return Nr;
            }
            set
            {
                Nr = value;
                // The check lets ID be set on an instance whose step list was never created.
                // Convert.ToInt32 throws OverflowException for values outside the int range, for
                // example 3000000000.
                if (JobSteps != null)
                {
                    JobSteps.ParentId = Convert.ToInt32(value);
                }
            }
        }

        private string _Name;
        [DBFieldString]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private JTNr _JobType;
        /// <summary>
        /// When no value is given, JobType starts as JTNr.easy.
        /// </summary>
        [DBFieldInt(DefaultValue = JTNr.easy)]
        public JTNr JobType
        {
            get { return _JobType; }
            set { _JobType = value; }
        }


        private string _ToolListReport;
        [DBFieldString]
        public string ToolListReport
        {
            get { return _ToolListReport; }
            set { _ToolListReport = value; }
        }

        private string _ToolListPrinter;
        [DBFieldString]
        public string ToolListPrinter
        {
            get { return _ToolListPrinter; }
            set { _ToolListPrinter = value; }
        }

        /// <summary>
        /// flag for choice between default printer and named printer
        /// </summary>
        private bool _UseDefaultPrinter;
        /// <summary>
        /// flag for choice between default printer and named printer
        /// </summary>
        [DBFieldBool(DefaultValue = true)]
        public bool UseDefaultPrinter
        {
            get { return _UseDefaultPrinter; }
            set { _UseDefaultPrinter = value; }
        }

        private bool _Preset;
        [DBFieldBool(DefaultValue = false)]
        public bool Preset
        {
            get { return _Preset; }
            set { _Preset = value; }
        }


        private bool _DelPresetFile;
        [DBFieldBool(DefaultValue=false)]
        public bool DelPresetFile
        {
            get { return _DelPresetFile; }
            set { _DelPresetFile = value; }
        }

        private string _UnloadReport;
        [DBFieldString]
        public string UnloadReport
        {
            get { return _UnloadReport; }
            set { _UnloadReport = value; }
        }

        private bool _AutoUnload;
        [DBFieldBool(DefaultValue=true)]
        public bool AutoUnload
        {
            get { return _AutoUnload; }
            set { _AutoUnload = value; }
        }

        public SimplestJobStepsList JobSteps;

        public JobMaster()
        { } // end constructor

        public JobMaster(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        {
            JobSteps = new SimplestJobStepsList(WTDP, _activeNr);
        } // end constructor

        /// <summary>
        /// fills object variables from given data set
        /// </summary>
        /// <param name="wtds">sufficient filled data set</param>
        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            base.FillDataFromWTDataSet(wtds);
            // Reloads the steps for the current parent id after the master's own fields are
            // filled, so the two stay matched after each fill.
            JobSteps.Load();
        }

        public override int DBDelete()
        {
            // Step rows are deleted first, then the master row; the result is whatever the base
            // delete returns.
            JobSteps.DBRemoveAll();
            return base.DBDelete();
        }

        public override string ToString()
        {
            // JobSteps.Count is read here as well, so this also needs the step list to exist.
            string result = string.Format
            (
                "{0} instance: Id={1}, Name='{2}', JobType={3}, Preset={4}, JobSteps=array[{5}] of JobStepsType...",
                GetType().Name, ID, Name, JobType, Preset, JobSteps.Count
            );
            return result;
        } // end procedure ToString


    }
}
