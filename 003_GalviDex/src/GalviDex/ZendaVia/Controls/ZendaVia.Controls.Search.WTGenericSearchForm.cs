/*
 * A search form that adds an export button and an optional preset filter text to the generic
 * search form base. The constructor builds the controls, renames the search button, hooks the
 * export handler and then calls Initialize(null). InitializeFilter stores the preset and applies
 * it at once, and RestoreUserSelectableControls puts it back into the filter box before the base
 * restores the other controls. Printing and export both gather IDs from the entity grid through
 * WTPrint.FillIdList; only export asks for them to be loaded into the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using GalviDex.Base;
using GalviDex.Controls;
using GalviDex.LimitHelper;

namespace GalviDex.ZendaVia.Controls
{
	public class WTGenericSearchForm : WTGenericSearchFormBase
	{
		static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The preset filter; an empty string means none, and the restore step then leaves the text
		/// box alone.
		/// </summary>
		private string initialFilter = "";

		public WTGenericSearchForm() : base()
		{
			InitializeComponent();
			FixTranslations();
			btnExport.Click += btnExport_Click;
			Initialize(null);
		}

		private void FixTranslations()
		{
			// The control is renamed "btnRequeryLbo" to match its translation key rather than the
			// designer name btnSearch.
			btnSearch.Name = "btnRequeryLbo";
		}

		/// <summary>
		/// Null or empty input is ignored, so an earlier preset stays in place.
		/// </summary>
		public void InitializeFilter(string filter)
		{
			if (!String.IsNullOrEmpty(filter))
			{
				initialFilter = filter;
				SetFilter(initialFilter);
			}
		}

		public void SetFilter(string filter, bool forceFilter = true)
		{
			// Text is written only when the box has a criterion attached, but filtering still runs
			// when forceFilter is true.
			if ((!String.IsNullOrEmpty(filter)) && (txtFilter.Criterion != null))
			{
				txtFilter.Text = filter;
			}
			if (forceFilter)
			{
				Filter(txtFilter);
			}
		}

		protected override void RestoreUserSelectableControls()
		{
			if (initialFilter.Length > 0)
			{
				txtFilter.Text = initialFilter;
			}
			base.RestoreUserSelectableControls();
		}

		/// <summary>
		/// loadIntoDB is passed through; print calls with false and export with the default true.
		/// </summary>
		protected System.Collections.Generic.List<object> FillIdList(bool loadIntoDB = true)
		{
			return WTPrint.FillIdList(WTDP, dgv_Entities, null, loadIntoDB);
		}

		public override void Print()
		{
			WTPrint.Print(WTDP, FillIdList(false), ReportTreeLocation);
		}

		protected virtual void btnExport_Click(Object sender, EventArgs e)
		{
			FillIdList();
		}

		protected override void EnableActions(bool enabled)
		{
			base.EnableActions(enabled);
			// Export follows the same enabled state as the base actions.
			btnExport.Enabled = enabled;
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Button btnExport;
		/// <summary>
		/// Exposes btnSearch under the btnRequeryLbo name; reading and writing go through to the
		/// same field.
		/// </summary>
		protected System.Windows.Forms.Button btnRequeryLbo
		{
			get
			{
				return btnSearch;
			}
			set
			{
				btnSearch = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnExport = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//txtFilter
			//
			this.txtFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			//
			//btnRequeryLbo
			//
			this.btnSearch.Location = new System.Drawing.Point(169, 32);
			//
			//Esc
			//
			this.btnEsc.Location = new System.Drawing.Point(473, 369);
			//
			//Ok
			//
			this.btnOK.Location = new System.Drawing.Point(387, 369);
			//
			//lbl_Counter
			//
			this.lbl_Counter.Location = new System.Drawing.Point(201, 379);
			//
			//btnExport
			//
			this.btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnExport.Image = img16x16.btnExport;
			this.btnExport.Location = new System.Drawing.Point(48, 365);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(30, 30);
			this.btnExport.TabIndex = 29;
			this.btnExport.Tag = "/T";
			this.btnExport.UseVisualStyleBackColor = true;
			//
			//WTGenericSearchForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.ClientSize = new System.Drawing.Size(648, 404);
			this.Controls.Add(this.btnExport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "WTGenericSearchForm";
			this.Controls.SetChildIndex(this.btnEsc, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnPrint, 0);
			this.Controls.SetChildIndex(this.lbl_Counter, 0);
			this.Controls.SetChildIndex(this.btnExport, 0);
			this.Controls.SetChildIndex(this.btnDetails, 0);
			this.Controls.SetChildIndex(this.cmtFilter, 0);
			this.Controls.SetChildIndex(this.txtFilter, 0);
			this.Controls.SetChildIndex(this.btnSearch, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
