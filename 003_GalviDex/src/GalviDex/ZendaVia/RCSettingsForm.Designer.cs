namespace GalviDex.ZendaVia
{
  partial class RCSettingsForm
  {
    /// <summary>
    /// Design time variables
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    // Body
    private System.Windows.Forms.GroupBox gbx_RTOnFor;
    private System.Windows.Forms.CheckBox chk_Toollists;
    private System.Windows.Forms.CheckBox chk_Tools;
    private System.Windows.Forms.CheckBox chk_Parts;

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
      this.gbx_RTOnFor = new System.Windows.Forms.GroupBox();
      this.chk_Toollists = new System.Windows.Forms.CheckBox();
      this.chk_Tools = new System.Windows.Forms.CheckBox();
      this.chk_Parts = new System.Windows.Forms.CheckBox();
      this.gbx_RTMode.SuspendLayout();
      this.gbx_RTOnFor.SuspendLayout();
      this.SuspendLayout();
      // 
      // gbx_RTMode
      // 
      this.gbx_RTMode.Location = new System.Drawing.Point(230, 12);
      this.gbx_RTMode.Size = new System.Drawing.Size(195, 97);
      // 
      // rbt_NoMode
      // 
      this.rbt_NoMode.Location = new System.Drawing.Point(17, 68);
      // 
      // rbt_FDAMode
      // 
      this.rbt_FDAMode.Location = new System.Drawing.Point(17, 44);
      // 
      // rbt_ISOMode
      // 
      this.rbt_ISOMode.Location = new System.Drawing.Point(17, 20);
      // 
      // btn_UserRights
      // 
      this.btn_UserRights.Location = new System.Drawing.Point(5, 119);
      this.btn_UserRights.Size = new System.Drawing.Size(173, 23);
      this.btn_UserRights.TabIndex = 3;
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Location = new System.Drawing.Point(328, 118);
      this.btn_Cancel.Size = new System.Drawing.Size(85, 23);
      this.btn_Cancel.TabIndex = 5;
      // 
      // btn_OK
      // 
      this.btn_OK.Location = new System.Drawing.Point(240, 118);
      this.btn_OK.Size = new System.Drawing.Size(85, 23);
      this.btn_OK.TabIndex = 4;
      // 
      // gbx_RTOnFor
      // 
      this.gbx_RTOnFor.Controls.Add(this.chk_Toollists);
      this.gbx_RTOnFor.Controls.Add(this.chk_Tools);
      this.gbx_RTOnFor.Controls.Add(this.chk_Parts);
      this.gbx_RTOnFor.Location = new System.Drawing.Point(5, 12);
      this.gbx_RTOnFor.Name = "gbx_RTOnFor";
      this.gbx_RTOnFor.Size = new System.Drawing.Size(221, 97);
      this.gbx_RTOnFor.TabIndex = 0;
      this.gbx_RTOnFor.TabStop = false;
      this.gbx_RTOnFor.Text = "Tracking switched on for:";
      // 
      // chk_Toollists
      // 
      this.chk_Toollists.AutoSize = true;
      this.chk_Toollists.Location = new System.Drawing.Point(17, 69);
      this.chk_Toollists.Name = "chk_Toollists";
      this.chk_Toollists.Size = new System.Drawing.Size(71, 17);
      this.chk_Toollists.TabIndex = 2;
      this.chk_Toollists.Text = "Tool Lists";
      this.chk_Toollists.UseVisualStyleBackColor = true;
      // 
      // chk_Tools
      // 
      this.chk_Tools.AutoSize = true;
      this.chk_Tools.Location = new System.Drawing.Point(17, 45);
      this.chk_Tools.Name = "chk_Tools";
      this.chk_Tools.Size = new System.Drawing.Size(102, 17);
      this.chk_Tools.TabIndex = 1;
      this.chk_Tools.Text = "Tool Assemblies";
      this.chk_Tools.UseVisualStyleBackColor = true;
      // 
      // chk_Parts
      // 
      this.chk_Parts.AutoSize = true;
      this.chk_Parts.Location = new System.Drawing.Point(17, 21);
      this.chk_Parts.Name = "chk_Parts";
      this.chk_Parts.Size = new System.Drawing.Size(109, 17);
      this.chk_Parts.TabIndex = 0;
      this.chk_Parts.Text = "Tool Components";
      this.chk_Parts.UseVisualStyleBackColor = true;
      // 
      // RCSettingsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(419, 152);
      this.Controls.Add(this.gbx_RTOnFor);
      this.MaximumSize = new System.Drawing.Size(437, 196);
      this.MinimumSize = new System.Drawing.Size(437, 196);
      this.Name = "RCSettingsForm";
      this.Controls.SetChildIndex(this.btn_UserRights, 0);
      this.Controls.SetChildIndex(this.btn_Cancel, 0);
      this.Controls.SetChildIndex(this.gbx_RTOnFor, 0);
      this.Controls.SetChildIndex(this.gbx_RTMode, 0);
      this.Controls.SetChildIndex(this.btn_OK, 0);
      this.gbx_RTMode.ResumeLayout(false);
      this.gbx_RTMode.PerformLayout();
      this.gbx_RTOnFor.ResumeLayout(false);
      this.gbx_RTOnFor.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
