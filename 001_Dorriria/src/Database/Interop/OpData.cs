/*
 * Holds the settings and display state of a single machining operation as plain mutable fields.
 * Each property reads or writes its field directly, with no validation, conversion or change
 * notice. Some values belong together, such as a plane's ID and its name, or the two coolant
 * representations. These are stored independently, so a caller that changes one must update the
 * other itself. Nothing here ties IsDirty to the other setters; it changes only when assigned.
 */
namespace Dorriria.Database.Interop
{
    public class OpData
    {
        #region Fields
        int _opCode;
        int _opID;
        int _programNo;
        int _toolNo;
        int _offsetRegNo;
        int _toolLengthOffsetRegNo;
        int _toolSlot;
        int _speed; // S word value
        /// <summary>
        /// Backs MaxSpindleSpeed; the field and property names differ, so search for both when
        /// tracing this value.
        /// </summary>
        int _maxCssSpeed;
        bool _isCSS;
        double _feedRate;
        double _plungeRate;
        double _retractRate;
        /// <summary>
        /// Held as a plain int rather than Materials, so any integer is accepted, including the
        /// default 0, which matches no Materials member.
        /// </summary>
        int _material;
        string _comment;
        /// <summary>
        /// Reachable from outside only through the read-only CoolantCode property, and held apart
        /// from _coolantParams.
        /// </summary>
        Types.CoolantMode _coolant;
        Operations.Types.CoolantParams _coolantParams; // Coolant on/off state and positions for each nozzle.
        bool _isSelected;
        bool _isDirty;
        bool _isLocked;
        bool _isVisible;
        bool _isGhosted;
        bool _isTransformOp;
        OpProductType _productType;

        // Planes
        int _toolPlaneID;
        int _csPlaneID;
        int _wcsPlaneID;
        string _toolPlaneName;
        string _csPlaneName;
        string _wcsPlaneName;

        // Group ID's
        int _ncgGroupIndex;
        /// <summary>
        /// Backs MachineGroupID, while the field above backs ToolpathGroupID.
        /// </summary>
        int _mcgGroupIndex;

        // Output Name
        string _ncNum;
        #endregion Fields

        #region enums
        /// <summary>
        /// Unknown comes first and so has value 0, which is what ProductType holds on a new OpData
        /// until set; Mill through Wire follow as 1 to 4.
        /// </summary>
        public enum OpProductType
        {
            Unknown, // = 0
            Mill,
            Router,
            Lathe,
            Wire
        }
        
        /// <summary>
        /// Numbering starts at 1, so HSS = 1 through USER_2 = 6; for example, a ToolMaterial of 3
        /// cast to Materials gives TIN_COATED.
        /// </summary>
        public enum Materials
        {
            HSS = 1,
            CARBIDE,
            TIN_COATED,
            CERAMIC,
            USER_1,
            USER_2
        }
        #endregion 

        #region Properties
        public int OpCode
        {
            get
            {
                return _opCode;
            }
            set
            {
                _opCode = value;
            }
        }

        public int OpId
        {
            get
            {
                return _opID;
            }
            set
            {
                _opID = value;
            }
        }

        public int ProgramNumber
        {
            get
            {
                return _programNo;
            }
            set
            {
                _programNo = value;
            }
        }

        public int ToolNumber
        {
            get
            {
                return _toolNo;
            }
            set
            {
                _toolNo = value;
            }
        }

        /// <summary>
        /// Backed by _offsetRegNo; ToolLengthOffset below has its own field, so the two are set
        /// independently.
        /// </summary>
        public int ToolOffset
        {
            get
            {
                return _offsetRegNo;
            }
            set
            {
                _offsetRegNo = value;
            }
        }

        public int ToolLengthOffset
        {
            get
            {
                return _toolLengthOffsetRegNo;
            }
            set
            {
                _toolLengthOffsetRegNo = value;
            }
        }

        public int ToolSlot
        {
            get
            {
                return _toolSlot;
            }
            set
            {
                _toolSlot = value;
            }
        }

        public int SpindleSpeed
        {
            get
            {
                return _speed;
            }
            set
            {
                _speed = value;
            }
        }

		/// <summary>
		/// Reads and writes _maxCssSpeed; it is independent of SpindleSpeed, and nothing here
		/// checks that SpindleSpeed stays within it.
		/// </summary>
		public int MaxSpindleSpeed
		{
			get
			{
				return _maxCssSpeed;
			}
			set
			{
				_maxCssSpeed = value;
			}
		}

