/*
 * Lets the user choose between no license server, a fixed backup server, or a named server,
 * starting from the values currently in the registry. On OK it maps the choice to a server string
 * and, if that differs from the current one, runs an external helper executable with it. It then
 * reads the registry again to confirm that the value changed. The dialog result tells the caller
 * what happened: OK when the value changed, Abort when nothing needed changing, and Cancel when
 * the user cancelled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using GalviDex.Base;

namespace GalviDex.ZendaVia
{
    public class SetSentinelServer: ZendaViaForm
    {
        #region Constants
        private const string BackupServerName = "sentinel.example";
        private const string NoSentinelServer = "nosentinelserver";
        #endregion

        #region Fields
        /// <summary>
        /// This holds the LicenseServer value read at startup, or NoSentinelServer if that value is
        /// absent, and every later comparison is made against it.
        /// </summary>
        private string ServerName;
        /// <summary>
        /// This holds the "#LicenseServer" value, shown in the read-only text box when the local or
        /// backup option is active.
        /// </summary>
        private string OldServerName;

        private IContainer components;
        private TextBox txtServer;
        private RadioButton rbtServer;
        private RadioButton rbtBackup;
        private RadioButton rbtLocal;
        private Button btnOK;
        private Button btnCancel;
        #endregion

        #region Constructors
        public SetSentinelServer(WTDataProvider wtdp): base(wtdp)
        {
            InitializeComponent();

            ServerName = WTDataExchange.GetRegistry(@"HKEY_LOCAL_MACHINE\Software\Datos", "LicenseServer", NoSentinelServer).ToString();
            OldServerName = WTDataExchange.GetRegistry(@"HKEY_LOCAL_MACHINE\Software\Datos", "#LicenseServer", "").ToString();

            txtServer.ReadOnly = true;

            // The radio button follows the stored value: the marker selects local, the backup name
            // selects backup, and any other string is treated as a named server that can be
            // edited.
            if (ServerName == NoSentinelServer)
            {
                txtServer.Text = OldServerName;
                rbtLocal.Checked = true;
            }
            else if (ServerName == BackupServerName)
            {
                txtServer.Text = OldServerName;
                rbtBackup.Checked = true;
            } 
            else
            {
                rbtServer.Checked = true;
                txtServer.Text = ServerName;
                txtServer.ReadOnly = false;
            }
        }
        #endregion
        #region Methods - Private
        #endregion

        #region Methods - Event Handlers
        private void rbtServer_CheckedChanged(object sender, EventArgs e)
        {
            // Only the named-server option lets the user type a name; switching to either other
            // option locks the box again.
            txtServer.ReadOnly = !rbtServer.Checked;
        } // method

        private void btnOK_Click(object sender, EventArgs e)
        {
            string newServerName;
            if (rbtBackup.Checked)
            {
                newServerName = BackupServerName;
            }
            else if (rbtServer.Checked)
            {
                newServerName = txtServer.Text;
            }
            else
            {
                newServerName = NoSentinelServer;
            } // if ...

            // An unchanged choice skips the helper entirely and closes with Abort.
            if (newServerName != ServerName)
            {
                // The new name is passed as the helper's only argument, and the registry is read
                // back only after Launch returns.
                AppLauncher.Launch(System.IO.Path.Combine(WTIO.WTApplicationRootDirectory, "OBRETIX-SetSentinelServer.exe"), newServerName, true, false);

                string ServerNameTest = (Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Datos", "LicenseServer", NoSentinelServer) ?? NoSentinelServer).ToString();
                // Success means the value now differs from the one read at startup. For example,
                // if "srv1" was stored and the user picks local, a read-back of "nosentinelserver"
                // counts as success. If the value is missing, it reads as NoSentinelServer.
                if (ServerNameTest != ServerName)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    ShowErrorMessageBox(WTApplication.WTLang.GetBoxMsg(36));
                } // if ...
            }
            else
            {
                // Abort tells the caller that no change was attempted, which is different from
                // Cancel.
                DialogResult = DialogResult.Abort;
                Close();
            } // if ...
        } // method

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        } // method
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
            this.txtServer = new TextBox();
            this.rbtServer = new RadioButton();
            this.rbtBackup = new RadioButton();
            this.rbtLocal = new RadioButton();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // txtServer
            // 
            this.txtServer.Location = new Point(29, 78);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new Size(274, 20);
            this.txtServer.TabIndex = 3;
            // 
            // rbtServer
            // 
            this.rbtServer.AutoSize = true;
            this.rbtServer.Location = new Point(12, 58);
            this.rbtServer.Name = "rbtServer";
            this.rbtServer.Size = new Size(68, 17);
            this.rbtServer.TabIndex = 2;
            this.rbtServer.TabStop = true;
            this.rbtServer.Tag = "/T";
            this.rbtServer.Text = "rbtServer";
            this.rbtServer.UseVisualStyleBackColor = true;
            this.rbtServer.CheckedChanged += new EventHandler(this.rbtServer_CheckedChanged);
            // 
            // rbtBackup
            // 
            this.rbtBackup.AutoSize = true;
            this.rbtBackup.Location = new Point(12, 35);
            this.rbtBackup.Name = "rbtBackup";
            this.rbtBackup.Size = new Size(74, 17);
            this.rbtBackup.TabIndex = 1;
            this.rbtBackup.TabStop = true;
            this.rbtBackup.Tag = "/T";
            this.rbtBackup.Text = "rbtBackup";
            this.rbtBackup.UseVisualStyleBackColor = true;
            // 
            // rbtLocal
            // 
            this.rbtLocal.AutoSize = true;
            this.rbtLocal.Location = new Point(12, 12);
            this.rbtLocal.Name = "rbtLocal";
            this.rbtLocal.Size = new Size(63, 17);
            this.rbtLocal.TabIndex = 0;
            this.rbtLocal.TabStop = true;
            this.rbtLocal.Tag = "/T";
            this.rbtLocal.Text = "rbtLocal";
            this.rbtLocal.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(147, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Tag = "/T";
            this.btnOK.Text = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(228, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Tag = "/T";
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // SetSentinelServer
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(313, 136);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.rbtServer);
            this.Controls.Add(this.rbtBackup);
            this.Controls.Add(this.rbtLocal);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SetSentinelServer";
            this.Tag = "/T";
            this.Text = "SetSentinelServer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
