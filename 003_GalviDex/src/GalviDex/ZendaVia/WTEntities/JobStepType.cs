using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    [DBTable("JobSteps")]
    public class JobStepType : SimplestJobStepType
    {
        private bool _AutoNext;
        [DBFieldBool(DefaultValue = false)]
        public bool AutoNext
        {
            get { return _AutoNext; }
            set { _AutoNext = value; }
        }

        private string _PreCmd;
        [DBFieldString]
        public string PreCmd
        {
            get { return _PreCmd; }
            set { _PreCmd = value; }
        }

        private string _PreParam;
        [DBFieldString]
        public string PreParam
        {
            get { return _PreParam; }
            set { _PreParam = value; }
        }

        private bool _PreHalt;
        [DBFieldBool(DefaultValue = true)]
        public bool PreHalt
        {
            get { return _PreHalt; }
            set { _PreHalt = value; }
        }

        private bool _PreHidden;
        [DBFieldBool(DefaultValue = false)]
        public bool PreHidden
        {
            get { return _PreHidden; }
            set { _PreHidden = value; }
        }

        private string _PostCmd;
        [DBFieldString]
        public string PostCmd
        {
            get { return _PostCmd; }
            set { _PostCmd = value; }
        }

        private string _PostParam;
        [DBFieldString]
        public string PostParam
        {
            get { return _PostParam; }
            set { _PostParam = value; }
        }

        private bool _PostErr;
        [DBFieldBool(DefaultValue = true)]
        public bool PostErr
        {
            get { return _PostErr; }
            set { _PostErr = value; }
        }

        private bool _PostHidden;
        [DBFieldBool(DefaultValue = false)]
        public bool PostHidden
        {
            get { return _PostHidden; }
            set { _PostHidden = value; }
        }

        public JobStepType()
        { } // end constructor

        public JobStepType(WTDataProvider _wtdp)
            : base(_wtdp)
        {
        } // end constructor

        public JobStepType(WTDataProvider _wtdp, long _activeNr)
            : base(_wtdp, _activeNr)
        { } // end constructor

        public JobStepType(WTDataProvider _wtdp, int jobMasterId, int jobStep)
            : base(_wtdp)
        {
            JobMasterId = jobMasterId;
            JobStep = jobStep;
        } // end constructor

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
        /// gives the step that follows after this step in the list of the job type of its job master
        /// </summary>
        /// <returns>Id of next step, if any, else -1</returns>
        public int GetNextStep()
        {
            // This reads the master from the database on each call, and building it also sets up
            // its step list.
            JobMaster jm = new JobMaster(WTDP, JobMasterId);
            JTNr jobType = JTNr.easy;//default, most simple list type
            // An unknown stored job type falls back to easy rather than leading to a failed
            // lookup.
            if (Enum.IsDefined(typeof(JTNr), jm.JobType))
            {
                jobType = jm.JobType;
            }
            return GetNextStep((int)jobType, JobStep);
        }

        /// <summary>
        /// list of all job plan step lists
        /// </summary>
        public static Dictionary<JTNr, List<int>> JobStepLists = InitializeJobStepLists();

        private static Dictionary<JTNr, List<int>> InitializeJobStepLists()
        {
            // Capacity is the number of enum names; every JTNr value needs an entry here, or
            // GetList throws KeyNotFoundException for it.
            Dictionary<JTNr, List<int>> res = new Dictionary<JTNr, List<int>>(Enum.GetNames(typeof(JTNr)).Length);
            // easy
            res.Add(JTNr.easy, new List<int> { 0, 10, 50, 60, 80 });
            // brutto
            res.Add(JTNr.brutto, new List<int> { 0, 10, 30, 40, 50, 60, 70, 80 });
            // netto
            res.Add(JTNr.netto, new List<int> { 0, 10, 30, 40, 50, 60, 70, 80 });
            // full
            res.Add(JTNr.full, new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80 });
            return res;
        } // end function InitializeJobStepLists

        /// <summary>
        /// list of all job plan steps
        /// </summary>
        public static List<int> AllJobStepsList = new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80 };

        /// <summary>
        /// gives the step in the list given by forJobType, which follows after the position of the step with Id aktStep
        /// </summary>
        /// <param name="forJobType">Id of the list to use</param>
        /// <param name="aktStep">Id of step in list, where to start the search</param>
        /// <returns>Id of next step, if any, else -1</returns>
        public static int GetNextStep(int forJobType, int aktStep)
        {
            IList lli = GetList(forJobType);
            // IndexOf returns -1 for a missing step, so with one-element lists the Contains check
            // is what keeps an unknown step from returning the first entry. Example: in easy, 50
            // gives 60, while 80 (last) and 20 (not in the list) both give -1.
            if ((lli.IndexOf(aktStep) != (lli.Count - 1)) && (lli.Contains(aktStep)))
            {
                return (int)lli[lli.IndexOf(aktStep) + 1];
            }
            else
            {
                return -1;
            }
        } // end function GetNextStep

        /// <summary>
        /// gives the list that belongs to a JobType Id
        /// </summary>
        /// <param name="forJobType">Id of the list to use</param>
        /// <returns>list</returns>
        public static IList GetList(int forJobType)
        {
            // An undefined type id falls back to easy, so GetList never throws for any int.
            JTNr key = JTNr.easy; // default, most simple list type
            if (Enum.IsDefined(typeof(JTNr), forJobType))
            {
                key = (JTNr)forJobType;
            }
            return JobStepLists[key];
        } // end function GetList

        /// <summary>
        /// A step is legal only as the direct successor of fromStep; skipping ahead or going back
        /// gives false. Example: in full, from 10 only 20 is legal.
        /// </summary>
        public static bool IsLegal(int forJobType, int fromStep, int StepId)
        {
            IList lli = GetList(forJobType);
            // This check is redundant, since GetNextStep only returns values from the list or -1,
            // and -1 is never in it.
            if (!lli.Contains(StepId))
            {
                return false;
            }
            if (StepId == GetNextStep(forJobType, fromStep))
            {
                return true;
            }
            return false;
        } // end function IsLegal
    }
}
