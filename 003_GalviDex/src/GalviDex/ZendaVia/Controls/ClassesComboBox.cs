/*
 * Fills a criterion combo box with all classes sorted by name, showing Name and returning Nr as
 * the value.
 */
using GalviDex.Base;
using GalviDex.Controls;

namespace GalviDex.ZendaVia.Controls
{
    public class ClassesComboBox: CriterionComboBox
    {
        #region Fields
        private const string ClassesQuery = "SELECT Nr, Name FROM Classes ORDER BY Name;";
        #endregion

        #region Methods - Overridables
        public override void LoadData(WTDataProvider wtdp)
        {
            DisplayMember = "Name";
            ValueMember = "Nr";

            DataSource =  wtdp.OpenDataTable(ClassesQuery);

            // Of the combo boxes in these files, only this one turns on
            // AppUserSelectionOperationsEnabled, and it does so after the data is bound.
            AppUserSelectionOperationsEnabled = true;
        }
        #endregion
    }
}
