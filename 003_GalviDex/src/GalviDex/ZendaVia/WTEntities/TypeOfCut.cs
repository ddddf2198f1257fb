/*
 * Maps rows of the TypeOfCut table to entities holding a name, and TypeOfCuts lists all of them in
 * Nr order.
 */
using GalviDex.Base;
using System.Data;

namespace GalviDex.ZendaVia.WTEntities
{
	/// <summary>
	/// TypeOfCut entity class based on table TypeOfCut.
	/// </summary>
	[DBTable("TypeOfCut", KeyName = "Nr")]  
	public class TypeOfCut : WTEntity
	{
		#region Fields
		private string _Name;
		#endregion

		#region Public properties
		/// <summary>
		/// The column has the same name as its table, TypeOfCut; the property exposes it as Name.
		/// </summary>
		[DBFieldString(DBFieldName = "TypeOfCut")]
		public string Name
		{
			get { return this._Name; }
			set { this._Name = value; }
		}		
		#endregion

		#region Ctors and public methods and overrides
		public TypeOfCut () : base() {}

		public TypeOfCut  (WTDataProvider _wtdp, long _activeNr) : base (_wtdp, _activeNr) {}
		
		public override string ToString()
		{
			return string.Format("TypeOfCut instance: Nr={0}, Name='{1}'", base.Nr, this.Name);
		}

		/// <summary>
		/// Reads only the TypeOfCut column from the row; Nr is left as it is.
		/// </summary>
		public override void FillDataFromWTDataSet (DataRow dr)
		{
			this.Name = WTDataProvider.GetFieldValueAsString  (dr, "TypeOfCut");			
		}
	#endregion
	}

	/// <summary>
	/// List of type of cut rows (+ Nr)
	/// </summary>
	public class TypeOfCuts : EntitiesList<TypeOfCut>
	{
		public TypeOfCuts(WTDataProvider wtdp) : base(wtdp) { }
		/// <summary>
		/// Selects all rows, ascending by Nr, so list order follows the key.
		/// </summary>
		protected override string GetQuery()
		{
			return "SELECT * FROM TypeOfCut ORDER BY Nr;";
		}
	}
}
