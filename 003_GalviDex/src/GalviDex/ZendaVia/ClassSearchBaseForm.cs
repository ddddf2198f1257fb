/*
 * Logic for picking a class through three cascading list boxes: first-level group, second-level
 * group, then class. On Load, outside the designer, it wires the boxes, fills the first one from
 * the data provider, and reselects the class number last stored in the shared AppUserSelections.
 * Selecting an item in one box refills the box after it. OK or a double-click stores the chosen
 * class number back into AppUserSelections and raises DataCommitted. Cancel, or OK with no class
 * selected, raises Cancelled. The three box properties are virtual and must return controls before
 * Load runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using GalviDex.Base;
using GalviDex.ZendaVia;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.ZendaVia
{
	public class ClassSearchBaseForm : WTForm
	{
		#region Private Fields
		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Public Properties

		/// <summary>
		/// Its order defines the hierarchy: index 0 is the first group box, 1 the second group box,
		/// 2 the class box.
		/// </summary>
		protected List<ClassesGroupsListBox> LboList;

		protected
		virtual
		ClassGroups1ListBox lbo_ClassGroups1 { get; set; }

		protected
		virtual
		ClassGroups2ListBox lbo_ClassGroups2 { get; set; }

		protected
		virtual
		ClassesListBox lbo_Classes { get; set; }

		#endregion

		private AppUserSelections AppUserSel = AppUserSelections.GetInstance();

		#region Constructors

		protected ClassSearchBaseForm()
		{
			InitializeComponent();
		}

		protected ClassSearchBaseForm(WTDataProvider wtdp, WTLanguage wtl)
			: base(wtdp, wtl)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clears every handler of both events and returns this, so GetInstance can reuse the form.
		/// </summary>
		protected ClassSearchBaseForm RemoveSubscribers()
		{
			DataCommitted = null;
			Cancelled = null;
			return this;
		}

		/// <summary>
		/// A box at index 1 gives the box at index 0. The first box, or a box that is not in the
		/// list (IndexOf -1), gives null.
		/// </summary>
		protected ClassesGroupsListBox GetParentLbo(ClassesGroupsListBox lbo)
		{
			return LboList.IndexOf(lbo) > 0 ? LboList[LboList.IndexOf(lbo) - 1] : null;
		}

		protected ClassesGroupsListBox GetChildLbo(ClassesGroupsListBox lbo)
		{
			// The last box, the classes box, has no child and gives null.
			return LboList.IndexOf(lbo) < LboList.Count - 1 ? LboList[LboList.IndexOf(lbo) + 1] : null;
		}

		/// <summary>
		/// Each box gets the data provider before its handlers are attached. Both the list and the
		/// handlers must exist before any selection, which is why Load calls this first.
		/// </summary>
		protected void InitializeLbos()
		{
			LboList = new ClassesGroupsListBox[] { lbo_ClassGroups1, lbo_ClassGroups2, lbo_Classes }.ToList();

			lbo_ClassGroups1.Initialize(WTDP);
			lbo_ClassGroups1.SelectedIndexChanged += lbo_ClassGroups1_SelectedIndexChanged;

			lbo_ClassGroups2.Initialize(WTDP);
			lbo_ClassGroups2.SelectedIndexChanged += lbo_ClassGroups2_SelectedIndexChanged;

			lbo_Classes.Initialize(WTDP);
			lbo_Classes.SelectedIndexChanged += lbo_Classes_SelectedIndexChanged;
			lbo_Classes.DoubleClick += lbo_Classes_DoubleClick;
		}

		#endregion

		#region Events

		private void ClassSearchBaseForm_Load(object sender, EventArgs e)
		{
			if (!IsDesignMode)
			{
				InitializeLbos();

				// With no provider the first box stays unbound, and only the saved-selection step
				// follows.
				if (WTDP != null)
					lbo_ClassGroups1.ApplyData(new ClassGroups1List(WTDP));

				// This runs after the first box is filled, because the group boxes can only select
				// items that their lists already contain.
				RestoreSavedClassNr();
			}

			// Focus goes to OK even in design mode, so Enter confirms at once.
			btn_OK.Select();
		}

		protected
		virtual
		void lbo_ClassGroups1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Klassen-Untergruppe anzeigen
			if (lbo_ClassGroups1.IsItemSelected)
				lbo_ClassGroups2.ApplyData(((ClassGroup1)lbo_ClassGroups1.SelectedItem).CG2List);
			else
				lbo_ClassGroups2.ApplyData(new ClassGroups2List(WTDP, 0));
		}

		protected
		virtual
		void lbo_ClassGroups2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Für den Moment zeige ich alle Klassen dieser Unterklasse an
			if (lbo_ClassGroups2.IsItemSelected)
				lbo_Classes.ApplyData(((ClassGroup2)lbo_ClassGroups2.SelectedItem).Classes);
			else
				lbo_Classes.ApplyData(new ClassesList(WTDP, 0));
		}

		protected
		virtual
		void lbo_Classes_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		public event EventHandler<SearchValueEventArgs<int>> DataCommitted;

		/// <summary>
		/// Copying the delegate to a local means an unsubscribe between the null check and the call
		/// cannot leave a null to invoke.
		/// </summary>
		protected void OnDataCommitted(int classNr)
		{
			EventHandler<SearchValueEventArgs<int>> handler = DataCommitted;
			if (handler != null) handler(this, new SearchValueEventArgs<int>(classNr));
		}

		public event EventHandler Cancelled;

		protected void OnCancelled()
		{
			EventHandler handler = Cancelled;
			// Handlers receive null rather than an EventArgs instance.
			if (handler != null) handler(this, null);
		}

		/// <summary>
		/// An abort, or no selected class, raises only Cancelled and leaves AppUserSel unchanged.
		/// </summary>
		private void ApplyData(bool aborted)
		{
			long classNr = 0;

			if (aborted || !lbo_Classes.IsItemSelected)
			{
				OnCancelled();
				return;
			}

			// The cast unboxes, so the value behind ValueMember "Nr" must be a boxed long.
			classNr = (long)lbo_Classes.SelectedValue;


			// The number is stored before DataCommitted fires, so handlers already see the new
			// selection. Convert.ToInt32 throws if the number lies outside the int range.
			AppUserSel.SelClassNr = Convert.ToInt32(classNr);

			OnDataCommitted((int)classNr);
		}

		#endregion

		/// <summary>
		/// Nothing is restored unless a positive class number is stored. The query finds the
		/// class's two group numbers through the joins. Selection then goes from top to bottom,
		/// because each selection fills the next box. SetSelectedItemByNr leaves a box unchanged
		/// when the number is not in its list.
		/// </summary>
		private void RestoreSavedClassNr()
		{
			int lastClassNr = AppUserSel.SelClassNr;
			if (lastClassNr > 0)
			{
				using (WTDataSet wtds =
					WTDP.OpenDataset(@"SELECT Classes.Nr AS ClassNr, Classes.ClassGroup2Nr, ClassGroups2.ClassGroup1Nr " + Environment.NewLine +
													"FROM (Classes INNER JOIN ClassGroups2 ON ClassGroups2.Nr=Classes.ClassGroup2Nr) " + Environment.NewLine +
														"INNER JOIN ClassGroups1 ON ClassGroups2.ClassGroup1Nr=ClassGroups1.Nr " + Environment.NewLine +
													"WHERE Classes.Nr=@ClassNr;",
						new QueryParametersDefinition("@ClassNr", System.Data.DbType.Int32, 0, "ClassNr", lastClassNr))
				)
				{
					log.Debug("Loading datasources by saved ClassNr={0}", lastClassNr);
					lbo_ClassGroups1.SetSelectedItemByNr(wtds.GetFieldValueAsInt("ClassGroup1Nr"));
					lbo_ClassGroups2.SetSelectedItemByNr(wtds.GetFieldValueAsInt("ClassGroup2Nr"));
					lbo_Classes.SetSelectedItemByNr(lastClassNr);
				}
			}
		}

		/// <summary>
		/// The event is decided inside ApplyData, not by the dialog result, so an OK with no class
		/// selected raises Cancelled while DialogResult is still OK.
		/// </summary>
		private void btn_OK_Click(object sender, EventArgs e)
		{
			ApplyData(false);

			Close();
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// btn_Cancel is the form's CancelButton, so Escape also reaches this handler and raises
		/// Cancelled.
		/// </summary>
		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			ApplyData(true);

			Close();
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void lbo_Classes_DoubleClick(object sender, EventArgs e)
		{
			// An index of -1 means nothing is selected, and then a double-click does nothing.
			if (lbo_Classes.SelectedIndex >= 0)
				btn_OK_Click(sender, e);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

		protected System.Windows.Forms.Button btn_Cancel;
		protected System.Windows.Forms.Button btn_OK;
		protected System.Windows.Forms.Label lbl_Lbos;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AcceptButton routes Enter to btn_OK_Click, and CancelButton routes Escape to
		/// btn_Cancel_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_OK = new System.Windows.Forms.Button();
			this.lbl_Lbos = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(570, 325);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 5;
			this.btn_Cancel.Tag = "/T";
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_OK.Location = new System.Drawing.Point(489, 325);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 4;
			this.btn_OK.Tag = "/T";
			this.btn_OK.Text = "Select";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// lbl_Lbos
			// 
			this.lbl_Lbos.AutoSize = true;
			this.lbl_Lbos.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lbl_Lbos.Location = new System.Drawing.Point(12, 9);
			this.lbl_Lbos.Name = "lbl_Lbos";
			this.lbl_Lbos.Size = new System.Drawing.Size(54, 15);
			this.lbl_Lbos.TabIndex = 0;
			this.lbl_Lbos.Tag = "/T";
			this.lbl_Lbos.Text = "lbl_Lbos";
			// 
			// ClassSearchBaseForm
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(659, 363);
			this.Controls.Add(this.lbl_Lbos);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximumSize = new System.Drawing.Size(1000, 900);
			this.MinimumSize = new System.Drawing.Size(364, 307);
			this.Name = "ClassSearchBaseForm";
			this.Tag = "/T";
			this.Text = "Class search";
			this.Load += new System.EventHandler(this.ClassSearchBaseForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
