using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Controls;

namespace GalviDex.LimitHelper
{
    /// <summary>
    /// A search form for any grid it is given (Initialize): a filter box above the grid narrows the
    /// listed rows, on request (btnSearch lists them anew first) or, with the grid's AutoFilter,
    /// while the user types. Its criterion matches the start of the grid's text columns unless one
    /// is given.
    /// </summary>
    public class WTGenericSearchFormBase : WTSearchForm
    {
        protected Label cmtFilter;
        protected CriterionTextBox txtFilter;
        protected Button btnSearch;
        protected Button btnDetails;

        public WTGenericSearchFormBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Where the reports of the listed entities lie in the reporting application's tree.
        /// </summary>
        public string ReportTreeLocation { get; set; }

        /// <summary>
        /// Takes the grid of the entities into the form, below the filter; null leaves the form
        /// without one.
        /// </summary>
        public void Initialize(WTDataBoundDataGridViewBase entities)
        {
            if (entities == null)
                return;
            dgv_Entities = entities;
            entities.Location = new Point(12, 60);
            entities.Size = new Size(ClientSize.Width - 24, btnOK.Top - 72);
            entities.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(entities);
        }

        /// <summary>
        /// Lists only the rows that the criteria of the form's filter boxes match; ctrl is the box
        /// whose text changed. A text its criterion cannot take makes the box blink.
        /// </summary>
        public void Filter(Control ctrl)
        {
            CriterionTextBox box = ctrl as CriterionTextBox;
            try
            {
                if (box != null && box.Criterion != null)
                    box.Criterion.Set(box.Text);
            }
            catch (ArgumentException)
            {
                box.Blink();
            }
            dgv_Entities.Filter(string.Join(" AND ", NestedControls<CriterionTextBox>(this)
                .Where(b => b.Criterion != null && b.Criterion.HasValue).Select(b => b.Criterion.FilterString).ToArray()));
            lbl_Counter.Text = dgv_Entities.Counter.ToString();
            EnableActions(dgv_Entities.Counter > 0);
        }

        /// <summary>
        /// The controls that keep the user's choice take it back.
        /// </summary>
        protected virtual void RestoreUserSelectableControls()
        {
            foreach (IAppUserSelectable selectable in NestedControls<Control>(this).OfType<IAppUserSelectable>())
                selectable.RestoreAppUserSelection();
        }

        /// <summary>
        /// What the user may do with the listed rows: take one, print them.
        /// </summary>
        protected virtual void EnableActions(bool enabled)
        {
            btnOK.Enabled = enabled;
            btnPrint.Enabled = enabled;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (IsDesignMode || dgv_Entities == null)
                return;
            DataView view = dgv_Entities.DataSource as DataView;
            if (txtFilter.Criterion == null && view != null)
                txtFilter.Criterion = new MultiStringCriterion("", "*", view.Table.Columns.Cast<DataColumn>()
                    .Where(c => c.DataType == typeof(string)).Select(c => c.ColumnName.WrapSquareBrackets()).ToArray());
            RestoreUserSelectableControls();
            Filter(txtFilter);
        }

        private static System.Collections.Generic.IEnumerable<T> NestedControls<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T nested in NestedControls<T>(child))
                    yield return nested;
            }
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            if (dgv_Entities != null && dgv_Entities.AutoFilter)
                Filter(txtFilter);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            dgv_Entities.LoadData(WTDP);
            Filter(txtFilter);
        }

        private void InitializeComponent()
        {
            this.cmtFilter = new Label();
            this.txtFilter = new CriterionTextBox();
            this.btnSearch = new Button();
            this.btnDetails = new Button();
            this.SuspendLayout();
            // 
            // cmtFilter
            // 
            this.cmtFilter.AutoSize = true;
            this.cmtFilter.Location = new Point(12, 15);
            this.cmtFilter.Name = "cmtFilter";
            this.cmtFilter.Tag = "/T";
            this.cmtFilter.Text = "Filter";
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new Point(12, 34);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new Size(150, 20);
            this.txtFilter.TextChanged += new EventHandler(this.txtFilter_TextChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new Point(169, 32);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(75, 23);
            this.btnSearch.Tag = "/T";
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // btnDetails
            // 
            this.btnDetails.Location = new Point(250, 32);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new Size(75, 23);
            this.btnDetails.Tag = "/T";
            this.btnDetails.Text = "Details";
            this.btnDetails.Visible = false;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new Point(12, 365);
            // 
            // WTGenericSearchFormBase
            // 
            this.ClientSize = new Size(648, 404);
            this.Controls.Add(this.cmtFilter);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnDetails);
            this.Name = "WTGenericSearchFormBase";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
