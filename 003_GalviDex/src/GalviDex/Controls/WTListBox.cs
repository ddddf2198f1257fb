using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Controls
{
    /// <summary>
    /// A list box over data of a database: Initialize hands it the database, LoadData reloads its
    /// items. A new data source that changes the selection raises SelectedIndexChanged, also where
    /// the runtime's list box leaves that out.
    /// </summary>
    public class WTListBox : ListBox
    {
        protected WTDataProvider WTDP;
        private int announcedIndex = -1;

        public void Initialize(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        /// <summary>
        /// Subclasses reload their items and select the one with the number itemId.
        /// </summary>
        public virtual void LoadData(int itemId)
        {
        }

        public bool IsItemSelected
        {
            get { return SelectedIndex >= 0; }
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            announcedIndex = SelectedIndex;
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            base.OnDataSourceChanged(e);
            if (SelectedIndex != announcedIndex)
                OnSelectedIndexChanged(System.EventArgs.Empty);
        }
    }
}