        /// <summary>
        /// Only a flag; switching it does not alter SpindleSpeed or MaxSpindleSpeed.
        /// </summary>
        public bool IsSpindleCSS
        {
            get
            {
                return _isCSS;
            }
            set
            {
                _isCSS = value;
            }
        }

        public double FeedRate
        {
            get
            {
                return _feedRate;
            }
            set
            {
                _feedRate = value;
            }
        }

        public double PlungeRate
        {
            get
            {
                return _plungeRate;
            }
            set
            {
                _plungeRate = value;
            }
        }

        public double RetractRate
        {
            get
            {
                return _retractRate;
            }
            set
            {
                _retractRate = value;
            }
        }

        /// <summary>
        /// Accepts any int; compare or cast it against Materials, whose first member is 1, not 0.
        /// </summary>
        public int ToolMaterial
        {
            get
            {
                return _material;
            }
            set
            {
                _material = value;
            }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
            }
        }

        /// <summary>
        /// Has no setter, so it only reports _coolant; setting Coolant below leaves this value
        /// unchanged.
        /// </summary>
        public Types.CoolantMode CoolantCode
        {
            get
            {
                return _coolant;
            }
        }

        // Coolant on/off & positions
        public Operations.Types.CoolantParams Coolant
        {
            get { return _coolantParams; }
            // Replaces the whole CoolantParams at once; nothing merges it with the earlier states
            // and positions.
            set { _coolantParams = value; }
        }


        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
            }
        }

        /// <summary>
        /// Changes only when assigned; none of the other setters mark the operation dirty.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
            set
            {
                _isDirty = value;
            }
        }

        public bool IsLocked
        {
            get
            {
                return _isLocked;
            }
            set
            {
                _isLocked = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
            }
        }

        public bool IsGhosted
        {
            get
            {
                return _isGhosted;
            }
            set
            {
                _isGhosted = value;
            }
        }

        /// <summary>
        /// Unlike the other display flags, this one has no matching OpFlag member in OpSettings.
        /// </summary>
        public bool IsTransformOp
        {
            get
            {
                return _isTransformOp;
            }
            set
            {
                _isTransformOp = value;
            }
        }

        /// <summary>
        /// Defaults to OpProductType.Unknown (0) until set.
        /// </summary>
        public OpProductType ProductType
        {
            get
            {
                return _productType;
            }
            set
            {
                _productType = value;
            }
        }

        /// <summary>
        /// The ID and ToolPlaneName are separate fields, so changing one does not refresh the
        /// other; the same holds for the construction and WCS planes below.
        /// </summary>
        public int ToolPlaneID
        {
            get
            {
                return _toolPlaneID;
            }
            set
            {
                _toolPlaneID = value;
            }
        }

        public int ConstructionPlaneID
        {
            get
            {
                return _csPlaneID;
            }
            set
            {
                _csPlaneID = value;
            }
        }

        public int WCSPlaneID
        {
            get
            {
                return _wcsPlaneID;
            }
            set
            {
                _wcsPlaneID = value;
            }
        }

        public string ToolPlaneName
        {
            get
            {
                return _toolPlaneName;
            }
            set
            {
                _toolPlaneName = value;                
            }
        }

        public string ConstructionPlaneName
        {
            get
            {
                return _csPlaneName;
            }
            set
            {
                _csPlaneName = value;
            }
        }

        public string WCSPlaneName
        {
            get
            {
                return _wcsPlaneName;
            }
            set
            {
                _wcsPlaneName = value;
            }
        }

        /// <summary>
        /// Backed by _ncNum; like the other string properties it is null until assigned.
        /// </summary>
        public string NCIName
        {
            get
            {
                return _ncNum;
            }
            set
            {
                _ncNum = value;
            }
        }

        /// <summary>
        /// Backed by _ncgGroupIndex.
        /// </summary>
        public int ToolpathGroupID
        {
            get
            {
                return _ncgGroupIndex;
            }
            set
            {
                _ncgGroupIndex = value;
            }
        }

        /// <summary>
        /// Backed by _mcgGroupIndex; defaults to 0 like every int field here.
        /// </summary>
        public int MachineGroupID
        {
            get
            {
                return _mcgGroupIndex;
            }
            set
            {
                _mcgGroupIndex = value;
            }
        }

        #endregion
    }
}
