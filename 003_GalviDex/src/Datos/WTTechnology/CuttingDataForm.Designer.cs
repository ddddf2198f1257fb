namespace Datos.WTTechnology
{
    partial class CuttingDataForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.DataGridViewTextBoxColumn Column(string dataPropertyName, string headerText, int width)
        {
            return new System.Windows.Forms.DataGridViewTextBoxColumn { DataPropertyName = dataPropertyName, HeaderText = headerText, Width = width, ReadOnly = true };
        }

        private void InitializeComponent()
        {
            this.dgvCutData = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.colTypeOfCut = Column("TypeOfCutName", "Type of cut", 90);
            this.colMaterial = Column(null, "Material", 100);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCutData)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvCutData
            // 
            this.dgvCutData.AllowUserToAddRows = false;
            this.dgvCutData.AllowUserToDeleteRows = false;
            this.dgvCutData.AutoGenerateColumns = false;
            this.dgvCutData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                Column("Nr", "Nr", 45),
                Column("DMC", "Mat. class", 75),
                Column("MatDescription", "Class", 100),
                this.colMaterial,
                this.colTypeOfCut,
                Column("S", "S", 55),
                Column("F", "F", 55),
                Column("ap", "ap", 45),
                Column("ae", "ae", 45),
                Column("Vc", "Vc", 50),
                Column("fz", "fz", 50),
                Column("CoolentTypeName", "Coolant", 80)});
            this.dgvCutData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCutData.MultiSelect = false;
            this.dgvCutData.Name = "dgvCutData";
            this.dgvCutData.ReadOnly = true;
            this.dgvCutData.RowHeadersVisible = false;
            this.dgvCutData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCutData.TabIndex = 0;
            this.dgvCutData.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCutData_CellDoubleClick);
            this.dgvCutData.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvCutData_CellFormatting);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Height = 36;
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // CuttingDataForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(880, 300);
            this.Controls.Add(this.dgvCutData);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "CuttingDataForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.CuttingDataForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCutData)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvCutData;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTypeOfCut;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMaterial;
    }
}
