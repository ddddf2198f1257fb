/*
 * Two entity types map rows of the ToolList table, keyed by Nr. ToolListTool carries the list,
 * tool and T numbers. ToolListToolExt adds position, correction, cutting and remark columns, and
 * after the base fill it loads the tool's Drawing from the Tools table in a second query keyed by
 * ToolNr. Every setter stores the value and raises OnPropertyChanged with the property name, so
 * bound views refresh on each assignment.
 */
using System;
using System.Data;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
	/// <summary>
	/// ToolListTool entity class based on table ToolList. Used for one tool data in tool list.
	/// </summary>
	[DBTable("ToolList", KeyName = "Nr")]  
	public class ToolListTool : WTEntity
	{

		#region Public properties
		[DBFieldLong]
		public int ToolListNr
		{
			get { return this._ToolListNr; }
			// Unlike a compare-then-notify setter, this setter and every other one here raise the
			// event even when the new value equals the old one.
			set
			{
				this._ToolListNr = value;
				OnPropertyChanged("ToolListNr");
			}
		}

		[DBFieldInt]
		public int ToolNr
		{
			get { return this._ToolNr; }
			set
			{
				this._ToolNr = value;
				OnPropertyChanged("ToolNr");
			}
		}

		[DBFieldInt]
		public int T
		{
			get { return this._T; }
			set
			{
				this._T = value;
				OnPropertyChanged("T");
			}
		}
		#endregion

		#region Fields
		private int _ToolListNr, _ToolNr, _T;
		#endregion
		#region Ctors and public methods and overrides
		/// <summary>
		/// Leaves the entity without a data provider or key; the derived class below has no such
		/// constructor.
		/// </summary>
		public ToolListTool() {}
		
		public ToolListTool(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) {}

		public override string ToString()
		{
			return String.Format("{0} instance: Nr={1}, ToolListNr='{2}', ToolNr={3}, T={4}", 
				GetType().Name, this.Nr, 
				this.ToolListNr, this.ToolNr, this.T);
		}
		#endregion
	}

	/// <summary>
	/// ToolListToolExt entity class based on Tools. Used for one tool data in tool list with additional properties.
	/// </summary>
	[DBTable("ToolList", KeyName = "Nr")]  
	public class ToolListToolExt : ToolListTool
	{
		#region Public properties
		/// <summary>
		/// These extra columns come from the same ToolList row as the base fields, since both
		/// classes name that table.
		/// </summary>
		[DBFieldInt]
		public int S
		{
			get { return this._S; }
			set
			{
				this._S = value;
				OnPropertyChanged("S");
			}
		}

		[DBFieldInt]
		public int Pos
		{
			get { return this._Pos; }
			set
			{
				this._Pos = value;
				OnPropertyChanged("Pos");
			}
		}

		[DBFieldInt]
		public int Revolver
		{
			get { return this._Revolver; }
			set
			{
				this._Revolver = value;
				OnPropertyChanged("Revolver");
			}
		}

		[DBFieldInt]
		public int Speed
		{
			get { return this._Speed; }
			set
			{
				this._Speed = value;
				OnPropertyChanged("Speed");
			}
		}

		/// <summary>
		/// D, H and the other nullable columns below can hold null, which a plain int field could
		/// not represent.
		/// </summary>
		[DBFieldInt]
		public int? D
		{
			get { return this._D; }
			set
			{
				this._D = value;
				OnPropertyChanged("D");
			}
		}

		[DBFieldInt]
		public int? H
		{
			get { return this._H; }
			set
			{
				this._H = value;
				OnPropertyChanged("H");
			}
		}

		[DBFieldInt]
		public int? D2
		{
			get { return this._D2; }
			set
			{
				this._D2 = value;
				OnPropertyChanged("D2");
			}
		}

		[DBFieldInt]
		public int? H2
		{
			get { return this._H2; }
			set
			{
				this._H2 = value;
				OnPropertyChanged("H2");
			}
		}

		[DBFieldInt]
		public int? D3
		{
			get { return this._D3; }
			set
			{
				this._D3 = value;
				OnPropertyChanged("D3");
			}
		}

		[DBFieldInt]
		public int? H3
		{
			get { return this._H3; }
			set
			{
				this._H3 = value;
				OnPropertyChanged("H3");
			}
		}

		[DBFieldInt]
		public int? Station
		{
			get { return this._Station; }
			set
			{
				this._Station = value;
				OnPropertyChanged("Station");
			}
		}

		[DBFieldInt]
		public int? Orientation
		{
			get { return this._Orientation; }
			set
			{
				this._Orientation = value;
				OnPropertyChanged("Orientation");
			}
		}

		/// <summary>
		/// For Rem, Time and Size the bracketed names are used as the column identifiers,
		/// bracket-quoted in the SQL sense, while the property names stay bare.
		/// </summary>
		[DBFieldString(DBFieldName = "[Rem]")]
		public string Rem
		{
			get { return this._Rem; }
			set
			{
				this._Rem = value;
				OnPropertyChanged("Rem");
			}
		}

		[DBFieldString]
		public string How
		{
			get { return this._How; }
			set
			{
				this._How = value;
				OnPropertyChanged("How");
			}
		}

		[DBFieldFloat(DBFieldName = "[Time]")]
		public float Time
		{
			get { return this._Time; }
			set
			{
				this._Time = value;
				OnPropertyChanged("Time");
			}
		}

		[DBFieldFloat(DBFieldName = "[Size]")]
		public float Size
		{
			get { return this._Size; }
			set
			{
				this._Size = value;
				OnPropertyChanged("Size");
			}
		}

		[DBFieldFloat]
		public float ToolQuantity
		{
			get { return this._ToolQuantity; }
			set
			{
				this._ToolQuantity = value;
				OnPropertyChanged("ToolQuantity");
			}
		}

		[DBFieldFloat]
		public float? OperatingTime
		{
			get { return this._OperatingTime; }
			set
			{
				this._OperatingTime = value;
				OnPropertyChanged("OperatingTime");
			}
		}

		[DBFieldFloat]
		public float? Feed
		{
			get { return this._Feed; }
			set
			{
				this._Feed = value;
				OnPropertyChanged("Feed");
			}
		}

		/// <summary>
		/// Unlike the mapped properties, Drawing carries no DBField attribute; FillDataFromDataRow
		/// sets it from the Tools table.
		/// </summary>
		public byte[] Drawing { get; set; } 

		#endregion

		#region Fields
		private int _S, 
			_Pos,
			_Revolver,
			_Speed;

		private int? _D,
			_H,
			_D2,
			_H2,
			_D3,
			_H3,
			_Station,
			_Orientation;
		
		private string _Rem,
			_How;

		private float _Time,
			_Size,
			_ToolQuantity;

		private float? _OperatingTime,
			_Feed;

		#endregion

		#region Ctors and public methods and overrides
		/// <summary>
		/// This is the class's only constructor. It needs a provider, because the Drawing query in
		/// FillDataFromDataRow runs through WTDP.
		/// </summary>
		public ToolListToolExt (WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) {}

		public override string ToString()
		{
			// Returns exactly the base text, so none of the extended fields appear in it.
			return $"{base.ToString()}";
		}

		/// <summary>
		/// The base fills ToolNr first, and the Drawing query needs it. Drawing stays null when no
		/// Tools row has that Nr.
		/// </summary>
		protected override void FillDataFromDataRow(DataRow dr)
		{
			base.FillDataFromDataRow(dr);
			// Each fill runs one extra SELECT on Tools, with ToolNr passed as the format argument,
			// and the Drawing value read from that result is cast to byte[].
			this.Drawing = (byte[])WTDataProvider.GetFieldValue(this.WTDP.OpenDataTable("SELECT Drawing FROM Tools WHERE Nr={0}", this.ToolNr).DataSet, "Drawing");
		}

		#endregion


	}


}
