/*
 * Grids that fill themselves by running SQL built from their criteria set, the criteria sets that
 * build that SQL, and combo boxes that load lookup lists. When a WTDGVMultiQueryDataGridView
 * filters, it discards its data, reads the Query of its criteria set and loads the result of that
 * query. Each criteria set picks a query template, in most cases by which criteria are present and
 * hold a value, and puts either base.Query or its FilterString into the template's {0}. The grid
 * subclasses read the key of the selected row and return 0 when nothing is selected. The simple
 * grids and combo boxes use fixed queries instead of criteria.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

using GalviDex.Base;
using GalviDex.Controls;

namespace GalviDex.ZendaVia.Controls
{
	/// <summary>
	/// Grid for multiple queries search
	/// </summary>
	public class WTDGVMultiQueryDataGridView : WTDGVCriteriaSetDataGridView
	{
		static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
		public WTDGVMultiQueryDataGridView() : base() { }

		/// <summary>
		/// Filters data base on parameters set in Search mask 
		/// </summary>
		/// <param name="rowVisible"></param>
		/// <returns></returns>
		protected override int FilterRows(Predicate<DataGridViewRow> rowVisible)
		{

			// Counter starts at the current row count (0 without data), so a suspended filter
			// returns the last count unchanged.
			Counter = (DS != null ? DS.Count : 0);
			if (!DataFilterSuspended)
			{
				// The saved position and its restore surround the reload and sort, so both run
				// against the newly loaded data.
				DS = null;
				SaveDataListPosition();
				OnFiltering();
				// CriteriaSet must be a DGVQueryBaseCriteriaSet; otherwise the "as" cast yields
				// null and reading Query throws.
				LoadData((this.CriteriaSet as DGVQueryBaseCriteriaSet).Query);
				// DS must have been set again by LoadData, because the sort and the count below
				// read it.
				if (SortBy.Length > 0) DS.Sort = SortBy;
				RestoreDataListPosition();
				Counter = DS.Count;
				log.Debug("Filtered {0} rows", Counter);
			}
			return Counter;
		}

		/// <summary>
		/// Runs the query on the default provider and hands the resulting table to the table-taking
		/// LoadData overload.
		/// </summary>
		public virtual void LoadData(string query)
		{
			this.LoadData(WTDataProvider.GetDefaultInstance().OpenDataTable(query));
		}

		// Override
		public override void LoadData(Base.WTDataProvider wtdp)
		{
		}
	}

	public class WTToolListsDataGridView : WTDGVMultiQueryDataGridView
	{
		public WTToolListsDataGridView() : base() { }

		/// <summary>
		/// Reads colID of the current row; 0 means no selection.
		/// </summary>
		public int CurrentToolListNr
		{
			get
			{
				if (IsItemSelected())
				{
					DataGridViewRow dgvr = CurrentRow;
					return Convert.ToInt32(dgvr.Cells["colID"].Value);
				}
				return 0;
			}
		}
	}

	/// <summary>
	/// Search for all tool lists
	/// </summary>
	public class ToolListsCriteriaSet : DGVQueryBaseCriteriaSet
	{
		public ToolListsCriteriaSet() : base() { }

		public override string Query
		{
			get
			{
				// The base query is placed into the {0} slot of the ToolLists template.
				return String.Format(Search.SQLQueries.ToolLists, base.Query);
			}
		}
	}

	/// <summary>
	/// Search for all tool lists for active tool
	/// </summary>
	public class ToolListsForActiveToolCriteriaSet : DGVQueryBaseCriteriaSet
	{
		public ToolListsForActiveToolCriteriaSet() : base() { }

		public override string Query
		{
			get
			{
				// Uses the criteria's FilterString directly, with a leading space, or an empty
				// string when there are no criteria.
				return String.Format(Search.SQLQueries.ToolListsForActiveTool, FilterString.Length > 0 ? " " + FilterString : "");
			}
		}
	}

	/// <summary>
	/// Search for consistent tool lists
	/// </summary>
	public class ToolListSelectionCriteriaSet : DGVQueryBaseCriteriaSet
	{
		static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		public ToolListSelectionCriteriaSet() : base() { }

		public override string Query
		{
			get
			{
				// The RC template is used only when an RCState criterion exists and holds a value.
				bool rc = this.Contains("RCState") && this["RCState"].HasValue;

				string query;
				if (rc)
				{
					log.Debug("Searching TL by RC");
					query = Search.SQLQueries.ToolListsByRCState;
				}
				else
				{
					log.Debug("Searching TL without RC");
				query = Search.SQLQueries.ToolLists;
				}

				return String.Format(query, base.Query);
			}
		}
	}

	public class WTToolsDataGridView : WTDGVMultiQueryDataGridView
	{
		public WTToolsDataGridView() : base() { }

		public int CurrentToolNr
		{
			get
			{
				if (IsItemSelected())
				{
					DataGridViewRow dgvr = CurrentRow;
					return Convert.ToInt32(dgvr.Cells["colNr"].Value);
				}
				return 0;
			}
		}
	}

	/// <summary>
	/// Search criteria set for tools and tool lists
	/// </summary>
	public class ToolSelectionCriteriaSet : DGVQueryBaseCriteriaSet
	{
		static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		public ToolSelectionCriteriaSet() : base() { }

		/// <summary>
		/// Tool search query
		/// </summary>
		public override string Query
		{
			get
			{
				// RC and material class each count only when their criterion is present and holds
				// a value.
				bool rc = this.Contains("RCState") && this["RCState"].HasValue;
				bool matClass = this.Contains("MatClassNr") && this["MatClassNr"].HasValue;



				string query;
				// Precedence is both, then RC alone, then material class alone, then neither; the
				// RC variants come from the provider's query builder, the others from fixed
				// SQLQueries texts.
				if (rc && matClass)
				{
					log.Debug("Searching by RC & MatClass");
					query = WTDataProvider.GetDefaultInstance().GetQuery.S_ToolsByMatClassAndRCState();
				}
				else if (rc)
				{
					log.Debug("Searching by RC");
					query = WTDataProvider.GetDefaultInstance().GetQuery.S_ToolsByRCState();
				}
				else if (matClass)
				{
					log.Debug("Searching by MatClass");
					query = Search.SQLQueries.ToolsByMatClass;
				}
				else
				{
					log.Debug("Searching without RC and MatClass");
					query = Search.SQLQueries.Tools;
				}

				return String.Format(query, base.Query);
			}
		}
	}

	/// <summary>
	/// Search tools for active part
	/// </summary>
	public class ToolForActivePartCriteriaSet : DGVQueryBaseCriteriaSet
	{
		public ToolForActivePartCriteriaSet() : base() { }

		public override string Query
		{
			get
			{
				// Like the tool lists for the active tool, this inserts the raw FilterString with
				// a leading space instead of base.Query.
				return String.Format(Search.SQLQueries.ToolsForActivePart, FilterString.Length > 0 ? " " + FilterString : "");
			}
		}
	}

	public class WTPartsDataGridView : WTDGVMultiQueryDataGridView
	{
		public WTPartsDataGridView() : base() { }

		public int CurrentPartID
		{
			get
			{
				if (IsItemSelected())
				{
					DataGridViewRow dgvr = CurrentRow;
					return Convert.ToInt32(dgvr.Cells["colID"].Value);
				}
				return 0;
			}
		}
	}

	/// <summary>
	/// Search for Parts
	/// </summary>
	public class PartSelectionCriteriaSet : DGVQueryBaseCriteriaSet
	{
		public PartSelectionCriteriaSet() : base() { ; }

		public override string Query
		{
			get
			{
				return String.Format(Search.SQLQueries.Parts, base.Query);
			}
		}
	}

	/// <summary>
	/// Search for parts by group
	/// </summary>
	public class PartByGroupCriteriaSet : DGVQueryBaseCriteriaSet
	{

		static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		public PartByGroupCriteriaSet() : base() { }

		/// <summary>
		/// Parts query
		/// </summary>
		public override string Query
		{
			get
			{
				bool rc = this.Contains("RCState") && this["RCState"].HasValue;
				bool account = this.Contains("AccountNr") && this["AccountNr"].HasValue;
				// AccountTypeNr, when present, must be an IntValueCriterion; when absent the type
				// is 0.
				int typeAccount = this.Contains("AccountTypeNr") ? (this["AccountTypeNr"] as IntValueCriterion).Value : 0;
				bool matClass = this.Contains("MatClassNr") && this["MatClassNr"].HasValue;
				string query;
				// Three flags choose among ten templates; for example RC set, account set, type 2
				// and no material class gives S_PartsOfGroupByRCAndNotOnStock. Only type 1 selects
				// the on-stock variants; any other type, 0 included, selects the not-on-stock
				// ones.
				if (rc)
				{
					if (account)
					{
						if (typeAccount == 1)
						{
							if (matClass)
							{
								query = WTDataProvider.GetDefaultInstance().GetQuery.S_PartsOfGroupByRCAndOnStockAndMatClass();
							}
							else
							{
								query = WTDataProvider.GetDefaultInstance().GetQuery.S_PartsOfGroupByRCAndOnStock();
							}
						}
						else
						{
							if (matClass)
							{
								query = WTDataProvider.GetDefaultInstance().GetQuery.S_PartsOfGroupByRCAndNotOnStockAndMatClass();
							}
							else
							{
								query = WTDataProvider.GetDefaultInstance().GetQuery.S_PartsOfGroupByRCAndNotOnStock();
							}
						}
					}
					else
					{
						if (matClass)
						{
							query = WTDataProvider.GetDefaultInstance().GetQuery.S_PartsOfGroupByRCAndAllAccountsAndMatClass();
						}
						else
						{
							query = WTDataProvider.GetDefaultInstance().GetQuery.S_PartsOfGroupByRCAndAllAccounts();
						}
					}
				}
				else
				{
					if (account)
					{
						if (typeAccount == 1)
						{
							if (matClass)
							{
								query = Search.SQLQueries.PartsOfGroupByNoRCAndOnStockAndMatClass;
							}
							else
							{
								query = Search.SQLQueries.PartsOfGroupByNoRCAndOnStock;
							}
						}
						else
						{
							if (matClass)
							{
								query = Search.SQLQueries.PartsOfGroupByNoRCAndNotOnStockAndMatClass;
							}
							else
							{
								query = Search.SQLQueries.PartsOfGroupByNoRCAndNotOnStock;
							}
						}

					}
					else
					{
						// Without an account criterion the owner-based templates are used.
						if (matClass)
						{
							query = Search.SQLQueries.PartsOfOwnerAndMatClass;
						}
						else
						{
							query = Search.SQLQueries.PartsOfOwner;
						}
					}
				}

				return String.Format(query, base.Query);
			}
		}
	}

	/// <summary>
	/// Search for Machines that are not disabled
	/// </summary>
	public class MachinesForToolsCriteriaSet : DGVQueryBaseCriteriaSet
	{
		public MachinesForToolsCriteriaSet() : base() { }

		public override string Query
		{
			get
			{
				// Here the filter is joined with a leading " AND ", not a space.
				return String.Format(Search.SQLQueries.MachinesForTools, FilterString.Length > 0 ? " AND " + FilterString : "");
			}
		}

	}

	public class WTPartPicsDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		/// <summary>
		/// The simple grids keep one fixed SQL text, set in the constructor.
		/// </summary>
		private const string GenericPartPicsQuery = "select PartPics.ID, PartPics.OwnerNr, PartPics.Name1, PartPics.Name2, Owner.OName from PartPics INNER JOIN Owner ON Owner.Nr=PartPics.OwnerNr ORDER BY Name1;";
		public WTPartPicsDataGridView() : base()
		{
			SQL = GenericPartPicsQuery;
		}
		public int CurrentPartPicID
		{
			get
			{
				if (IsItemSelected())
				{
					DataGridViewRow dgvr = CurrentRow;
					return Convert.ToInt32(dgvr.Cells["colID"].Value);
				}
				return 0;
			}
		}
	}

	public class WTMatchCodesDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		private const string GenericMatchCodesQuery = "SELECT MatchCodes.ID, MatchCodes.Nr As Nr, MatchCodes.Code, MatchCodes.Text, MatchCodes.OwnerNr, Owner.Description AS OwnerDescription, Owner.OName AS OName FROM Owner INNER JOIN MatchCodes ON Owner.Nr = MatchCodes.OwnerNr ORDER BY MatchCodes.Code;";
		public WTMatchCodesDataGridView() : base()
		{
			SQL = GenericMatchCodesQuery;
		}
		public int CurrentMatchCodeID
		{
			get
			{
				if (IsItemSelected())
				{
					DataGridViewRow dgvr = CurrentRow;
					return Convert.ToInt32(dgvr.Cells["colID"].Value);
				}
				return 0;
			}
		}

	}

	public class WTGroupsDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		private const string GenericGroupsQuery = "SELECT Groups.ID, Groups.Name1, Groups.Name2, Groups.Rem1, Groups.Rem2, Groups.OwnerNr, Active, UpperGroup, Owner.Description AS OwnerDescription, Owner.OName AS OName FROM Owner INNER JOIN Groups ON Owner.Nr = Groups.OwnerNr ORDER BY Name1;";
		public WTGroupsDataGridView() : base()
		{
			SQL = GenericGroupsQuery;
		}
		public int CurrentGroupID
		{
			get
			{
				if (IsItemSelected())
				{
					DataGridViewRow dgvr = CurrentRow;
					return Convert.ToInt32(dgvr.Cells["colID"].Value);
				}
				return 0;
			}
		}

	}

	public class WTMachinesDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		private const string GenericMachinesQuery = "SELECT Nr, Name, Rem, DisableTools, DisableToolLists FROM Machines ORDER BY Name;";
		public WTMachinesDataGridView() : base()
		{
			SQL = GenericMachinesQuery;
		}
		public int CurrentMachineNr
		{
			get
			{
				if (IsItemSelected())
				{
					// This grid reads the key from SelectedValue, not from a named cell.
					return Convert.ToInt32(SelectedValue);
				}
				return 0;
			}
		}

		/// <summary>
		/// Focus machine from the list
		/// </summary>
		/// <param name="machineNr"></param>
		public void SelectMachineInList(int machineNr)
		{
			// Every row is visited and there is no early exit, so if several rows share the
			// number, the last one becomes current.
			foreach (DataGridViewRow r in Rows)
			{
				// The bound item must be a DataRowView whose Nr column holds an int, or this cast
				// throws.
				if ((int)(r.DataBoundItem as System.Data.DataRowView)["Nr"] == machineNr)
				{
					CurrentCell = (r.Cells[GetFirstVisibleColIndex()]);// refreshing selected row so we can set criterions

				}
			}
		}
	}

	public class WTClassesDataGridView : WTDGVCriteriaSetDataGridViewSimple
	{
		private const string GenericClassesQuery = "SELECT Nr, Name, Comment, ClassGroup2Nr FROM Classes ORDER BY Name;";
		public WTClassesDataGridView() : base()
		{
			SQL = GenericClassesQuery;
		}
		public int CurrentClassNr
		{
			get
			{
				if (IsItemSelected())
				{
					DataGridViewRow dgvr = CurrentRow;
					return Convert.ToInt32(dgvr.Cells["colNr"].Value);
				}
				return 0;
			}
		}

	}

	/// <summary>
	/// Grid for multiple queries search
	/// </summary>
	public class NCFoldersDataGridView : WTDGVMultiQueryDataGridView
	{
		public NCFoldersDataGridView() : base() { }

		public void InitializeHeaderCaptions()
		{
			// Headers of columns 1 to 4 come from the settings; the grid needs at least five
			// columns, and column 0 is left as it is.
			AppSettings appSettings = AppSettings.GetInstance();
			this.Columns[1].HeaderText = appSettings.NCFNameH;
			this.Columns[2].HeaderText = appSettings.NCFDescript1H;
			this.Columns[3].HeaderText = appSettings.NCFDescript2H;
			this.Columns[4].HeaderText = appSettings.NCFDescript3H;
		}
	}

	/// <summary>
	/// Search for all nc-folders
	/// </summary>
	public class NCFolderSearchCriteriaSet : DGVQueryBaseCriteriaSet
	{
		/// <summary>
		/// The field initializer puts the user id into {0} and a literal "{0}" into {1}, so a
		/// second Format in Query can add the filter; appUser must be set before this set is
		/// constructed.
		/// </summary>
		private string preparedQuery = String.Format(WTDataProvider.GetDefaultInstance().GetQuery.S_NCFolderSearch(), ZendaViaApplication.appUser.AppUserId, "{0}");

		public NCFolderSearchCriteriaSet() : base() { }

		public override string Query
		{
			get
			{
				return String.Format(preparedQuery, base.Query);
			}
		}
	}

	/// <summary>
	/// Search for nc-folders including files
	/// </summary>
	public class NCFolderFileSearchCriteriaSet : DGVQueryBaseCriteriaSet
	{
		private string preparedQuery = String.Format(WTDataProvider.GetDefaultInstance().GetQuery.S_NCObjectsFileSearch(), ZendaViaApplication.appUser.AppUserId, "{0}");

		public NCFolderFileSearchCriteriaSet() : base() { }

		public override string Query
		{
			get
			{
				// Inserts FilterString with a leading " AND ", or nothing when there are no
				// criteria.
				return String.Format(preparedQuery, FilterString.Length > 0 ? " AND " + FilterString : "");
			}
		}
	}

	/// <summary>
	/// Criteria set for NC tool lists, optionally restricted by machine type
	/// </summary>
	public class NCToolListsCriteriaSet : DGVQueryCriteriaSet
	{
		public NCToolListsCriteriaSet(bool CombineWithOr = false) : base(CombineWithOr)
		{
			// New sets start with the plain template, so UseMachineType is false.
			QueryTemplate = Search.SQLQueries.NCToolLists;
		}

		/// <summary>
		/// The flag is not stored but derived by comparing the current template text with the
		/// machine-type template.
		/// </summary>
		public bool UseMachineType
		{
			get
			{
				return QueryTemplate == Search.SQLQueries.NCToolListsForMachineType;
			}
			set
			{
				QueryTemplate = value ? Search.SQLQueries.NCToolListsForMachineType : Search.SQLQueries.NCToolLists;
			}
		}
	}

	/// <summary>
	/// Flexible criterioncombobox for searching machines
	/// </summary>
	public class MachinesComboBox : CriterionComboBox
	{

		public MachinesComboBox() : base() { }

		/// <summary>
		/// Subclasses override this to leave out machines whose tools or tool lists are disabled.
		/// </summary>
		protected virtual string MachinesQuery
		{
			get
			{
				return "SELECT Nr, Name FROM Machines ORDER BY Name;";
			}
		}
		public override void LoadData(Base.WTDataProvider wtdp)
		{
			// Display and value members are set before DataSource is assigned.
			DisplayMember = "Name";
			ValueMember = "Nr";
			DataSource = wtdp.OpenDataTable(MachinesQuery);
			AppUserSelectionOperationsEnabled = true;
		}
	}

	public class ToolsMachinesComboBox : MachinesComboBox
	{
		public ToolsMachinesComboBox() : base() { }

		protected override string MachinesQuery
		{
			get
			{
				return "SELECT Nr, Name FROM Machines WHERE (DisableTools = 0) ORDER BY Name;";
			}
		}
	}

	public class ToolListsMachinesComboBox : MachinesComboBox
	{
		public ToolListsMachinesComboBox() : base() { }

		protected override string MachinesQuery
		{
			get
			{
				return "SELECT Nr, Name FROM Machines WHERE (DisableToolLists = 0) ORDER BY Name;";
			}
		}
	}

	public class StatesComboBox : CriterionComboBox
	{
		public StatesComboBox() : base() { }

		protected virtual string RCStatesQuery
		{
			get
			{
				// States are listed by ID, not by name.
				return "SELECT ID, Name FROM RCStates ORDER BY ID;";
			}
		}

		public override void LoadData(Base.WTDataProvider wtdp)
		{
			DisplayMember = "Name";
			ValueMember = "ID";
			DataSource = wtdp.OpenDataTable(RCStatesQuery);
			AppUserSelectionOperationsEnabled = true;
		}
	}

	public class NCFolderStatesComboBox : CriterionComboBox
	{
		/// <summary>
		/// Folder states are listed in the order of their Pos column.
		/// </summary>
		private const string NCFolderStatesQuery = "SELECT Nr, Descript FROM NCFolderStati ORDER BY Pos;";

		public NCFolderStatesComboBox() : base() { }

		public override void LoadData(Base.WTDataProvider wtdp)
		{
			DisplayMember = "Descript";
			ValueMember = "Nr";
			DataSource = wtdp.OpenDataTable(NCFolderStatesQuery);
			AppUserSelectionOperationsEnabled = true;
		}
	}

	public class NCMachinesComboBox : CriterionComboBox
	{

		public NCMachinesComboBox() : base() { }

		public override void LoadData(Base.WTDataProvider wtdp)
		{
			DisplayMember = "MachineName";
			ValueMember = "Nr";
			// The user id fills the first slot of the provider's NC machines query.
			DataSource = wtdp.OpenDataTable(String.Format(wtdp.GetQuery.S_NCMachines(), ZendaViaApplication.appUser.AppUserId));
			AppUserSelectionOperationsEnabled = true;
		}
	}
}
