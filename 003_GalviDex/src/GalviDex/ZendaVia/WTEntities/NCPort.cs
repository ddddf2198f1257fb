using System;
using System.Collections.Generic;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Encapsulates one database entry for a port of a specific network object. This class implements all functionality for 
    /// setting and getting values of a network port. 
    /// </summary>
    [DBTable("NCPorts", KeyName = "Nr")]
    public class NCPort : WTEntity
    {
        #region Database mapped fields
        private int _WorkstationId;

        /// <summary>
        /// This mapping together with NCMachineNr and NCObjectTypeNr is the triple that
        /// NCPortsByWksMachineObjectType filters on.
        /// </summary>
        [DBFieldInt]
        public int WorkstationId
        {
            get { return _WorkstationId; }
            set
            {
                if (value != _WorkstationId)
                {
                    _WorkstationId = value;
                    OnPropertyChanged("WorkstationId");
                }
            }
        }

        private int _NCMachineNr;

        [DBFieldInt]
        public int NCMachineNr
        {
            get { return _NCMachineNr; }
            set
            {
                if (value != _NCMachineNr)
                {
                    _NCMachineNr = value;
                    OnPropertyChanged("NCMachineNr");
                }
            }
        }

        private int _NCObjectTypeNr;

        [DBFieldInt]
        public int NCObjectTypeNr
        {
            get { return _NCObjectTypeNr; }
            set
            {
                if (value != _NCObjectTypeNr)
                {
                    _NCObjectTypeNr = value;
                    OnPropertyChanged("NCObjectTypeNr");
                }
            }
        }

        private string _Caption;

        [DBFieldString]
        public string Caption
        {
            get { return _Caption; }
            set
            {
                if (value != _Caption)
                {
                    _Caption = value;
                    OnPropertyChanged("Caption");
                }
            }
        }

        private string _Descript;

        [DBFieldString]
        public string Descript
        {
            get { return _Descript; }
            set
            {
                if (value != _Descript)
                {
                    _Descript = value;
                    OnPropertyChanged("Descript");
                }
            }
        }


        private byte[] _CommSettings;

        /// <summary>
        /// Opaque communication settings stored as a BLOB; the array is held by reference and the
        /// change check compares references only.
        /// </summary>
        [DBFieldBLOB()]
        public byte[] CommSettings
        {
            get { return _CommSettings; }
            set
            {
                if (value != _CommSettings)
                {
                    _CommSettings = value;
                    OnPropertyChanged("CommSettings");
                }
            }
        }

        private short _CommHandlingAsShort;

        /// <summary>
        /// Stored as a short in the CommHandling column; the typed property below casts it without
        /// validation.
        /// </summary>
        [DBFieldShort(DBFieldName = "CommHandling")]
        public short CommHandlingAsShort
        {
            get { return _CommHandlingAsShort; }
            set
            {
                if (value != _CommHandlingAsShort)
                {
                    _CommHandlingAsShort = value;
                    OnPropertyChanged("CommHandlingAsShort");
                }
            }
        }

        public COMM_HANDLING CommHandling
        {
            get { return (COMM_HANDLING)CommHandlingAsShort; }
            // Assigning through the enum still goes through CommHandlingAsShort, so the change
            // notification reports "CommHandlingAsShort".
            set { CommHandlingAsShort = (short)value; }
        }


        private bool _UseCmdLineIn;

        [DBFieldBool]
        public bool UseCmdLineIn
        {
            get { return _UseCmdLineIn; }
            set
            {
                if (value != _UseCmdLineIn)
                {
                    _UseCmdLineIn = value;
                    OnPropertyChanged("UseCmdLineIn");
                }
            }
        }

        private bool _UseCmdLineOut;

        [DBFieldBool]
        public bool UseCmdLineOut
        {
            get { return _UseCmdLineOut; }
            set
            {
                if (value != _UseCmdLineOut)
                {
                    _UseCmdLineOut = value;
                    OnPropertyChanged("UseCmdLineOut");
                }
            }
        }

        private string _CommandExeIn;

        [DBFieldString]
        public string CommandExeIn
        {
            get { return _CommandExeIn; }
            set
            {
                if (value != _CommandExeIn)
                {
                    _CommandExeIn = value;
                    OnPropertyChanged("CommandExeIn");
                }
            }
        }

        private string _CommandParamsIn;

        [DBFieldString]
        public string CommandParamsIn
        {
            get { return _CommandParamsIn; }
            set
            {
                if (value != _CommandParamsIn)
                {
                    _CommandParamsIn = value;
                    OnPropertyChanged("CommandParamsIn");
                }
            }
        }

        private string _CommandExeOut;

        [DBFieldString]
        public string CommandExeOut
        {
            get { return _CommandExeOut; }
            set
            {
                if (value != _CommandExeOut)
                {
                    _CommandExeOut = value;
                    OnPropertyChanged("CommandExeOut");
                }
            }
        }

        private string _CommandParamsOut;

        [DBFieldString]
        public string CommandParamsOut
        {
            get { return _CommandParamsOut; }
            set
            {
                if (value != _CommandParamsOut)
                {
                    _CommandParamsOut = value;
                    OnPropertyChanged("CommandParamsOut");
                }
            }
        }

        #endregion
        #region Initializer
        /// <summary>
        /// Initialises a specific NCPort for a given database
        /// </summary>
        /// <param name="_wtdp">WT database provider</param>
        /// <param name="activeNr">ID of NCPort</param>
        public NCPort(WTDataProvider _wtdp, long activeNr)
            : base(_wtdp, activeNr)
        {
        }

        /// <summary>
        /// Initialises an empty object instance
        /// </summary>
        public NCPort()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// Does that PC have NCPorts at all? As long as your workstation has not a single NCPort defined, you not even need to kill child processes!
        /// Because you cannot start child processes via NCPort.
        /// </summary>
        /// <param name="workstationId">The workstation Id. You can get it with WTProcess.ProcessId.</param>
        public static bool HasPortsForWorkstation(object workstationId)
        {
            // Uses the global data provider rather than an instance connection. The workstation id
            // is formatted straight into the SQL text, and TOP 1 is enough because only existence
            // is tested.
            return WTDataBound.GetWTDataProvider().OpenDataTable("SELECT TOP 1 Nr FROM NCPorts WHERE WorkstationId = {0}", workstationId).Rows.Count > 0;
        }
    }

    /// <summary>
    /// Encapsulates one database entry for 3 foreign keys. This class implements all functionality for setting and 
    /// getting 3 foreign database keys for a given table instance
    /// </summary>
    /// <typeparam name="T">Type of database 
    /// </typeparam>
    public abstract class Foreign3XEntitiesList<T> : Foreign2XEntitiesList<T> where T : WTEntity, new()
    {
        /// <summary>
        /// ID of internal reference table
        /// </summary>
        protected int ParentId3;

        /// <summary>
        /// Initializes a new list into which the requested database rows are to be loaded with an additional ID of parental table.
        /// </summary>
        /// <param name="wtdp">WT database provider</param>
        /// <param name="parentId">ID of per. table foreign key</param>
        /// <param name="parentId2">2nd foreign key ID</param>
        /// <param name="parentId3">3rd foreign key ID</param>
        public Foreign3XEntitiesList(WTDataProvider wtdp, int parentId, int parentId2, int parentId3)
            : base(wtdp, parentId, parentId2)
        {
            // The third key is stored before any load, so GetQuery in derived lists can read it.
            ParentId3 = parentId3;
        }

        /// <summary>
        /// Loads already existings list with ID specified with an additional ID of internal reference table.
        /// </summary>
        /// <param name="pId1">ID of first foreign database table</param>
        /// <param name="pId2">ID of second foreign table key</param>
        /// <param name="pId3">ID of third foreign table key</param>
        public virtual void Load(int pId1, int pId2, int pId3)
        {
            // ParentId3 has to be set before the base Load runs, because that load builds the
            // query that reads it.
            ParentId3 = pId3;
            base.Load(pId1, pId2);
        }
    }

    /// <summary>
    /// List of all network ports by worktype ID, machine ID and object type ID
    /// </summary>
    /// <remarks>
    /// This list is always a filtered list based on the related key ids of foreign tables. each working type can be linked to NC machine and for each 
    /// NC machine several network object types can be defined. 
    /// </remarks>
    public class NCPortsByWksMachineObjectType : Foreign3XEntitiesList<NCPort>
    {
        /// <summary>
        /// Initializes a new list with predefined Machine ID and ObjectType ID, which should be unique for ech NCPort.
        /// </summary>
        /// <param name="wtdp">WT database provider</param>
        /// <param name="WorkstationId">Current login-workstation id</param>
        /// <param name="NCMachineNr">ID of NC machine</param>
        /// <param name="NCObjectTypeNr">ID of network object type</param>
        public NCPortsByWksMachineObjectType(WTDataProvider wtdp, int WorkstationId, int NCMachineNr, int NCObjectTypeNr)
            : base(wtdp, WorkstationId, NCMachineNr, NCObjectTypeNr)
        {
        }

        /// <summary>
        /// Loads the corresponding network ports for NC machine with predefined machine ID and ObjectType ID.
        /// </summary>
        /// <param name="WorkstationId">Current login-workstation id</param>
        /// <param name="NCMachineNr">ID of NC machine</param>
        /// <param name="NCObjectTypeNr">ID of network object type</param>
        public override void Load(int WorkstationId, int NCMachineNr, int NCObjectTypeNr)
        {
            base.Load(WorkstationId, NCMachineNr, NCObjectTypeNr);
        }

        protected override string GetQuery()
        {
            WTEntity sample = this.GetItemInstance();
            // Nr is selected explicitly next to the mapped fields. All three ids are formatted
            // into the SQL text, so the query returns every port on this workstation for this
            // machine and object type.
            return string.Format("SELECT Nr, {0} FROM {1} WHERE WorkstationId = {2} AND NCMachineNr = {3} AND NCObjectTypeNr = {4}", sample.DBMeta.GetFieldsAsString(), sample.TableName, ParentId, ParentId2, ParentId3);
        }
    }
}
