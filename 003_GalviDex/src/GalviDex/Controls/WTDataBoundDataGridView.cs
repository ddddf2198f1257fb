using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Controls
{
    /// <summary>
    /// A grid that lists rows of the database, as a DataView or as data bound entities: Counter is
    /// the number of rows listed, SelectedValue the ValueMember of the current row.
    /// </summary>
    public class WTDataBoundDataGridViewBase : DataGridView
    {
        /// <summary>
        /// Whether a search form filters the rows while the user types, not only on request.
        /// </summary>
        public bool AutoFilter { get; set; }

        public int Counter { get; set; }

        public string ValueMember { get; set; }

        /// <summary>
        /// The ValueMember of the current row; setting it makes the row with that value current.
        /// </summary>
        public object SelectedValue
        {
            get { return CurrentRow == null ? null : ValueOf(CurrentRow); }
            set
            {
                DataGridViewRow row = Rows.Cast<DataGridViewRow>().FirstOrDefault(r => value != null && value.Equals(ValueOf(r)));
                if (row != null)
                    CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            }
        }

        public WTDataBound SelectedWTDataBoundEntity
        {
            get { return CurrentRow == null ? null : CurrentRow.DataBoundItem as WTDataBound; }
        }

        /// <summary>
        /// Lists the rows anew from the database.
        /// </summary>
        public virtual void LoadData(WTDataProvider wtdp)
        {
        }

        /// <summary>
        /// Lays the columns out again for the rows now listed.
        /// </summary>
        public void ForceResize()
        {
            AutoResizeRows();
            PerformLayout();
        }

        /// <summary>
        /// Lists only the rows of a DataView source that match the filter (DataView syntax; "" for
        /// all).
        /// </summary>
        public void Filter(string rowFilter)
        {
            DataView view = DataSource as DataView;
            if (view != null)
                view.RowFilter = rowFilter;
            CountRows();
        }

        private void CountRows()
        {
            Counter = Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
        }

        private object ValueOf(DataGridViewRow row)
        {
            DataRowView drv = row.DataBoundItem as DataRowView;
            return drv != null ? drv[ValueMember] : Reflection.GetFieldOrPropertyValueByName(row.DataBoundItem, ValueMember);
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            CountRows();
        }
    }

    /// <summary>
    /// A grid over the rows of a query (SQL).
    /// </summary>
    public class WTDataBoundDataGridView : WTDataBoundDataGridViewBase
    {
        public string SQL { get; set; }

        public override void LoadData(WTDataProvider wtdp)
        {
            DataSource = wtdp.OpenDataset(SQL).DefaultTable.DefaultView;
        }
    }

    /// <summary>
    /// The cell style of the framework's grids.
    /// </summary>
    public class WTDataGridViewCellStyle : DataGridViewCellStyle
    {
    }
}
