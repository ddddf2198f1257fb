/*
 * Lets the user pick an owner from a grid inside the shared search form. OwnersDataGridView loads
 * the catalog owners into itself and exposes the selected row as an OwnerBase. The form hands that
 * grid to the base class through dgv_Entities and reports the chosen owner's Nr as SelectedValue.
 * Print and counter controls inherited from the base are hidden in the layout.
 */
using GalviDex.Base;
using GalviDex.Controls;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.ZendaVia
{
    /// <summary>
    /// Search form for owners
    /// </summary>
    public class SelectOwnerForm: WTSearchForm
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private OwnersDataGridView dgv_Owners;
        private Label lbl_Copyright;
        private DataGridViewTextBoxColumn _Desription;
        private DataGridViewTextBoxColumn _ReleaseDescription;
        #endregion

        #region Constructors
        public SelectOwnerForm()
        {
            InitializeComponent();
        } // constructor

        /// <summary>
        /// This constructor passes the provider and the "WTT" language instance to the base form,
        /// while the parameterless one uses the base defaults.
        /// </summary>
        public SelectOwnerForm(WTDataProvider wtdp):
                    base(wtdp, WTLanguage.GetInstance("WTT", false))
        {
            InitializeComponent();
        } // constructor
        #endregion
        #region Properties
        /// <summary>
        /// The base search form reaches the grid only through this property; the setter casts, so
        /// assigning any grid that is not an OwnersDataGridView throws InvalidCastException.
        /// </summary>
        public override WTDataBoundDataGridViewBase dgv_Entities { get => dgv_Owners; set => dgv_Owners = (OwnersDataGridView)value; }

        protected override object SelectedValue
        {
            // The result is the Nr of the owner entity behind the selected row, not the row index
            // or a display value.
            get { return dgv_Owners.SelectedOwner.Nr; }
        }
        #endregion

        #region Methods - Overridables
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectOwnerForm));
            WTDataGridViewCellStyle wtDataGridViewCellStyle1 = new WTDataGridViewCellStyle();
            WTDataGridViewCellStyle wtDataGridViewCellStyle2 = new WTDataGridViewCellStyle();
            this.lbl_Copyright = new Label();
            this.dgv_Owners = new OwnersDataGridView();
            this._Desription = new DataGridViewTextBoxColumn();
            this._ReleaseDescription = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Owners)).BeginInit();
            this.SuspendLayout();
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new Point(234, 178);
            this.btnEsc.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(45, 178);
            this.btnOK.TabIndex = 1;
            // 
            // lbl_Counter
            // 
            this.lbl_Counter.Location = new Point(325, 171);
            this.lbl_Counter.TabIndex = 4;
            this.lbl_Counter.Visible = false;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new Point(165, 174);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Visible = false;
            // 
            // lbl_Copyright
            // 
            this.lbl_Copyright.Anchor = AnchorStyles.Bottom;
            this.lbl_Copyright.ForeColor = SystemColors.ActiveCaption;
            this.lbl_Copyright.Location = new Point(12, 215);
            this.lbl_Copyright.Name = "lbl_Copyright";
            this.lbl_Copyright.Size = new Size(322, 82);
            this.lbl_Copyright.TabIndex = 5;
            this.lbl_Copyright.Tag = "/T";
            this.lbl_Copyright.Text = resources.GetString("lbl_Copyright.Text");
            // 
            // dgv_Owners
            // 
            this.dgv_Owners.AllowUserToAddRows = false;
            this.dgv_Owners.AllowUserToDeleteRows = false;
            this.dgv_Owners.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgv_Owners.AutoFilter = false;
            this.dgv_Owners.AutoGenerateColumns = false;
            this.dgv_Owners.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_Owners.BackgroundColor = SystemColors.Window;
            this.dgv_Owners.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            this.dgv_Owners.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Owners.ColumnHeadersVisible = false;
            this.dgv_Owners.Columns.AddRange(new DataGridViewColumn[] {
            this._Desription,
            this._ReleaseDescription});
            this.dgv_Owners.Counter = 0;
            wtDataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle1.BackColor = SystemColors.Window;
            wtDataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            wtDataGridViewCellStyle1.Format = "G";
            wtDataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            wtDataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            wtDataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dgv_Owners.DefaultCellStyle = wtDataGridViewCellStyle1;
            this.dgv_Owners.Location = new Point(2, 2);
            this.dgv_Owners.Name = "dgv_Owners";
            this.dgv_Owners.RowHeadersVisible = false;
            wtDataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle2.BackColor = SystemColors.Window;
            wtDataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            wtDataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            wtDataGridViewCellStyle2.Format = "G";
            wtDataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            wtDataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            wtDataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgv_Owners.RowsDefaultCellStyle = wtDataGridViewCellStyle2;
            this.dgv_Owners.RowTemplate.Height = 16;
            this.dgv_Owners.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dgv_Owners.SelectedValue = null;
            this.dgv_Owners.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Owners.ShowCellToolTips = false;
            this.dgv_Owners.Size = new Size(346, 166);
            this.dgv_Owners.TabIndex = 0;
            this.dgv_Owners.ValueMember = null;
            // 
            // _Desription
            // 
            this._Desription.DataPropertyName = "Description";
            this._Desription.FillWeight = 98.83041F;
            this._Desription.HeaderText = "Description";
            this._Desription.Name = "_Desription";
            // 
            // _ReleaseDescription
            // 
            this._ReleaseDescription.DataPropertyName = "ReleaseDescription";
            this._ReleaseDescription.FillWeight = 101.1696F;
            this._ReleaseDescription.HeaderText = "ReleaseDescription";
            this._ReleaseDescription.Name = "_ReleaseDescription";
            // 
            // SelectOwnerForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(350, 297);
            this.Controls.Add(this.dgv_Owners);
            this.Controls.Add(this.lbl_Copyright);
            this.Name = "SelectOwnerForm";
            this.Text = "Select Owner";
            this.Controls.SetChildIndex(this.btnEsc, 0);
            this.Controls.SetChildIndex(this.btnPrint, 0);
            this.Controls.SetChildIndex(this.lbl_Copyright, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.lbl_Counter, 0);
            this.Controls.SetChildIndex(this.dgv_Owners, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Owners)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    } // class SelectOwnerForm

    public class OwnersDataGridView: WTDataBoundDataGridView
    {
        #region Methods - Overridables
        /// <summary>
        /// Loads the catalog owners and hides the GalviDex entry only when another owner is left,
        /// so the list is never emptied by that removal.
        /// </summary>
        public override void LoadData(WTDataProvider wtdp)
        {
            OwnersForCatalogs ownersForCatalogs = new OwnersForCatalogs(wtdp);
            ownersForCatalogs.Load();
            if(ownersForCatalogs.Count > 1)
            {
                ownersForCatalogs.RemoveGalviDex();
            } // if ...

            DataSource = ownersForCatalogs;
            // ForceResize runs after DataSource is set, so the grid is sized to the rows it now
            // shows.
            ForceResize();
        }
        #endregion

        #region Properties
        /// <summary>
        /// This casts the grid's selected bound entity, which holds because LoadData binds only
        /// owner entities.
        /// </summary>
        public OwnerBase SelectedOwner => (OwnerBase)SelectedWTDataBoundEntity;
        #endregion
    } // class OwnersDataGridView

}
