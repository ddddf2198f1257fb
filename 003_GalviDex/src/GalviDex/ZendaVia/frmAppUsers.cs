/*
 * Fills a read-only grid with the id and name of each row of the AppUsers table, ordered by name,
 * when the form loads; Escape triggers btnClose, whose DialogResult is Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.ZendaVia
{
    /// <summary>
    /// The application's users (AppUsers), listed by name.
    /// </summary>
    public class frmAppUsers : ZendaViaForm
    {
        private DataGridView dgv_AppUsers;
        private Button btnClose;

        public frmAppUsers(WTDataProvider wtdp)
            : base(wtdp)
        {
            InitializeComponent();
        }

        private void frmAppUsers_Load(object sender, EventArgs e)
        {
            dgv_AppUsers.DataSource = WTDP.OpenDataTable("SELECT AppUserId, Name FROM AppUsers ORDER BY Name;");
        }

        private void InitializeComponent()
        {
            this.dgv_AppUsers = new DataGridView();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // dgv_AppUsers
            // 
            this.dgv_AppUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgv_AppUsers.AllowUserToAddRows = false;
            this.dgv_AppUsers.AllowUserToDeleteRows = false;
            this.dgv_AppUsers.ReadOnly = true;
            this.dgv_AppUsers.Location = new Point(12, 12);
            this.dgv_AppUsers.Name = "dgv_AppUsers";
            this.dgv_AppUsers.Size = new Size(360, 200);
            this.dgv_AppUsers.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(297, 222);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Tag = "/T";
            this.btnClose.Text = "Close";
            // 
            // frmAppUsers
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(384, 257);
            this.Controls.Add(this.dgv_AppUsers);
            this.Controls.Add(this.btnClose);
            this.Name = "frmAppUsers";
            this.Tag = "/T";
            this.Text = "Users";
            this.Load += new EventHandler(this.frmAppUsers_Load);
            this.ResumeLayout(false);
        }
    }
}
