/*
 * Concrete class-search dialog that lays out three list boxes side by side in an equal-width,
 * three-column table and hands them to the base form through overridden properties. The base
 * form's cascading selection and OK/Cancel logic therefore act on these controls. GetInstance
 * keeps one shared form, creates a new one only when none exists or the old one is disposed, and
 * clears earlier event subscribers before returning it.
 */
using System.ComponentModel;
using System.Windows.Forms;

using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;
using GalviDex.ZendaVia;

namespace GalviDex.ZendaVia
{
	public class ClassSearch : ClassSearchBaseForm
	{
		/// <summary>
		/// Each override maps a base-form property onto a designer field, so the base form's
		/// InitializeLbos, which runs on Load, finds real controls.
		/// </summary>
		protected
		override
		ClassGroups1ListBox lbo_ClassGroups1 { get { return lboClassGroups1; } set { lboClassGroups1 = value; } }

		protected
		override
		ClassGroups2ListBox lbo_ClassGroups2 { get { return lboClassGroups2; } set { lboClassGroups2 = value; } }

		protected
		override
		ClassesListBox lbo_Classes { get { return lboClasses; } set { lboClasses = value; } }


		#region Constructors

		public ClassSearch()
		{
			InitializeInstance();
		}

		protected ClassSearch(WTDataProvider wtdp, WTLanguage wtl)
			: base(wtdp, wtl)
		{
			InitializeInstance();
		}

		private void InitializeInstance()
		{
			InitializeComponent();

			Name = "ClassSearchBaseForm";
		}

		#endregion

		#region Singleton
		private static ClassSearch instance;
		/// <summary>
		/// Reuses the form across calls; the wtdp and wtlang arguments only take effect when a new
		/// form has to be created.
		/// </summary>
		public static ClassSearch GetInstance(WTDataProvider wtdp, WTLanguage wtlang)
		{
			if ((instance == null) || (instance.IsDisposed))
			{
				instance = new ClassSearch(wtdp, wtlang);
			}

			// Stripping the old handlers keeps a reused form from notifying whoever subscribed on
			// an earlier call.
			return (ClassSearch)instance.RemoveSubscribers();
		}
		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TableLayoutPanel ListBoxesPanel;
		private ClassGroups1ListBox lboClassGroups1;
		private ClassGroups2ListBox lboClassGroups2;
		private ClassesListBox lboClasses;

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
			this.ListBoxesPanel = new System.Windows.Forms.TableLayoutPanel();
			this.lboClassGroups1 = new ClassGroups1ListBox();
			this.lboClassGroups2 = new ClassGroups2ListBox();
			this.lboClasses = new ClassesListBox();
			this.ListBoxesPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ListBoxesPanel
			// 
			this.ListBoxesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ListBoxesPanel.ColumnCount = 3;
			this.ListBoxesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.ListBoxesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.ListBoxesPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.ListBoxesPanel.Controls.Add(this.lboClassGroups1, 0, 0);
			this.ListBoxesPanel.Controls.Add(this.lboClassGroups2, 1, 0);
			this.ListBoxesPanel.Controls.Add(this.lboClasses, 2, 0);
			this.ListBoxesPanel.Location = new System.Drawing.Point(12, 27);
			this.ListBoxesPanel.Name = "ListBoxesPanel";
			this.ListBoxesPanel.RowCount = 1;
			this.ListBoxesPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.ListBoxesPanel.Size = new System.Drawing.Size(633, 292);
			this.ListBoxesPanel.TabIndex = 7;
			// 
			// lboClassGroups1
			// 
			this.lboClassGroups1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lboClassGroups1.FormattingEnabled = true;
			this.lboClassGroups1.Location = new System.Drawing.Point(0, 0);
			this.lboClassGroups1.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
			this.lboClassGroups1.Name = "lboClassGroups1";
			this.lboClassGroups1.Size = new System.Drawing.Size(204, 292);
			this.lboClassGroups1.TabIndex = 0;
			// 
			// lboClassGroups2
			// 
			this.lboClassGroups2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lboClassGroups2.FormattingEnabled = true;
			this.lboClassGroups2.Location = new System.Drawing.Point(213, 0);
			this.lboClassGroups2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lboClassGroups2.Name = "lboClassGroups2";
			this.lboClassGroups2.Size = new System.Drawing.Size(204, 292);
			this.lboClassGroups2.TabIndex = 1;
			// 
			// lboClasses
			// 
			this.lboClasses.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lboClasses.FormattingEnabled = true;
			this.lboClasses.Location = new System.Drawing.Point(426, 0);
			this.lboClasses.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.lboClasses.Name = "lboClasses";
			this.lboClasses.Size = new System.Drawing.Size(207, 292);
			this.lboClasses.TabIndex = 2;
			// 
			// ClassSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(659, 363);
			this.Controls.Add(this.ListBoxesPanel);
			this.Name = "ClassSearchBaseForm";
			this.Controls.SetChildIndex(this.btn_OK, 0);
			this.Controls.SetChildIndex(this.btn_Cancel, 0);
			this.Controls.SetChildIndex(this.lbl_Lbos, 0);
			this.Controls.SetChildIndex(this.ListBoxesPanel, 0);
			this.ListBoxesPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
