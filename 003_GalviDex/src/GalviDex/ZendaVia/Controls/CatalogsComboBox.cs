/*
 * Fills a criterion combo box with owners, showing Name and returning OwnerNr, and requeries the
 * database on each LoadData call.
 */
using GalviDex.Base;
using GalviDex.Controls;

namespace GalviDex.ZendaVia.Controls
{
    public class CatalogsComboBox: CriterionComboBox
    {
        #region Fields
        /// <summary>
        /// Owner 0 gets a space in front of its name so that, under usual collations, ORDER BY Name
        /// puts it ahead of every other owner, e.g. ' Alpha' before 'Aardvark'.
        /// </summary>
        private const string CatalogsQuery = "SELECT OwnerNr, Name "
                                           + "FROM (SELECT Nr AS OwnerNr, ' ' + OName AS Name FROM Owner WHERE Nr = 0 "
                                           + "UNION " 
                                           + "SELECT Nr AS OwnerNr, OName AS Name FROM Owner WHERE Nr <> 0) AS OwnerList "
                                           + "ORDER BY Name";
        #endregion

        #region Methods - Overridables
        public override void LoadData(WTDataProvider wtdp)
        {
            DisplayMember = "Name";
            ValueMember = "OwnerNr";

            DataSource = wtdp.OpenDataTable(CatalogsQuery);
        }
        #endregion
    }
}
