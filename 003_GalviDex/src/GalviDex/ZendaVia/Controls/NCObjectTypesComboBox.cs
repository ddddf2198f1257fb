/*
 * Lists the NC object types for the current application user. It also keeps a map from each type
 * number to its internal server type, so ToolListTypeIsSelected can tell whether the current
 * selection is of the WZL kind.
 */
using System.Data;
using System.Linq;
using System.Collections.Generic;

using GalviDex.Base;
using GalviDex.Controls;

namespace GalviDex.ZendaVia.Controls
{
    public class NCObjectTypesComboBox: CriterionComboBox
    {
        #region Fields
        private Dictionary<int, short> InternalType;
        #endregion

        #region Properties

        public bool ToolListTypeIsSelected
        {
            get
            {
                // This is false when nothing is selected or when LoadData has not run yet; a
                // selected value that is missing from the map throws KeyNotFoundException.
                return SelectedValue != null && InternalType != null && InternalType[(int)SelectedValue] == (short)WTEntities.INTERNAL_SERVER_TYPE.WZL;
            }
        }
        #endregion

        #region Methods - Private
        #endregion

        #region Methods - Overridables
        public override void LoadData(WTDataProvider wtdp)
        {
            DisplayMember = "TypeName";
            ValueMember = "NCObjectTypesNr";

            // The provider supplies the query text, and the current user's id is filled in at its
            // {0} placeholder.
            DataSource = wtdp.OpenDataTable(string.Format(wtdp.GetQuery.S_NCObjectTypes(), ZendaViaApplication.appUser.AppUserId));
            // The map is built from the table that was just bound, so it matches the list;
            // ToDictionary throws if two rows share an NCObjectTypesNr.
            InternalType = (DataSource as DataTable).AsEnumerable().ToDictionary(row => row.Field<int>("NCObjectTypesNr"), row => row.Field<short>("InternalServerType"));
        }
        #endregion
    }
}
