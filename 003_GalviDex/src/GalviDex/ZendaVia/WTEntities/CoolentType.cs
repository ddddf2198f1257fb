using System.Data;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// Table and column names keep the spelling "Coolent", which the mapping must match.
    /// </summary>
    [DBTable("CoolentTypes", KeyName = "Nr")]
    public class CoolentType : WTEntity
    {
        private string _Name;
        [DBFieldString(DBFieldName = "CoolentType")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Only an empty name shows as "-"; a null name is returned as null.
        /// </summary>
        public string CoolentName => (_Name != string.Empty) ? _Name : "-";

        /// <summary>
        /// Create an empty instance without data provider
        /// </summary>
        public CoolentType() : base() { }

        /// <summary>
        /// Create an empty instance with a specified data provider
        /// </summary>
        /// <param name="_wtdp">A data provider used for accessing data source</param>
        public CoolentType(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        public override string ToString() => $"CoolentType instance: Nr={Nr}, Name='{Name}'";

        /// <summary>
        /// Only the name is read here; Nr is not taken from the row.
        /// </summary>
        public override void FillDataFromWTDataSet(DataRow dr) => Name = WTDataProvider.GetFieldValueAsString(dr, "CoolentType");
    }

    public class CoolentTypes : EntitiesList<CoolentType>
    {
        public CoolentTypes(WTDataProvider wtdp) : base(wtdp) { }

        /// <summary>
        /// Rows are listed in ascending Nr order.
        /// </summary>
        protected override string GetQuery() => "SELECT * FROM CoolentTypes ORDER BY Nr;";
    }
}
