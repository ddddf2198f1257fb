#region Using Directives

using GalviDex.Base; 
#endregion

namespace GalviDex.ZendaVia.WTEntities {
	#region Data Class implementation
	/// <summary>
	/// Represents an instance of the entity NCObject
	/// </summary>
	[DBTable("NCObjects", KeyName="Nr")]
	public class NCObject : WTEntity {
		#region Fields
        [DBFieldInt]
        public int NCFolderNr;
		NCFolder _ncFolder ;
		/// <summary>
		/// </summary>
        [DBFieldInt]
        public int NCObjectTypeNr;
		NCObjectTypeBase _ncObjectType ;
		#endregion

		#region Properties
		/// <summary>
		/// </summary>
		public NCFolder ncFolder{get{
			// A number of 0 means no relation and clears the cache.
			if(NCFolderNr == 0) _ncFolder = null;
			else if (_ncFolder==null || NCFolderNr != _ncFolder.Nr ) {
				_ncFolder = new NCFolder(WTDP, NCFolderNr);
				_ncFolder.FillData(false);
			}
			return _ncFolder;
		}} // end of ncFolder

		/// <summary>
		/// </summary>
		public NCObjectTypeBase ncObjectType{get{
			if(NCObjectTypeNr == 0) _ncObjectType = null;
			else if (_ncObjectType==null || NCObjectTypeNr != _ncObjectType.Nr ) {
				_ncObjectType = new NCObjectTypeBase(WTDP, NCObjectTypeNr);
				_ncObjectType.FillData(false);
			}
			return _ncObjectType;
		}} // end of ncObjectType

		#endregion

		#region Constructors

        public NCObject(WTDataProvider wtdp, long activeNr)
			: base(wtdp, activeNr) {			EntityName = "NCObject";
		}
		#endregion
    } // eof class NCObject
	#endregion
        
} // end of namespace GalviDex.ZendaVia.WTEntities
