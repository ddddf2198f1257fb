using System;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// holds data of a job 
    /// </summary>
    [DBTable("Jobs", KeyName = "ID")]
    public class Job : WTDataBoundWithNumNoAutoKey
    {
        /// <summary>
        /// ID has no change check and raises no property-changed notice, so setting it never marks
        /// the job as changed; the IDAsInt setter goes through here too.
        /// </summary>
        private long _ID;
        [DBFieldLong(Selectable = false)]
        /// <summary>
        /// gets or sets identity number of this job
        /// </summary>
        public long ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
            }
        }

        /// <summary>
        /// gets identity number of this job as an integer
        /// </summary>
        public int IDAsInt
        {
            get
            {
                // Convert.ToInt32 throws an OverflowException when ID lies outside the int range,
                // so reading IDAsInt is only valid for keys that fit in 32 bits.
                return Convert.ToInt32(ID);
            }
            set 
            {
                ID = value;
            }
        }

        private string _OrderNo;
        [DBFieldString]
        /// <summary>
        /// gets or sets order number of this job
        /// </summary>
        public string OrderNo
        {
            get { return _OrderNo; }
            set
            {
                if (value != _OrderNo)
                {
                    _OrderNo = value;
                    OnPropertyChanged("OrderNo");
                } // end if 
            } // end set
        }

        /// <summary>
        /// Each change of MLocationId also replaces MLocation, and a non-null value reads that
        /// location from the database right away.
        /// </summary>
        private int? _MLocationId;
        [DBFieldNullableLong]
        public int? MLocationId
        {
            get { return _MLocationId; }
            set
            {
                // Assigning the same value again skips the database read and sends no notice, so
                // MLocation stays as it was.
                if (_MLocationId != value)
                {
                    _MLocationId = value;
                    if (_MLocationId == null)
                    {
                        // A null id clears MLocation, so code that reads MLocation has to handle
                        // null.
                        MLocation = null;
                    }
                    else
                    {
                        // The location is built and filled before the change notice goes out, so a
                        // listener already sees the loaded location.
                        MLocation = new Location(WTDP, (long)MLocationId);
                        MLocation.FillData(true);
                    } // end if 
                    OnPropertyChanged("MLocationId");
                }
            }
        }

        /// <summary>
        /// MLocation is only set through MLocationId and is never stored as a field of its own.
        /// </summary>
        public Location MLocation;

        private DateTime _PrepDate;
        [DBFieldDateTime]
        /// <summary>
        /// gets or sets preparation date of this job
        /// </summary>
        public DateTime PrepDate
        {
            get { return _PrepDate; }
            set
            {
                if (value != _PrepDate)
                {
                    _PrepDate = value;
                    OnPropertyChanged("PrepDate");
                } // end if 
            } // end set
        }

        private DateTime _EndDate;
        [DBFieldDateTime]
        /// <summary>
        /// gets or sets terminal date of this job, i.e. date until this job shall be finished
        /// </summary>
        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                if (value != _EndDate)
                {
                    _EndDate = value;
                    OnPropertyChanged("EndDate");
                } // end if 
            } // end set
        }

        private string _Rem;
        [DBFieldString]
        /// <summary>
        /// gets or sets remakrs
        /// </summary>
        public string Rem
        {
            get { return _Rem; }
            set
            {
                if (value != _Rem)
                {
                    _Rem = value;
                    OnPropertyChanged("Rem");
                } // end if 
            } // end set
        }

        /// <summary>
        /// MDate and MUser are plain auto-properties, so assigning them raises no property-changed
        /// notice.
        /// </summary>
        [DBFieldDateTime(Copyable = false)]
        /// <summary>
        /// gets or sets date of last modification of this job
        /// </summary>
        public DateTime MDate { get; set; }

        [DBFieldString(Copyable = false)]
        /// <summary>
        /// gets or sets user who made the last modification of this job
        /// </summary>
        public string MUser { get; set; }

        private int _Qty;
        [DBFieldInt]
        /// <summary>
        /// gets or sets quantity of identical parts to be manufactured by this job
        /// </summary>
        public int Qty
        {
            get { return _Qty; }
            set
            {
                if (value != _Qty)
                {
                    _Qty = value;
                    OnPropertyChanged("Qty");
                } // end if 
            } // end set
        }

        /// <summary>
        /// GDate and GUser are marked not copyable, so a copied job does not take over its creation
        /// data; DBInsert sets both again.
        /// </summary>
        private DateTime _GDate;
        [DBFieldDateTime(Copyable=false)]
        /// <summary>
        /// gets or sets date of creation of this job
        /// </summary>
        public DateTime GDate
        {
            get { return _GDate; }
            set
            {
                if (value != _GDate)
                {
                    _GDate = value;
                    OnPropertyChanged("GDate");
                } // end if 
            } // end set
        }

        private string _GUser;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who created this job
        /// </summary>
        public string GUser
        {
            get { return _GUser; }
            set
            {
                if (value != _GUser)
                {
                    _GUser = value;
                    OnPropertyChanged("GUser");
                } // end if 
            } // end set
        }

        /// <summary>
        /// Status is not copyable, so a copy of a job starts from the default status and does not
        /// carry over the source's progress.
        /// </summary>
        private int _Status;
        [DBFieldInt(Copyable = false)]
        /// <summary>
        /// gets or sets status of processing this job
        /// </summary>
        public int Status
        {
            get { return _Status; }
            set
            {
                if (value != _Status)
                {
                    _Status = value;
                    OnPropertyChanged("Status");
                } // end if 
            } // end set
        }

        /// <summary>
        /// ToolListNr is stored through a nullable-long field attribute, but the property is int?;
        /// ids beyond the int range cannot be kept here.
        /// </summary>
        private int? _ToolListNr;
        [DBFieldNullableLong]
        /// <summary>
        /// gets or sets identifier for later costumization of wtd-file containing tool list
        /// </summary>
        public int? ToolListNr
        {
            get { return _ToolListNr; }
            set
            {
                if (_ToolListNr != value)
                {
                    _ToolListNr = value;
                    if (_ToolListNr == null)
                    {
                        // A null number still leaves a tool list object with id 0, which is never
                        // filled, so ToolListIdent and ToolListDescript can read it without a null
                        // check.
                        toolList = new ToolListBase(WTDP, 0);
                    }
                    else
                    {
                        toolList = new ToolListBase(WTDP, (long)_ToolListNr);
                        toolList.FillData(true);
                    } // end if 
                    OnPropertyChanged("ToolListNr");
                }
            }
        }

        /// <summary>
        /// toolList is only set in the ToolListNr setter, so it stays null until that runs; that is
        /// why the two getters below test for null.
        /// </summary>
        public ToolListBase toolList;

        public string ToolListIdent
        {
            get
            {
                // Return an empty string instead of throwing when no tool list has been assigned
                // yet.
                if (toolList == null)
                {
                    return "";
                }
                else
                {
                    return toolList.Ident;
                }
            }
        }
        
        public string ToolListDescript
        {
            get
            {
                if (toolList == null)
                {
                    return "";
                }
                else
                {
                    return toolList.Descript;
                }
            }
        }

        /// <summary>
        /// PSToolListNr only stores the number; unlike ToolListNr, changing it loads no related
        /// object. It is not copyable.
        /// </summary>
        private int? _PSToolListNr;
        /// <summary>
        /// local toollist path
        /// </summary>
        [DBFieldNullableLong(Copyable=false)]
        public int? PSToolListNr
        {
            get { return _PSToolListNr; }
            set
            {
                if (value != _PSToolListNr)
                {
                    _PSToolListNr = value;
                    OnPropertyChanged("PSToolListNr");
                } // end if 
            } // end set
        }



        private int? _NCFolderNr;
        [DBFieldNullableLong]
        /// <summary>
        /// gets or sets identifier for the network folder used for program backup after DNC
        /// </summary>
        public int? NCFolderNr
        {
            get { return _NCFolderNr; }
            set
            {
                if (_NCFolderNr != value)
                {
                    _NCFolderNr = value;
                    if (_NCFolderNr == null)
                    {
                        // Just like the tool list, a null folder number still leaves an unfilled
                        // folder object with id 0, so the NCFolder getters never meet null after a
                        // change.
                        ncFolder = new NCFolder(WTDP, 0);
                    }
                    else
                    {
                        ncFolder = new NCFolder(WTDP, (long)_NCFolderNr);
                        ncFolder.FillData(true);
                    } // end if 
                    OnPropertyChanged("NCFolderNr");
                }
            }
        }
        /// <summary>
        /// ncFolder is set by the constructors (an empty folder with id 0) and by NCFolderNr.
        /// </summary>
        private NCFolder ncFolder;

        public string NCFolderName
        {
            get
            {
                return ncFolder.Name;
            }
        }

        public string NCFolderDescript1
        {
            get
            {
                return ncFolder.Descript1;
            }
        }

        public int NCFolderNCMachineNr
        {
            get
            {
                return ncFolder.NCMachineNr;
            }
        }

        private long _Effort;
        [DBFieldLong]
        /// <summary>
        /// gets or sets effort necessary for this job in production planning
        /// </summary>
        public long Effort
        {
            get { return _Effort; }
            set
            {
                if (value != _Effort)
                {
                    _Effort = value;
                    OnPropertyChanged("Effort");
                } // end if 
            } // end set
        }

        /// <summary>
        /// The S00 to S80 pairs record when and by whom each work step was done; the numbers match
        /// the step ids in JobStepType.AllJobStepsList. None of them is copyable, so a copy starts
        /// with no steps done.
        /// </summary>
        private DateTime? _S00Date;
        /// <summary>
        /// DefaultValue null lets a step that has not been processed keep a null date in the
        /// database instead of a minimum date.
        /// </summary>
        [DBFieldDateTime(Copyable=false, DefaultValue = null)]
        /// <summary>
        /// gets or sets date of processing init step 
        /// </summary>
        public DateTime? S00Date
        {
            get { return _S00Date; }
            set
            {
                if (value != _S00Date)
                {
                    _S00Date = value;
                    OnPropertyChanged("S00Date");
                } // end if 
            } // end set
        }

        private string _S00User;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who processed init step 
        /// </summary>
        public string S00User
        {
            get { return _S00User; }
            set
            {
                if (value != _S00User)
                {
                    _S00User = value;
                    OnPropertyChanged("S00User");
                } // end if 
            } // end set
        }

        private DateTime? _S10Date;
        [DBFieldDateTime(Copyable=false, DefaultValue = null)]
        /// <summary>
        /// gets or sets date of processing NC program preparation step 
        /// </summary>
        public DateTime? S10Date
        {
            get { return _S10Date; }
            set
            {
                if (value != _S10Date)
                {
                    _S10Date = value;
                    OnPropertyChanged("S10Date");
                } // end if 
            } // end set
        }
        private string _S10User;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who processed NC program preparation step 
        /// </summary>
        public string S10User
        {
            get { return _S10User; }
            set
            {
                if (value != _S10User)
                {
                    _S10User = value;
                    OnPropertyChanged("S10User");
                } // end if 
            } // end set
        }

        private DateTime? _S20Date;
        [DBFieldDateTime(Copyable=false, DefaultValue = null)]
        /// <summary>
        /// gets or sets date of processing preset step 
        /// </summary>
        public DateTime? S20Date
        {
            get { return _S20Date; }
            set
            {
                if (value != _S20Date)
                {
                    _S20Date = value;
                    OnPropertyChanged("S20Date");
                } // end if 
            } // end set
        }

        private string _S20User;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who processed preset step 
        /// </summary>
        public string S20User
        {
            get { return _S20User; }
            set
            {
                if (value != _S20User)
                {
                    _S20User = value;
                    OnPropertyChanged("S20User");
                } // end if 
            } // end set
        }

        private DateTime? _S30Date;
        [DBFieldDateTime(Copyable=false, DefaultValue = null)]
        /// <summary>
        /// gets or sets date of processing NC data planning step 
        /// </summary>
        public DateTime? S30Date
        {
            get { return _S30Date; }
            set
            {
                if (value != _S30Date)
                {
                    _S30Date = value;
                    OnPropertyChanged("S30Date");
                } // end if 
            } // end set
        }

        private string _S30User;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who processed NC data planning step 
        /// </summary>
        public string S30User
        {
            get { return _S30User; }
            set
            {
                if (value != _S30User)
                {
                    _S30User = value;
                    OnPropertyChanged("S30User");
                } // end if 
            } // end set
        }

        private DateTime? _S40Date;
        [DBFieldDateTime(Copyable=false, DefaultValue = null)]
        /// <summary>
        /// gets or sets date of processing NC program simulation step 
        /// </summary>
        public DateTime? S40Date
        {
            get { return _S40Date; }
            set
            {
                if (value != _S40Date)
                {
                    _S40Date = value;
                    OnPropertyChanged("S40Date");
                } // end if 
            } // end set
        }
        private string _S40User;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who processed NC program simulation step 
        /// </summary>
        public string S40User
        {
            get { return _S40User; }
            set
            {
                if (value != _S40User)
                {
                    _S40User = value;
                    OnPropertyChanged("S40User");
                } // end if 
            } // end set
        }

        private DateTime? _S50Date;
        [DBFieldDateTime(Copyable=false, DefaultValue = null)]
        /// <summary>
        /// gets or sets date of processing load step 
        /// </summary>
        public DateTime? S50Date
        {
            get { return _S50Date; }
            set
            {
                if (value != _S50Date)
                {
                    _S50Date = value;
                    OnPropertyChanged("S50Date");
                } // end if 
            } // end set
        }

        private string _S50User;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who processed load step 
        /// </summary>
        public string S50User
        {
            get { return _S50User; }
            set
            {
                if (value != _S50User)
                {
                    _S50User = value;
                    OnPropertyChanged("S50User");
                } // end if 
            } // end set
        }

        private DateTime? _S60Date;
        [DBFieldDateTime(Copyable=false, DefaultValue = null)]
        /// <summary>
        /// gets or sets date of processing manufacturing step 
        /// </summary>
        public DateTime? S60Date
        {
            get { return _S60Date; }
            set
            {
                if (value != _S60Date)
                {
                    _S60Date = value;
                    OnPropertyChanged("S60Date");
                } // end if 
            } // end set
        }

        private string _S60User;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who processed manufacturing step 
        /// </summary>
        public string S60User
        {
            get { return _S60User; }
            set
            {
                if (value != _S60User)
                {
                    _S60User = value;
                    OnPropertyChanged("S60User");
                } // end if 
            } // end set
        }

        private DateTime? _S70Date;
        [DBFieldDateTime(Copyable=false, DefaultValue = null)]
        /// <summary>
        /// gets or sets date of processing program copy-in step 
        /// </summary>
        public DateTime? S70Date
        {
            get { return _S70Date; }
            set
            {
                if (value != _S70Date)
                {
                    _S70Date = value;
                    OnPropertyChanged("S70Date");
                } // end if 
            } // end set
        }

        private string _S70User;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who processed program copy-in step 
        /// </summary>
        public string S70User
        {
            get { return _S70User; }
            set
            {
                if (value != _S70User)
                {
                    _S70User = value;
                    OnPropertyChanged("S70User");
                } // end if 
            } // end set
        }

        private DateTime? _S80Date;
        [DBFieldDateTime(Copyable=false, DefaultValue = null)]
        /// <summary>
        /// gets or sets date of processing unload step 
        /// </summary>
        public DateTime? S80Date
        {
            get { return _S80Date; }
            set
            {
                if (value != _S80Date)
                {
                    _S80Date = value;
                    OnPropertyChanged("S80Date");
                } // end if 
            } // end set
        }

        private string _S80User;
        [DBFieldString(Copyable=false)]
        /// <summary>
        /// gets or sets user who processed unload step    
        /// </summary>
        public string S80User
        {
            get { return _S80User; }
            set
            {
                if (value != _S80User)
                {
                    _S80User = value;
                    OnPropertyChanged("S80User");
                } // end if 
            } // end set
        }

        public Job()
            : base()
        {
            ncFolder = new NCFolder(WTDP, 0);
        } // end constructor

        /// <summary>
        /// constructor
        /// </summary>
        public Job(WTDataProvider _wtdp)
            : base(_wtdp)
        {
            ncFolder = new NCFolder(WTDP, 0);
        } // end constructor

        /// <summary>
        /// constructor
        /// uses given data provider and id
        /// </summary>
        /// <param name="_wtdp">data provider to attach</param>
        /// <param name="id">id of entity -> last segment of database key</param>
        public Job(WTDataProvider _wtdp, long id)
            : base(_wtdp)
        {
            ID = id;
            // Start with an empty folder with id 0 so the NCFolder getters work before NCFolderNr
            // is ever set; the other constructors do the same.
            ncFolder = new NCFolder(WTDP, 0);
        } // end constructor

        /// <summary>
        /// fills object variables from given data set
        /// </summary>
        /// <param name="wtds">sufficient filled data set</param>
        protected override void FillDataFromWTDataSet(WTDataSet wtds)
        {
            base.FillDataFromWTDataSet(wtds);
            // This clears Changed, since the notices raised by the setters while loading would
            // otherwise mark a freshly read job as changed.
            Changed = false;  // unnecessary, but to show that reading comes not from selection masks
        } // end procedure FillDataFromWTDataSet

        /// <summary>
        /// inserts this instance into database
        /// </summary>
        public override long DBInsert()
        {
            // The creation stamp is set just before the base insert so it ends up in the inserted
            // row; appUser has to be set beforehand or this line throws.
            GDate = DateTime.Now;
            GUser = ZendaViaApplication.appUser.Name;
            return base.DBInsert();
        }

        public override string ToString()
        {
            string result;
            // toolList is formatted via its own ToString, and a null value shows up empty.
            result = string.Format("{0} instance: Id={1}, MLocationId='{2}', ToolList={3}...",
                                   GetType().Name, 
                                   ID,
                                   MLocationId,
                                   toolList
                                   );
            return result;
        } // end procedure ToString

    }
}
