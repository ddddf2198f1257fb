using System;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
	/// <summary>
	/// ToolDuplo entity class based on table ToolDuplos.
	/// </summary>
	[DBTable("ToolDuplos")]
	public class ToolDuplo : WTEntity
	{
		#region Private fields
		// Tool data
		private int _ToolNr;
		private Tool tool;

		private int _DuploNr;

		// Location data
		private int? _PrevLoc;		
		private Location PrevLocation;

		private int? _PrevPlace;		
		private LocationPlace PrevLocationPlace;

		private long _CurLoc;
		
		private int? _CurPlace;		
		private LocationPlace CurLocationPlace;

		private int? _DefPlace;

		// Other members
		private int _Station;
		private int _T;
		private long _ToolLife;
		private int _D1;
		private double _D1val;
		private int _H1;
		private double _H1val;
		private int _D2;
		private double _D2val;
		private int _H2;
		private double _H2val;
		private int _D3;
		private double _D3val;
		private int _H3;
		private double _H3val;
		private DateTime? _Measured;
		private DateTime? _LastUsed;
		private bool _Locked;
		private DateTime _GDate;
		private string _GUser;
		private DateTime _MDate;
		private string _MUser;		
		#endregion

		#region Public properties
		[DBFieldLong(Autonumber = true)]
		public long ID
		{
			get { return this.Nr; }
			set { this.Nr = value; }
		}
		/// <summary>
		/// ID (Nr) as Integer (type cast)
		/// </summary>
		public int IDAsInt
		{
			set { this.Nr = value; }
			get { return Convert.ToInt32(this.Nr); }
		}


		/// <summary>
		/// Tool Number
		/// </summary>
		[DBFieldInt]
		public int ToolNr
		{
			get { return _ToolNr; }
			set
			{
				// Changed is only ever set here, never cleared, so a later equal assignment does
				// not undo an earlier change.
				this.Changed |= this._ToolNr != value;
				this._ToolNr = value;
				if (this._ToolNr > 0)
				{
					// Setting ToolNr loads the Tool at once, so ToolNr must be set before Replace
					// or ReadyNewInstance read this.tool; a value of zero or below clears the
					// tool.
					this.tool = new Tool(this.WTDP, value);
					this.tool.FillData(true);					
				}
				else this.tool = null;
			}
		}
		/// <summary>
		/// Returns an empty string when no tool is loaded, otherwise "Descript, Design".
		/// </summary>
		public string ToolText
		{
			get
			{
				if (this.tool != null) return this.tool.Descript + ", " + this.tool.Design;
				else return "";
			}
		}
		public float ToolsToolLife
		{
			// Throws when ToolNr is zero or below, because the tool is then null.
			get { return this.tool.ToolLife; }
		}

		/// <summary>
		/// Duplo Number
		/// </summary>
		[DBFieldInt(Copyable = false)]
		public int DuploNr
		{
			get { return _DuploNr; }
			set { this.Changed |= this._DuploNr != value; this._DuploNr = value; }
		}

		/// <summary>
		/// Location Nr of previous location
		/// </summary>
		[DBFieldInt(DefaultValue = null, Copyable = false)]
		public int? PrevLoc
		{
			get { return _PrevLoc; }
			set
			{
				this.Changed |= this._PrevLoc != value;
				this._PrevLoc = value;
				// The Location is loaded every time PrevLoc is assigned, so each non-null
				// assignment costs one database read.
				if (!value.HasValue) PrevLocation = null;
				else
				{
					PrevLocation = new Location(this.WTDP, Convert.ToInt64(value));
					PrevLocation.FillData();
				}
			}
		}
		public string PrevLocName
		{
			get
			{
				if (PrevLocation != null) return PrevLocation.Name;
				else return "";
			}
		}

		/// <summary>
		/// Previous Location Place Nr
		/// </summary>
		[DBFieldInt(DefaultValue = null, Copyable = false)]
		public int? PrevPlace
		{
			get { return _PrevPlace; }
			set
			{
				this.Changed |= this._PrevPlace != value;
				this._PrevPlace = value;
				if (!value.HasValue) PrevLocationPlace = null;
				else
				{
					// PrevPlace, like CurPlace, loads its LocationPlace on every non-null
					// assignment; the PPlace and CPlace getters below fall back to 0 or an empty
					// string when nothing is loaded.
					PrevLocationPlace = new LocationPlace(this.WTDP, Convert.ToInt64(value));
					PrevLocationPlace.FillData();
				}
			}
		}
		public int PPlaceD1
		{
			get
			{
				if (PrevLocationPlace != null) return PrevLocationPlace.Dim1;
				else return 0;
			}
		}
		public int PPlaceD2
		{
			get
			{
				if (PrevLocationPlace != null) return PrevLocationPlace.Dim2;
				else return 0;
			}
		}
		public int PPlaceD3
		{
			get
			{
				if (PrevLocationPlace != null) return PrevLocationPlace.Dim3;
				else return 0;
			}
		}
		public string PPlaceName
		{
			get
			{
				if (PrevLocationPlace != null) return PrevLocationPlace.Name;
				else return "";
			}
		}

		/// <summary>
		/// Current Location Nr
		/// </summary>
		[DBFieldLong]
		public long CurLoc
		{
			// Unlike the place properties, CurLoc keeps only the number and loads no Location
			// object.
			get { return _CurLoc; }
			set
			{
				this.Changed |= this._CurLoc != value;
				this._CurLoc = value;
			}
		}

		/// <summary>
		/// Currecnt Location Place Nr
		/// </summary>
		[DBFieldInt(DefaultValue = null)]
		public int? CurPlace
		{
			get { return _CurPlace; }
			set
			{
				this.Changed |= this._CurPlace != value;
				this._CurPlace = value;
				if (!value.HasValue) CurLocationPlace = null;
				else
				{
					CurLocationPlace = new LocationPlace(this.WTDP, Convert.ToInt64(value));
					CurLocationPlace.FillData();
				}
			}
		}
		public int CPlaceD1
		{
			get
			{
				if (CurLocationPlace != null) return CurLocationPlace.Dim1;
				else return 0;
			}
		}
		public int CPlaceD2
		{
			get
			{
				if (CurLocationPlace != null) return CurLocationPlace.Dim2;
				else return 0;
			}
		}
		public int CPlaceD3
		{
			get
			{
				if (CurLocationPlace != null) return CurLocationPlace.Dim3;
				else return 0;
			}
		}
		public string CPlaceName
		{
			get
			{
				if (CurLocationPlace != null) return CurLocationPlace.Name;
				else return "";
			}
		}

		/// <summary>
		/// Default Location Place Nr
		/// </summary>
		[DBFieldInt(DefaultValue = null)]
		public int? DefPlace
		{
			get { return _DefPlace; }
			set
			{
				this.Changed |= this._DefPlace != value;
				this._DefPlace = value;
			}
		}

		/// <summary>
		/// Tool Dude Station
		/// </summary>
		[DBFieldInt]
		public int Station
		{
			get { return _Station; }
			set { this.Changed |= this._Station != value; this._Station = value; }
		}

		/// <summary>
		/// T Nr of tool
		/// </summary>
		[DBFieldInt]
		public int T
		{
			get { return _T; }
			set { this.Changed |= this._T != value; this._T = value; }
		}

		/// <summary>
		/// Toll life
		/// </summary>
		[DBFieldLong(Copyable = false)]
		public long ToolLife
		{
			get { return _ToolLife; }
			set { this.Changed |= this._ToolLife != value; this._ToolLife = value; }
		}

		/// <summary>
		/// D1 number
		/// </summary>
		[DBFieldInt]
		public int D1
		{
			get { return _D1; }
			set { this.Changed |= this._D1 != value; this._D1 = value; }
		}

		/// <summary>
		/// D1 value
		/// </summary>
		[DBFieldFloat]
		public double D1val
		{
			get { return _D1val; }
			set { this.Changed |= this._D1val != value; this._D1val = value; }
		}

		/// <summary>
		/// H1 number
		/// </summary>
		[DBFieldInt]
		public int H1
		{
			get { return _H1; }
			set { this.Changed |= this._H1 != value; this._H1 = value; }
		}

		/// <summary>
		/// H1 value
		/// </summary>
		[DBFieldFloat]
		public double H1val
		{
			get { return _H1val; }
			set { this.Changed |= this._H1val != value; this._H1val = value; }
		}

		/// <summary>
		/// D2 number
		/// </summary>
		[DBFieldInt]
		public int D2
		{
			get { return _D2; }
			set { this.Changed |= this._D2 != value; this._D2 = value; }
		}

		/// <summary>
		/// D2 value
		/// </summary>
		[DBFieldFloat]
		public double D2val
		{
			get { return _D2val; }
			set { this.Changed |= this._D2val != value; this._D2val = value; }
		}

		/// <summary>
		/// H2 number
		/// </summary>
		[DBFieldInt]
		public int H2
		{
			get { return _H2; }
			set { this.Changed |= this._H2 != value; this._H2 = value; }
		}

		/// <summary>
		/// H2 value
		/// </summary>
		[DBFieldFloat]
		public double H2val
		{
			get { return _H2val; }
			set { this.Changed |= this._H2val != value; this._H2val = value; }
		}

		/// <summary>
		/// D3 number
		/// </summary>
		[DBFieldInt]
		public int D3
		{
			get { return _D3; }
			set { this.Changed |= this._D3 != value; this._D3 = value; }
		}

		/// <summary>
		/// D3 value
		/// </summary>
		[DBFieldFloat]
		public double D3val
		{
			get { return _D3val; }
			set { this.Changed |= this._D3val != value; this._D3val = value; }
		}

		/// <summary>
		/// H3 number
		/// </summary>
		[DBFieldInt]
		public int H3
		{
			get { return _H3; }
			set { this.Changed |= this._H3 != value; this._H3 = value; }
		}

		/// <summary>
		/// H3 value
		/// </summary>
		[DBFieldFloat]
		public double H3val
		{
			get { return _H3val; }
			set { this.Changed |= this._H3val != value; this._H3val = value; }
		}

		/// <summary>
		/// Measured value
		/// </summary>
		[DBFieldDateTime(DefaultValue=null)]
		public DateTime? Measured
		{
			get { return _Measured; }
			set { this.Changed |= this._Measured != value; this._Measured = value; }
		}

		/// <summary>
		/// Last Used value
		/// </summary>
		[DBFieldDateTime(DefaultValue = null, Copyable = false)]
		public DateTime? LastUsed
		{
			get { return _LastUsed; }
			set { this.Changed |= this._LastUsed != value; this._LastUsed = value; }
		}

		/// <summary>
		/// Locked flag
		/// </summary>
		[DBFieldBool(Copyable = false)]
		public bool Locked
		{
			get { return _Locked; }
			set { this.Changed |= this._Locked != value; this._Locked = value; }
		}

		/// <summary>
		/// Date of first record creation
		/// </summary>
		[DBFieldDateTime(Copyable = false)]
		public DateTime GDate
		{
			get { return _GDate; }
			set
			{
				this._GDate = value;
			}
		}

		/// <summary>
		/// User name on the first record creation
		/// </summary>
		[DBFieldString(Copyable = false)]
		public string GUser
		{
			get { return _GUser; }
			set
			{
				this._GUser = value;
			}
		}

		/// <summary>
		/// Date of last record change
		/// </summary>
		[DBFieldDateTime(Copyable = false)]
		public DateTime MDate
		{
			get { return _MDate; }
			set
			{
				this._MDate = value;
			}
		}

		/// <summary>
		/// User name on the last record change
		/// </summary>
		[DBFieldString(Copyable = false)]
		public string MUser
		{
			get { return _MUser; }
			set
			{
				this._MUser = value;
			}
		}

		/// <summary>
		/// Shows the last modifying user only while the record is locked; the setter ignores its
		/// value.
		/// </summary>
		public string LUser
		{
			get
			{
				if (this.Locked == false)
					return "";
				else
					return this.MUser;
			}
			set
			{
			}
		}
        #endregion

        #region Ctors and public methods and overrides
        public ToolDuplo() { }

		public ToolDuplo(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

		public override string ToString()
		{
			return string.Format("{0} instance: Id={1}, ToolNr='{2}', DuploNr={3}, MDate={4} ...",
				this.GetType().Name, this.ID, this.ToolNr, this.DuploNr, this.MDate);
		}

		/// <summary>
		/// After the base preparation, defaults are taken again from the same tool, which gives the
		/// copy a new DuploNr and fresh creation stamps.
		/// </summary>
		public override void PrepareThisForCopy()
		{
			base.PrepareThisForCopy();
			this.ReadyNewInstance(this.ToolNr);
		}

		// Static methods

		/// <summary>
		/// Gets new instance of ToolDuplo fully replaced.
		/// </summary>
		/// <param name="wtdp">WTDataProvider</param>
		/// <param name="toolNr">Tool Number</param>
		/// <returns>ToolDuplo</returns>
		public static ToolDuplo GetNewInstance(WTDataProvider wtdp, int toolNr)
		{
			var instance = new ToolDuplo(wtdp, 0);
			instance.ReadyNewInstance(toolNr);
			
			return instance;
		}

		/// <summary>
		/// Prepares ToolDuplo instance with data for given toolNr...
		/// </summary>
		/// <param name="toolNr">Tool Number</param>
		public void ReadyNewInstance(int toolNr)
		{
			// The order is required: Replace and the T assignment read the tool that this setter
			// loads, and a toolNr of zero or below leaves it null so they throw.
			this.ToolNr = toolNr;  // Provede ReadOne = True
			this.Replace();
			// For example, if the tool already has duplos 1 to 3, the new one gets 4.
			this.DuploNr = ToolDuplo.GetMaxDuploNr(this.WTDP, toolNr) + 1;
			this.T = this.tool.TNumber;
			// The new duplo is placed in the lowest-numbered location of type ToolCrib.
			this.CurLoc = LocationBase.GetMinLocationIdOfLocationType(this.WTDP, LocationType.ToolCrib);
		}

		/// <summary>
		/// Prepares its fields with default (replacement) values.
		/// </summary>
		public void Replace()
		{
			// Tool life is converted from the tool's float to long with rounding, not truncation.
			this.ToolLife = Convert.ToInt64(this.tool.ToolLife);
			this.MUser = this.GUser = ZendaViaApplication.appUser.Name;
			this.MDate = this.GDate = DateTime.Now;
		}

		/// <summary>
		/// Get Max DuploNr value of one tool.
		/// Néjvyšší číslo duplokazete 
		/// </summary>
		private static int GetMaxDuploNr(WTDataProvider wtdp, int toolNr)
		{
			// The result stays 1 when the dataset is empty, so the first duplo becomes 2. A row
			// holding a null maximum depends on GetFieldValueAsInt.
			int duploNr = 1;

			const string selectFormatString = "SELECT Max(ToolDuplos.DuploNr) AS MaxOfDuploNr FROM ToolDuplos WHERE ToolNr = {0};";
			// toolNr is an int, so formatting it straight into the SQL text adds only digits.
			string query = String.Format(selectFormatString, toolNr);
			using(var ds = wtdp.OpenDataset(query))
			{
				if(!ds.IsEmpty()) duploNr = ds.GetFieldValueAsInt("MaxOfDuploNr");
			}
			return duploNr;
		}

		/// <summary>
		/// Updates modified fields with now and its values...
		/// </summary>
		public void UpdateModified()
		{
			this.MDate = DateTime.Now;
			MUser = ZendaViaApplication.appUser.Name;
		}

		#endregion
	}
}
