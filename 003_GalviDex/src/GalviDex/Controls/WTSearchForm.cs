/*
 * Builds a search dialog around an entity grid that a subclass supplies through dgv_Entities. When
 * the form loads at run time, the grid is filled from the data provider and the counter label
 * shows how many entities it lists. OK raises DataChanged with the grid's selected value and then
 * closes the form with DialogResult.OK. Cancel closes it through its own DialogResult, and the
 * print button calls the virtual Print, which does nothing here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Controls
{
    /// <summary>
    /// Base of the search forms: a grid of entities (dgv_Entities), loaded when the form loads, and
    /// the buttons to take the chosen one (DataChanged gives its value), to cancel and to print.
    /// </summary>
    public class WTSearchForm : WTForm
    {
        protected Button btnEsc;
        protected Button btnOK;
        protected Button btnPrint;
        protected Label lbl_Counter;

        public WTSearchForm()
        {
            InitializeComponent();
        }

        public WTSearchForm(WTDataProvider wtdp, WTLanguage wtl)
            : base(wtdp, wtl)
        {
            InitializeComponent();
        }

        public virtual WTDataBoundDataGridViewBase dgv_Entities { get; set; }

        /// <summary>
        /// The value of the chosen entity.
        /// </summary>
        protected virtual object SelectedValue
        {
            get { return dgv_Entities.SelectedValue; }
        }

        /// <summary>
        /// Occurs when the user takes an entity with OK; the value is its SelectedValue.
        /// </summary>
        public event EventHandler<SearchValueEventArgs<object>> DataChanged;

        /// <summary>
        /// Prints the listed entities; the forms that print override it.
        /// </summary>
        public virtual void Print()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer, or when no grid is set, nothing loads and the counter keeps its
            // initial "0".
            if (!IsDesignMode && dgv_Entities != null)
            {
                dgv_Entities.LoadData(WTDP);
                lbl_Counter.Text = dgv_Entities.Counter.ToString();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot leave it null.
            EventHandler<SearchValueEventArgs<object>> handler = DataChanged;
            if (handler != null)
                handler(this, new SearchValueEventArgs<object>(SelectedValue));
            // Handlers run while the form is still open, and only then does the OK result reach
            // the dialog's caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void InitializeComponent()
        {
            this.btnEsc = new Button();
            this.btnOK = new Button();
            this.btnPrint = new Button();
            this.lbl_Counter = new Label();
            this.SuspendLayout();
            // 
            // btnEsc
            // 
            this.btnEsc.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnEsc.DialogResult = DialogResult.Cancel;
            this.btnEsc.Location = new Point(205, 238);
            this.btnEsc.Name = "btnEsc";
            this.btnEsc.Size = new Size(75, 23);
            this.btnEsc.Tag = "/T";
            this.btnEsc.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(124, 238);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Tag = "/T";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnPrint.Location = new Point(12, 238);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(30, 30);
            this.btnPrint.Tag = "/T";
            this.btnPrint.Text = "P";
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // lbl_Counter
            // 
            this.lbl_Counter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbl_Counter.AutoSize = true;
            this.lbl_Counter.Location = new Point(84, 243);
            this.lbl_Counter.Name = "lbl_Counter";
            this.lbl_Counter.Text = "0";
            // 
            // WTSearchForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnEsc;
            this.ClientSize = new Size(292, 273);
            this.Controls.Add(this.btnEsc);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.lbl_Counter);
            this.Name = "WTSearchForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
