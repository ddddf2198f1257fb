/*
 * Fills a criterion combo box with every account, sorted by caption, showing Caption and returning
 * Nr as the value; AccountTypeNr is read but bound to nothing here.
 */
using GalviDex.Base;
using GalviDex.Controls;

namespace GalviDex.ZendaVia.Controls
{
    public class AccountsComboBox: CriterionComboBox
    {
        #region Fields
        private const string AccountsQuery = "SELECT Nr, Caption, AccountTypeNr FROM Accounts ORDER BY Caption;";
        #endregion

        #region Methods - Overridables
        public override void LoadData(WTDataProvider wtdp)
        {
            DisplayMember = "Caption";
            ValueMember = "Nr";

            DataSource = wtdp.OpenDataTable(AccountsQuery);
        }
        #endregion
    }
}
