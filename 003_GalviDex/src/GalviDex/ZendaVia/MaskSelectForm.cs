/*
 * Modal picker that shows masks from the database as a single column of MaskSelectControl tiles
 * and returns the chosen mask number. GetMaskNr stores the preselection, shows the dialog, and
 * returns the number after OK, otherwise null. On Load, FillFLP queries each mask joined to its
 * '00' sub-entry, creates one tile per row, marks the preselected tile and records its index. On
 * Shown the panel scrolls to that tile. A single click moves the highlight, and a double click
 * confirms.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using GalviDex.Base;
using GalviDex.ZendaVia.Controls;

namespace GalviDex.ZendaVia
{
	public class MaskSelectForm : WTForm
	{
		private int selectedControlIndex;
		private int mscHeight;
		private int? _selectedNr = null;
		/// <summary>
		/// The setter ties the OK button to the value, so OK is enabled exactly while a number is
		/// set.
		/// </summary>
		private int? selectedNr
		{
			get { return _selectedNr; }
			set
			{
				btnOK.Enabled = value != null;
				_selectedNr = value;
			}
		}

		/// <summary>
		/// FillFLP reads this during Load, so GetMaskNr has to set it before ShowDialog.
		/// </summary>
		private int? preSelectNr;

		public MaskSelectForm()
		{
			Initialize();
		}

		public MaskSelectForm(WTDataProvider _wtDP)
			: base(_wtDP, WTLanguage.GetInstance("OBRETIX", false))
		{
			Initialize();
		}

		private void Initialize()
		{
			InitializeComponent();

			#region design time handling
			// At design time the language lookup is skipped.
			if (Site != null && Site.DesignMode)
				return;
			#endregion

			WTLang = WTLanguage.GetInstance("OBRETIX", false);
		}

		#region Event Handling

		private void MaskSelectForm_Load(object sender, EventArgs e)
		{
			#region design time handling
			if (Site != null && Site.DesignMode)
				return;
			#endregion

			FillFLP();
		}

		#endregion


		private void FillFLP()
		{
			// The index counts tiles in insertion order. It matches the tile's position in the
			// column because WrapContents is off.
			int controlIndex = 0;
			WTDataSet wtds = WTDP.OpenDataset(@"SELECT Masks.Nr, Masks.Code, Masks.Text, MasksSubPic
																				FROM Masks INNER JOIN MasksSub
																				ON Masks.Nr = MasksSub.MaskNr
																				WHERE MasksSub.MasksSubCode = '00'
																				ORDER BY Masks.Nr");

			// Clearing first means a repeated fill does not duplicate tiles.
			flpMasks.Controls.Clear();

			foreach (DataRow db in wtds.GetRows())
			{
				MaskSelectControl msc = new MaskSelectControl();
				// The last tile's height is kept. The scroll math in Shown assumes every tile has
				// that height.
				mscHeight = msc.Height;

				msc.Activated = true;
				msc.Nr = WTDataProvider.GetFieldValueAsInt(db, "Nr");

				if (msc.Nr == 18)
					msc.SetNoStretch();

				msc.Code = WTDataProvider.GetFieldValueAsString(db, "Code");
				msc.Text = WTDataProvider.GetFieldValueAsString(db, "Text");
				msc.WTCPicture = WTDataProvider.GetFieldValueAsByteArray(db, "MasksSubPic");
				// With no preselection (null) no tile matches, and selectedControlIndex stays 0,
				// so no scroll happens.
				msc.Selected = msc.Nr == preSelectNr;
				if (msc.Selected)
					selectedControlIndex = controlIndex;

				msc.Click += new EventHandler<MaskSelectControlEventArgs>(msc_Click);
				msc.DoubleClick += new EventHandler<MaskSelectControlEventArgs>(msc_DoubleClick);

				flpMasks.Controls.Add(msc);
				controlIndex++;
			}
		}

		void msc_Click(object sender, MaskSelectControlEventArgs e)
		{
			// Clicking the number that is already selected changes nothing and skips the loop.
			if (e.Nr == selectedNr)
				return;

			foreach (Control cc in flpMasks.Controls)
			{
				if (cc is MaskSelectControl)
					((MaskSelectControl)cc).Selected = ((MaskSelectControl)cc).Nr == e.Nr;
			}

			selectedNr = e.Nr;
		}

		void msc_DoubleClick(object sender, MaskSelectControlEventArgs e)
		{
			// Setting DialogResult on a modal form closes it, and GetMaskNr then returns this
			// number.
			selectedNr = e.Nr;
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Both fields take PreSelectNr. A preselection enables OK at once; without one, OK stays
		/// disabled until a tile is clicked. Any close other than OK returns null.
		/// </summary>
		public int? GetMaskNr(int? PreSelectNr = null)
		{
			selectedNr = preSelectNr = PreSelectNr;

			if (DialogResult.OK != ShowDialog())
				return null;

			return selectedNr;
		}

		private void MaskSelectForm_Shown(object sender, EventArgs e)
		{
			// Index 0 is already at the top and needs no scrolling.
			if (selectedControlIndex > 0 && flpMasks.VerticalScroll.Visible)
			{
				// Scrolls so the selected row sits half a row below the top. For example, height
				// 100 and index 3 give 100*3 - 50 = 250. A list that fits has nothing to scroll.
				flpMasks.VerticalScroll.Value = (mscHeight * selectedControlIndex) - (mscHeight / 2);
				flpMasks.PerformLayout();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The check repeats the button's enabled state before closing with OK.
			if (selectedNr != null)
				DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A top-down flow with AutoScroll and no wrapping gives one vertical scrolling column, and
		/// btnOK starts disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.flpMasks = new System.Windows.Forms.FlowLayoutPanel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// flpMasks
			// 
			this.flpMasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.flpMasks.AutoScroll = true;
			this.flpMasks.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flpMasks.Location = new System.Drawing.Point(9, 9);
			this.flpMasks.Margin = new System.Windows.Forms.Padding(0);
			this.flpMasks.Name = "flpMasks";
			this.flpMasks.Size = new System.Drawing.Size(405, 311);
			this.flpMasks.TabIndex = 0;
			this.flpMasks.Tag = "";
			this.flpMasks.WrapContents = false;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(206, 327);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Tag = "/T";
			this.btnOK.Text = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(312, 327);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Tag = "/T";
			this.btnCancel.Text = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// MaskSelectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(424, 362);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.flpMasks);
			this.MaximumSize = new System.Drawing.Size(440, 5000);
			this.MinimumSize = new System.Drawing.Size(440, 400);
			this.Name = "MaskSelectForm";
			this.Tag = "/T";
			this.Text = "MaskSelection";
			this.Load += new System.EventHandler(this.MaskSelectForm_Load);
			this.Shown += new System.EventHandler(this.MaskSelectForm_Shown);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.FlowLayoutPanel flpMasks;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		#endregion
	}
}
