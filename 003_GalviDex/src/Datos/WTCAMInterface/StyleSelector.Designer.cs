namespace Datos.WTCAMInterface
{
    partial class StyleSelector
    {
        private void InitializeComponent()
        {
            this.gbxTool = new System.Windows.Forms.GroupBox();
            this.tlpTool = new System.Windows.Forms.TableLayoutPanel();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.lstToolTypes = new System.Windows.Forms.ListBox();
            this.chkStore = new System.Windows.Forms.CheckBox();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbxTool.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxTool
            // 
            this.gbxTool.Controls.Add(this.tlpTool);
            this.gbxTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxTool.Name = "gbxTool";
            this.gbxTool.Size = new System.Drawing.Size(360, 100);
            this.gbxTool.Text = "Tool";
            // 
            // tlpTool: one row per shown tool value
            // 
            this.tlpTool.ColumnCount = 2;
            this.tlpTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpTool.Name = "tlpTool";
            this.tlpTool.RowCount = 0;
            // 
            // lblPrompt
            // 
            this.lblPrompt.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.lblPrompt.Size = new System.Drawing.Size(360, 28);
            // 
            // lstToolTypes
            // 
            this.lstToolTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstToolTypes.IntegralHeight = false;
            this.lstToolTypes.Name = "lstToolTypes";
            this.lstToolTypes.TabIndex = 0;
            // 
            // chkStore
            // 
            this.chkStore.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.chkStore.Name = "chkStore";
            this.chkStore.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.chkStore.Size = new System.Drawing.Size(360, 28);
            this.chkStore.TabIndex = 1;
            this.chkStore.Text = "Store the selected type in the tool class";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new System.Windows.Forms.Padding(6);
            this.pnlButtons.Size = new System.Drawing.Size(360, 42);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // StyleSelector
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 460);
            this.Controls.Add(this.lstToolTypes);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.gbxTool);
            this.Controls.Add(this.chkStore);
            this.Controls.Add(this.pnlButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StyleSelector";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CAM tool type";
            this.gbxTool.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbxTool;
        private System.Windows.Forms.TableLayoutPanel tlpTool;
        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.ListBox lstToolTypes;
        private System.Windows.Forms.CheckBox chkStore;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
