using System;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// The class enables the IdList approach to list the items of the specified WTEntity class. The IdList is 
    /// limited by TempSettings.GetInstance().WTGUID.
    /// 
    /// It's important, however, to clear the WTDIDList table from the old entries. Use WTID.ClearAllByOldTimeStamp()
    /// method to accomplish this.
    /// </summary>
    /// <typeparam name="T">Any WTEntity typed class</typeparam>
    public class WTDIDListOfItems<T> : WTDataBoundList<T> where T : WTEntity, new() 
    {
        public WTDIDListOfItems(WTDataProvider wtdp) : base(wtdp) { }
        protected override string GetQuery()
        {
            WTEntity wtd = GetItemInstance();
            // Lists the entities whose keys are in WTDIDList for this GUID, sorted by ID. The key
            // field is passed as skipped so the selected key column is not listed twice.
            return string.Format(
                "SELECT {0}.{1}, {2} FROM {0} INNER JOIN WTDIDList ON {0}.{1} = WTDIDList.ID "
                + "WHERE WTDIDList.WTGUID = '{3}' ORDER BY WTDIDList.ID",
                wtd.GetTableName(), wtd.GetKeyName(), wtd.DBMeta.GetFieldsAsString("", false, true),
                TempSettings.GetInstance().WTGUID);
        }
    }

    /// <summary>
    /// The class inherits WTDIDListOfItems (see description), but the query has specifics on joining the ToolList and
    /// its related TWDs
    /// </summary>
    /// <typeparam name="T">Either TWB or TWD class descending from WTEntity</typeparam>
    public class WTDIDListOfTWDInToolList<T> : WTDIDListOfItems<T> where T : WTEntity, new()
    {
        public WTDIDListOfTWDInToolList(WTDataProvider wtdp)
            : base(wtdp)
        {
        }
        protected override string GetQuery()
        {
            WTEntity wtd = GetItemInstance();
            ToolListTool tlt = new ToolListTool();
            // Joins entity to tool-list tool to ID list and sorts by list, then by position. The
            // final Replace removes a duplicate " Nr," that appears in the field list.
            return string.Format(
                "SELECT {0}.{1}, {2} FROM ({0} INNER JOIN {3} ON {0}.{1} = {3}.ToolNr) INNER JOIN WTDIDList ON WTDIDList.ID = {3}.ToolListNr "
                + "WHERE WTDIDList.WTGUID = '{4}' ORDER BY WTDIDList.ID, {3}.Pos;",
                wtd.GetTableName(), wtd.GetKeyName(), wtd.DBMeta.GetFieldsAsString("", false, false),
                tlt.GetTableName(), TempSettings.GetInstance().WTGUID).Replace(" Nr,", "");
        }
    }
}
