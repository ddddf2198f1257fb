/*
 * Shows one-off license and database notices in a fixed dialog with a Close button and a "don't
 * show again" check box. Three message kinds are each served as one cached form through the
 * Get…Instance methods, which fill the message text when the form is created.
 * DBSizeCheckSOMessageBox is built directly with its own text. Toggling the check box writes the
 * choice straight into LocalSettings under a flag for that kind of message, so no explicit save
 * step is needed when the box closes.
 */
using GalviDex.Base;
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;

namespace GalviDex.ZendaVia
{
    public class SOMessageBox: WTForm
    {
        #region Enums - Protected
        /// <summary>
        /// Each value doubles as the message id passed to WTLang.GetMsg, so message 299 is the
        /// SSlow text, 300 the SOld text, and so on.
        /// </summary>
        protected internal enum SOMsgType
        {
            SSlow = 299,
            SOld = 300,
            COld = 301,
            DBSizeExceeds = 302,
        }
        #endregion

        #region Fields
        private SOMsgType MsgType;

        /// <summary>
        /// There is one cached form per message kind, so repeated requests reuse the same window
        /// instead of stacking new ones.
        /// </summary>
        private static SOMessageBox SSlowInstance;
        private static SOMessageBox SOldInstance;
        private static SOMessageBox COldInstance;

        private System.ComponentModel.IContainer components;
        private Button btnClose;
        protected internal Label lblMsg;
        protected internal CheckBox lblNoDisp;
        #endregion

        #region Constructors
        protected SOMessageBox(): base(WTApplication.WTDP, WTApplication.WTLang)
        {
            InitializeComponent();
        } // constructor

        /// <summary>
        /// The MsgType is stored first because SaveNoDisplayOption later switches on it to pick the
        /// settings flag. Each message template has its "&lt;1&gt;" placeholder replaced; for
        /// example, a license server value of "srv1" turns "Server &lt;1&gt; is slow" into "Server
        /// srv1 is slow".
        /// </summary>
        protected SOMessageBox(SOMsgType MsgType): this()
        {
            this.MsgType = MsgType;

            switch(MsgType)
            {
                case SOMsgType.SSlow:
                    lblMsg.Text = WTLang.GetMsg((int)SOMsgType.SSlow).Replace("<1>", Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Datos", "LicenseServer", "").ToString());
                    break;

                case SOMsgType.SOld:
                    Version SentinelDriverVersion;
                    HardwareProtection.SentinelDriverVersion(out SentinelDriverVersion);
                    // Only the major and minor parts are shown, so driver version 7.6.2 appears as
                    // "7.6".
                    lblMsg.Text = WTLang.GetMsg((int)SOMsgType.SOld).Replace("<1>", SentinelDriverVersion.Major + "." + SentinelDriverVersion.Minor);
                    break;

                case SOMsgType.COld:
                    lblMsg.Text = WTLang.GetMsg((int)SOMsgType.COld);
                    break;
                default:
                    break;
            } // switch ...
        } // constructor
        #endregion

        #region Methods - Overridables
        protected override void SetMDIOptions()
        {
            ShowInTaskbar = true;
        }
        #endregion

        #region Methods - Public
        public static SOMessageBox GetSSlowInstance()
        {
            // A closed form is disposed, so a new one is built in that case; otherwise the
            // existing instance is returned together with its current check-box state.
            if((SSlowInstance == null) || (SSlowInstance.IsDisposed)) SSlowInstance = new SOMessageBox(SOMsgType.SSlow);
            return SSlowInstance; 
        } // method

        public static SOMessageBox GetSOldInstance()
        {
            if((SOldInstance == null) || (SOldInstance.IsDisposed)) SOldInstance = new SOMessageBox(SOMsgType.SOld);
            return SOldInstance; 
        } // method

        public static SOMessageBox GetCOldInstance()
        {
            if((COldInstance == null) || (COldInstance.IsDisposed)) COldInstance = new SOMessageBox(SOMsgType.COld);
            return COldInstance; 
        } // method
        #endregion

        #region Methods - Protected
        /// <summary>
        /// Each message kind writes its own LocalSettings flag, and kinds with no case, such as
        /// DBSizeExceeds, change nothing here.
        /// </summary>
        protected virtual void SaveNoDisplayOption(bool noDisplayAnymore)
        {
            switch(MsgType)
            { 
                case SOMsgType.SSlow:
                    LocalSettings.GetInstance().NoDispSSlow = noDisplayAnymore;
                    break;
                case SOMsgType.SOld:
                    LocalSettings.GetInstance().NoDispSOld = noDisplayAnymore;
                    break;
                case SOMsgType.COld:
                    LocalSettings.GetInstance().NoDispCOld = noDisplayAnymore;
                    break;
            } // switch ...
        } // method
        #endregion
        #region Methods - Event Handlers
        private void lblNoDisp_CheckedChanged(object sender, EventArgs e)
        {
            // This saves the setting on every toggle, so unchecking the box again clears the flag.
            SaveNoDisplayOption(lblNoDisp.Checked);
        }
        #endregion
        #region Methods - Overridables
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.btnClose = new Button();
            this.lblNoDisp = new CheckBox();
            this.lblMsg = new Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnClose.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new Point(177, 119);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Tag = "/T";
            this.btnClose.Text = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lblNoDisp
            // 
            this.lblNoDisp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblNoDisp.Location = new Point(15, 92);
            this.lblNoDisp.Name = "lblNoDisp";
            this.lblNoDisp.Size = new Size(402, 19);
            this.lblNoDisp.TabIndex = 2;
            this.lblNoDisp.Tag = "/T";
            this.lblNoDisp.Text = "lblNoDisp";
            this.lblNoDisp.UseVisualStyleBackColor = true;
            this.lblNoDisp.CheckedChanged += new EventHandler(this.lblNoDisp_CheckedChanged);
            // 
            // lblMsg
            // 
            this.lblMsg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMsg.Location = new Point(12, 10);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(405, 69);
            this.lblMsg.TabIndex = 1;
            this.lblMsg.Tag = "";
            this.lblMsg.Text = "lblMsg";
            // 
            // SOMessageBox
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new Size(427, 152);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblNoDisp);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SOMessageBox";
            this.Tag = "/T";
            this.ResumeLayout(false);
        }
        #endregion
    } // class SOMessageBox

    /// <summary>
    /// This variant calls the parameterless base constructor, so MsgType is never set. It therefore
    /// overrides SaveNoDisplayOption to store its own flag.
    /// </summary>
    public class DBSizeCheckSOMessageBox: SOMessageBox
    {
        #region Constructors
        /// <summary>
        /// Fills format slots {0}, {1} and {2} with the type, the size limit and the targets joined
        /// by " / "; for example, {"A","B"} becomes "A / B".
        /// </summary>
        public DBSizeCheckSOMessageBox(string type, float sizeLimit, string[] migrationTargets)
        {
            lblMsg.Text = string.Format(WTLang.GetMsg((int)SOMsgType.DBSizeExceeds), type, sizeLimit, string.Join(" / ", migrationTargets));
        } // constructor
        #endregion
        /// <summary>
        /// This ignores MsgType and always writes NoDispDBSize.
        /// </summary>
        protected override void SaveNoDisplayOption(bool noDisplayAnymore)
        {
            LocalSettings.GetInstance().NoDispDBSize = noDisplayAnymore;
        }
    }
}
