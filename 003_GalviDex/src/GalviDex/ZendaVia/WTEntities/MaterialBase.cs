/*
 * Maps a row of the Materials table, keyed by Nr, to an entity with description, quality, StNr and
 * class-number fields. The DBField attributes tie each property to its column, and the setters
 * store values with no change tracking or notification.
 */
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
	[DBTable("Materials", KeyName = "Nr")]  
	public class MaterialBase : WTEntity
	{
		#region Fields
		private string _Description, _Quality, _StNr;
		private long _MatClassNr;
		#endregion
		#region Properties
		[DBFieldString]
		public string Description
		{
			get { return this._Description; }
			set { this._Description = value; }
		}
		[DBFieldString]
		public string Quality
		{
			get { return this._Quality; }
			set { this._Quality = value; }
		}
		[DBFieldString]
		public string StNr
		{
			get { return this._StNr; }
			set { this._StNr = value; }
		}
		[DBFieldLong]
		public long MatClassNr
		{
			get { return this._MatClassNr; }
			set { this._MatClassNr = value; }
		}
		/// <summary>
		/// Int view of MatClassNr: the setter widens the value to long, but the getter's
		/// Convert.ToInt32 throws OverflowException once the stored value leaves the int range,
		/// e.g. 3000000000.
		/// </summary>
		public int MatClassNrAsInt
		{
			set { this._MatClassNr = value; }
			get { return System.Convert.ToInt32(this._MatClassNr); }
		}
		#endregion
		#region Ctors and public methods and overrides
		public MaterialBase () {}

		public MaterialBase (WTDataProvider _wtdp) : base (_wtdp) {}

		public MaterialBase (WTDataProvider _wtdp, long _activeNr) : base (_wtdp, _activeNr) {}
		
		/// <summary>
		/// Returns a new instance bound to wtdp, with no key and no data loaded.
		/// </summary>
		public static MaterialBase GetInstance(WTDataProvider wtdp) { return new MaterialBase(wtdp); }
		
		public override string ToString()
		{
			return string.Format("{0} instance: Nr={1}, MatClassNr={2}, Quality='{3}', StNr={4}, Decsription='{5}'", 
				GetType().Name, this.Nr, this.MatClassNr, this.Quality, this.StNr, this.Description);
		}
		#endregion
	}
}
