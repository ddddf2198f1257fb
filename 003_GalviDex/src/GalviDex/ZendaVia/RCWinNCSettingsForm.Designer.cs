namespace GalviDex.ZendaVia
{
  partial class RCWinNCSettingsForm
  {
    /// <summary>
    /// Design time variables
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    // Body
    protected System.Windows.Forms.GroupBox gbx_RTMode;
    protected System.Windows.Forms.RadioButton rbt_NoMode;
    protected System.Windows.Forms.RadioButton rbt_FDAMode;
    protected System.Windows.Forms.RadioButton rbt_ISOMode;

    // Buttons
    protected System.Windows.Forms.Button btn_UserRights;
    protected System.Windows.Forms.Button btn_Cancel;
    protected System.Windows.Forms.Button btn_OK;

    /// <summary>
    /// Function to dispose
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Function to initialize the component
    /// </summary>
    private void InitializeComponent()
    {
      this.gbx_RTMode = new System.Windows.Forms.GroupBox();
      this.rbt_NoMode = new System.Windows.Forms.RadioButton();
      this.rbt_FDAMode = new System.Windows.Forms.RadioButton();
      this.rbt_ISOMode = new System.Windows.Forms.RadioButton();
      this.btn_UserRights = new System.Windows.Forms.Button();
      this.btn_Cancel = new System.Windows.Forms.Button();
      this.btn_OK = new System.Windows.Forms.Button();
      this.gbx_RTMode.SuspendLayout();
      this.SuspendLayout();
      // 
      // gbx_RTMode
      // 
      this.gbx_RTMode.Controls.Add(this.rbt_NoMode);
      this.gbx_RTMode.Controls.Add(this.rbt_FDAMode);
      this.gbx_RTMode.Controls.Add(this.rbt_ISOMode);
      this.gbx_RTMode.Location = new System.Drawing.Point(11, 9);
      this.gbx_RTMode.Name = "gbx_RTMode";
      this.gbx_RTMode.Size = new System.Drawing.Size(248, 97);
      this.gbx_RTMode.TabIndex = 0;
      this.gbx_RTMode.TabStop = false;
      this.gbx_RTMode.Text = "Revision Tracking Mode";
      // 
      // rbt_NoMode
      // 
      this.rbt_NoMode.AutoSize = true;
      this.rbt_NoMode.Location = new System.Drawing.Point(12, 68);
      this.rbt_NoMode.Name = "rbt_NoMode";
      this.rbt_NoMode.Size = new System.Drawing.Size(49, 17);
      this.rbt_NoMode.TabIndex = 2;
      this.rbt_NoMode.TabStop = true;
      this.rbt_NoMode.Text = "none";
      this.rbt_NoMode.UseVisualStyleBackColor = true;
      // 
      // rbt_FDAMode
      // 
      this.rbt_FDAMode.AutoSize = true;
      this.rbt_FDAMode.Location = new System.Drawing.Point(12, 44);
      this.rbt_FDAMode.Name = "rbt_FDAMode";
      this.rbt_FDAMode.Size = new System.Drawing.Size(76, 17);
      this.rbt_FDAMode.TabIndex = 1;
      this.rbt_FDAMode.TabStop = true;
      this.rbt_FDAMode.Text = "FDA Mode";
      this.rbt_FDAMode.UseVisualStyleBackColor = true;
      // 
      // rbt_ISOMode
      // 
      this.rbt_ISOMode.AutoSize = true;
      this.rbt_ISOMode.Location = new System.Drawing.Point(12, 20);
      this.rbt_ISOMode.Name = "rbt_ISOMode";
      this.rbt_ISOMode.Size = new System.Drawing.Size(73, 17);
      this.rbt_ISOMode.TabIndex = 0;
      this.rbt_ISOMode.TabStop = true;
      this.rbt_ISOMode.Text = "ISO Mode";
      this.rbt_ISOMode.UseVisualStyleBackColor = true;
      // 
      // btn_UserRights
      // 
      this.btn_UserRights.Location = new System.Drawing.Point(64, 112);
      this.btn_UserRights.Name = "btn_UserRights";
      this.btn_UserRights.Size = new System.Drawing.Size(150, 23);
      this.btn_UserRights.TabIndex = 1;
      this.btn_UserRights.Text = "User Rights";
      this.btn_UserRights.UseVisualStyleBackColor = true;
      this.btn_UserRights.Visible = false;
      this.btn_UserRights.Click += new System.EventHandler(this.btn_UserRights_Click);
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Location = new System.Drawing.Point(184, 141);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
      this.btn_Cancel.TabIndex = 3;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.UseVisualStyleBackColor = true;
      this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
      // 
      // btn_OK
      // 
      this.btn_OK.Location = new System.Drawing.Point(12, 141);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(75, 23);
      this.btn_OK.TabIndex = 2;
      this.btn_OK.Text = "OK";
      this.btn_OK.UseVisualStyleBackColor = true;
      this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
      // 
      // RCWinNCSettingsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(281, 177);
      this.Controls.Add(this.btn_OK);
      this.Controls.Add(this.btn_Cancel);
      this.Controls.Add(this.btn_UserRights);
      this.Controls.Add(this.gbx_RTMode);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximumSize = new System.Drawing.Size(287, 205);
      this.MinimumSize = new System.Drawing.Size(287, 205);
      this.Name = "RCWinNCSettingsForm";
      this.Text = "Revision Tracking - Settings";
      this.Load += new System.EventHandler(this.RCWinNCSettingsForm_Load);
      this.gbx_RTMode.ResumeLayout(false);
      this.gbx_RTMode.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
