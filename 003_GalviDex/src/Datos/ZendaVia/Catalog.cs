/*
 * Moves catalog data between the main database and separate Access (MDB) files, namely .CAT
 * catalogs and .PRI price lists, and deletes one catalog's rows from the main database. Import,
 * export and price transfer share one path: open or create the file through WTDPCat, link the
 * other side's tables under the "link_" prefix with LinkedTablesAction, then call ImportTableData
 * per table, which fills CatalogProperties SQL templates with the columns both tables share.
 * selectedOwnerNr filters nearly every step, so it has to be set by the constructor, the owner
 * dialog, GetOwnerNrFromCat or Update before a transfer starts. The import, export and delete
 * operations report through progressPrimary and reset the cursor in finally blocks, and the
 * file-based ones release the file through CloseCatConnection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using Datos.TALLANOR.Util;
using Datos.ZendaVia.WTEntities;


namespace Datos.ZendaVia
{
	/// <summary>
	/// This class implements functions to export and import catalogs
	/// </summary>
	public class Catalog : ICaller
	{
		/// <summary>
		/// Assignments are ignored because the setter is empty; the getter returns the main
		/// database provider built in the parameterised constructor, so a subclass has to override
		/// the property to point the import, delete and export steps at another database.
		/// </summary>
		protected virtual Datos.TALLANOR.Util.WTDataProvider WTDP { get { return WTDPMainDB;} set {} }
		/// <summary>
		/// Provider of the application's own data; CatSuitsByVersion reads the application's WTData
		/// record through it to compare structure versions with the catalog.
		/// </summary>
		protected Datos.TALLANOR.Util.WTDataProvider LanriNorDP { get { return Datos.TALLANOR.Util.WTApplication.LanriNorDataProvider; } }
		/// <summary>
		/// OpenExportCat compares this with the upper-cased extension of the chosen path, so it has
		/// to stay upper case.
		/// </summary>
		protected const string DEF_FILE_EXT = ".CAT";
		/// <summary>
		/// Empty catalog database, relative to the application root directory, copied over the
		/// chosen path at the start of a catalog export.
		/// </summary>
		protected const string TEMPLATE_FILE = "Template.MDB";
		/// <summary>
		/// Counterpart of TEMPLATE_FILE for price list exports.
		/// </summary>
		protected const string PRICES_TEMPLATE_FILE = "PricesTemplate.MDB";

		/// <summary>
		/// Used by ImportCat as the input file, without a dialog, when WTDebug.Is_alk_local is set.
		/// </summary>
		protected const string DEBUG_CAT_PATH = @"r:\WTUS\vendor-e.cat";
		/// <summary>
		/// Used by OpenExportCat as the output file when WTDebug.Is_alk_ws is set.
		/// </summary>
		protected const string DEBUG_GENCAT_PATH = @"r:\WTUS\GENERATED.CAT";
		/// <summary>
		/// Used by OpenPricesCat as the price file when WTDebug.Is_alk_ws is set, replacing any
		/// path already in FilePath.
		/// </summary>
		protected const string DEBUG_PRICES_PATH = @"r:\WTUS\DATOS.PRI";
		/// <summary>
		/// Used by OpenExportPricesCat as the output file when WTDebug.Is_alk_ws is set.
		/// </summary>
		protected const string DEBUG_GENPRICES_PATH = @"r:\WTUS\GENERATED.PRI";

		/// <summary>
		/// Marks "no owner chosen"; selectedOwnerNr starts with it and keeps it until a constructor
		/// argument, the owner dialog, GetOwnerNrFromCat or Update replaces it.
		/// </summary>
		private const int MISSED_OWNERNR = -1;

		/// <summary>
		/// Name of Groups-table in Database
		/// </summary>
		protected const string groups_tblName = "Groups";
		/// <summary>
		/// Name of key-field in Groups-table in Database
		/// </summary>
		protected const string groups_keyFieldName = "ID";
		
		/// <summary>
		/// Prefix for getting access to other tables external
		/// </summary>
		protected const string link_prefix = "link_";
		/// <summary>
		/// Main database wrapped in an ADO provider; only the parameterised constructor creates it,
		/// so it is null after Catalog() alone.
		/// </summary>
		private WTADODataProvider WTDPMainDB;
		/// <summary>
		/// Connection to the .CAT or .PRI file in use; OpenConnection replaces it on each call and
		/// CloseCatConnection releases it at the end of each file-based operation.
		/// </summary>
		protected WTADODataProvider WTDPCat;
		/// <summary>
		/// An empty path makes the open methods show a file dialog; a non-empty one is used without
		/// asking.
		/// </summary>
		public string FilePath { get; set; } //in- or output file path
		/// <summary>
		/// Set to the instance itself by the parameterless constructor.
		/// </summary>
		public object Parent { get; set; }
		/// <summary>
		/// Message lookup for the "WTT" language set, created in Initialize; every dialog text here
		/// passes through it with an English fallback.
		/// </summary>
		protected WTLanguage WTL;
		/// <summary>
		/// Never null after Initialize, because a missing indicator is replaced by a
		/// DummyProgressIndicator, so progress calls need no null checks.
		/// </summary>
		protected IProgressIndicator progressPrimary;
		protected IProgressIndicator progressSecondary;
		/// <summary>
		/// Set by ImportTables from IsCatNewer before Owner is imported and read by
		/// InsertMatchCodes and InsertNewDatosPartPics to decide on the extra MCPP_Datos update; it
		/// keeps its earlier value when the catalog has no Owner table.
		/// </summary>
		protected bool isNewer;

		/// <summary>
		/// selectedOwnerNr has to hold RawOwnerNr
		/// </summary>
		protected int selectedOwnerNr = MISSED_OWNERNR;
		/// <summary>
		/// Leaves FilePath empty so the open methods prompt for a file, and leaves the main
		/// database provider unset.
		/// </summary>
		public Catalog()
		{
			FilePath = "";
			Parent = this;
		}
		/// <summary>
		/// When true, ImportCat, RequestUserIfAddAndReplaceMasks and MaskUserFields skip their
		/// dialogs and go on as if the user had agreed, and ImportCat takes the owner from the
		/// catalog itself instead of asking.
		/// </summary>
		protected bool BatchMode;
		/// <summary>
		/// Wraps the given provider in a WTADODataProvider and opens its connection before
		/// Initialize stores the remaining settings; the as-cast hands null on for any provider
		/// that is not a WTOleDbDataProvider.
		/// </summary>
		public Catalog(TALLANOR.Util.WTDataProvider wtdp = null, IProgressIndicator progressIndicator = null, IProgressIndicator progressIndicatorSecondary = null, int _selectedOwnerNr = MISSED_OWNERNR, bool batchMode = false)
			: this()
		{
			WTDPMainDB = new WTADODataProvider(wtdp as Datos.TALLANOR.Util.WTOleDbDataProvider);
			WTDP.OpenConnection();
			Initialize(progressIndicator, progressIndicatorSecondary, _selectedOwnerNr, batchMode);
		}
		/// <summary>
		/// Do the initial work to these instance variables: WTL, progressPrimary, progressSecondary, selectedOwnerNr, BatchMode
		/// </summary>
		protected void Initialize(IProgressIndicator progressIndicator = null, IProgressIndicator progressIndicatorSecondary = null, int _selectedOwnerNr = MISSED_OWNERNR, bool batchMode = false)
		{
			WTL = WTLanguage.GetInstance("WTT");
			progressPrimary = progressIndicator ?? new DummyProgressIndicator();
			progressSecondary = progressIndicatorSecondary ?? new DummyProgressIndicator();
			selectedOwnerNr = _selectedOwnerNr;
			BatchMode = batchMode;
		}
		/// <summary>
		/// Shows the open-file dialog starting in WTDataPaths.Catalogs and stores the chosen folder
		/// back there, with a trailing separator, for the next dialog. Both callers treat a
		/// WTUserAbortException from here as cancellation and return false.
		/// </summary>
		private void AskUserForFilePath(string title, string filter)
		{
			FilePath = WTForms.AskUserForOpenFilePath(WTDataPaths.Catalogs, title, filter);
			WTDataPaths.Catalogs = Path.GetDirectoryName(FilePath) + Path.DirectorySeparatorChar;
		}
		/// <summary>
		/// Asks user for a filename, then opens a connection to this cat.
		/// </summary>
		/// <returns>True if connection to the cat is till open, otherwlse false</returns>
		protected bool OpenMainCat()
		{
			// A preset path, from the caller or the debug override in ImportCat, skips the dialog.
			if (FilePath.Length == 0)
			{
				try
				{
					AskUserForFilePath(WTL.GetMsgSafe(26, "Import Catalog"), "Catalog files (*.CAT)|*.cat");
				}
				catch (WTUserAbortException)
				{
					return false;
				}
			}
			// Success is read back from the new provider's IsConnectionActive.
			OpenConnection();
			return WTDPCat.IsConnectionActive;
		}

		/// <summary>
		/// Creates a fresh provider for FilePath with empty second and third arguments and opens
		/// it; a previous WTDPCat is replaced here without being closed first.
		/// </summary>
		private void OpenConnection()
		{
			WTDPCat = new WTADODataProvider(FilePath,"","");
			WTDPCat.OpenConnection();
		}
		/// <summary>
		/// Asks user for the Prices DB, then opens a connection to this cat.
		/// </summary>
		/// <returns>True if connection to the cat is still open, otherwlse false</returns>
		private bool OpenPricesCat()
		{
			// The debug override replaces any path the caller already set.
			if(WTDebug.Is_alk_ws) { FilePath = DEBUG_PRICES_PATH; }
			if (FilePath == "")
			{
				try
				{
					AskUserForFilePath(WTL.GetMsgSafe(69, "Database with Prices"), "Prices databases (*.PRI)|*.pri");
				}
				catch (WTUserAbortException)
				{
					return false;
				}
			}
			OpenConnection();
			return WTDPCat.IsConnectionActive;
		}

		/// <summary>
		/// Select a datafile and imports it into the current database.
		/// </summary>
		public void ImportPrices()
		{
			// Returns without message when the file dialog is cancelled or the price file does not
			// open.
			if (!OpenPricesCat())
			{
				return;
			}
			// The price definition is read from the price file, not from the main database.
			Datos.ZendaVia.WTEntities.OwnersPricesDefinition objOPrDef = new OwnersPricesDefinition(WTDPCat, 0);
			try
			{
				//get the only available PriceDef
				objOPrDef.Nr = objOPrDef.GetLastKey();
				objOPrDef.FillData();
			}
			catch (WTRecordNotFoundException)
			{
				// A price file without a definition row ends here with an error box; the file is
				// closed explicitly because this point lies before the try block whose finally
				// would close it.
				WTForms.ShowErrorMessageBox(WTL.GetBoxMsgSafe(36, "Error executing the function! Reason unknown."));
				CloseCatConnection();
				return;
			}
			// Asks for confirmation showing description, price date and currency of the price
			// list; WTDebug.Is_alk_local skips the question.
			if ((!(WTDebug.Is_alk_local || DialogResult.OK == WTForms.ShowInfoOKCancelMessageBox(string.Format("{0}\n\n{1}\n{2}\n{3}", WTL.GetMsgSafe(267,"Load the following price list file?"), objOPrDef.Description, objOPrDef.PriceDate.ToShortDateString(), objOPrDef.Currency)))))
			{
				CloseCatConnection();
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this.progressPrimary.Show();
				// Three steps: initialisation, owner price data and the prices themselves.
				this.progressPrimary.Init(3);

				this.progressPrimary.SetText(WTL.GetMsgSafe(420, "Initialization"));
				this.progressPrimary.PerformStep();

				//Progress bar: update internal info
				this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(431, "Owner price information")));
				// The price definition's Nr is used as the owner number in the main database.
				Datos.ZendaVia.WTEntities.Owner objOwner = new Datos.ZendaVia.WTEntities.Owner(WTDP, objOPrDef.Nr);
				try
				{
					objOwner.FillData();
				}
				catch (Datos.TALLANOR.Util.WTRecordNotFoundException)
				{
					// Returning here still runs the finally block below, which hides progress and
					// closes the price file.
					WTForms.ShowErrorMessageBox(WTL.GetBoxMsgSafe(61, "Catalog data for this price list is not available in the database."));
					return;
				}
				objOwner.Currency = objOPrDef.Currency;
				// Dates earlier than WTConst.DATETIME_MIN_VALUE are stored as that value instead.
				if (objOPrDef.PriceDate < WTConst.DATETIME_MIN_VALUE) { objOwner.PriceDate = WTConst.DATETIME_MIN_VALUE; } else { objOwner.PriceDate = objOPrDef.PriceDate; }
				objOwner.DBUpdate();

				this.progressPrimary.PerformStep();


				//and finally prices
				string[] linkedTableNames = new string[] { link_prefix + "Parts" };
				// Passed with the main database's ODBC connection string, so "link_Parts" inside
				// the price file refers to the Parts table of the main database.
				string tableNameInCat_Prices = "Parts";

				this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(433, "Prices")));


				//now make the data available in main database
				GenericDataSource mainDataSource = new GenericDataSource(this.WTDP.ConnectionString);
				// The link is used only within this using block, so every price update has to
				// happen inside it.
				using (LinkedTablesAction.GetInstance(this.WTDPCat.ADOConnWrapper, linkedTableNames, mainDataSource.OdbcConnectionString, new string[] { tableNameInCat_Prices }, mainDataSource.RequiresAuth))
				{
					// Prices are matched by the price definition's owner, whose row was updated
					// above.
					object ownerNr = objOPrDef.Nr;
					// Runs only the update half of ImportTableData, on the price file's
					// connection: the target is the linked main Parts table and the source is the
					// price file's PartsPrices, limited to Prices_Update_IncludeFields, with "ID"
					// and the owner number filled in as key field and key value. No rows are
					// inserted.
					ImportTableData(this.WTDPCat, linkedTableNames[0], "PartsPrices", CatalogProperties.Prices_SQL_UpdateQuery, CatalogProperties.Prices_Update_IncludeFields, "", "", "", "", Catalog.groups_keyFieldName, ownerNr);

				}
				this.progressPrimary.PerformStep();

			}
			catch
			{
				throw;
			}
			finally
			{
				Cursor.Current = Cursors.Default;

				this.progressPrimary.Hide();

				//unblock the catalog for future access, release the lock file
				CloseCatConnection();
			}
		}
		/// <summary>
		/// Select a datafile and imports it into the current database.
		/// </summary>
		public void ImportCat()
		{
			// Full catalog import, in this order: open the file, check free space, confirm, check
			// versions, fix the owner, then ImportTables on the tables present. Cancellation comes
			// out as WTUserAbortException, known catalog failures as WTCatalogException, and
			// anything else wrapped in a WTCatalogException; the file is closed in every case.
			try
			{
				// The debug flag forces a fixed catalog path instead of the dialog.
				if (WTDebug.Is_alk_local) { FilePath = DEBUG_CAT_PATH; }

				// A cancelled dialog or an unopened file becomes WTUserAbortException, which the
				// catch below rethrows unchanged.
				if (!OpenMainCat())
				{
					throw new WTUserAbortException(WTL.GetMsgSafe(40, "Catalog file selection failed"));
				}

				// Runs after the file is open because the catalog's size is read from
				// WTDPCat.Datasource.
				if (!this.DBSizeAndCatSizeSumOK())
				{
					// Each WTCatalogException raised here with SuppressMsg follows either a
					// message box already shown or an explicit stop by the user.
					throw new WTCatalogException("Catalog is too big for current database") { SuppressMsg = true };
				}

				if (!(this.BatchMode || WTDebug.Is_alk_local || DialogResult.OK == WTForms.ShowResultMessageBox(WTL.GetMsgSafe(87, "Depending on the catalog size, the import may take a long time. Start this function only if there is enough time."))))
				{
					throw new WTCatalogException("User aborted the operation") {SuppressMsg = true};
				}

				// CatSuitsByVersion shows its own error box before returning false.
				if (!CatSuitsByVersion())
				{
					throw new WTCatalogException("Catalog doesn't suit by version") {SuppressMsg = true};
				}

				// Batch and debug runs pick the owner from the catalog data; otherwise the user
				// picks it in SelectOwnerForm, whose DataChanged event sets selectedOwnerNr.
				if (this.BatchMode || WTDebug.Is_alk_local)
				{
					this.GetOwnerNrFromCat();
				}
				else if (!GetUserSelectedOwnerNr())
				{
					throw new WTCatalogException("User aborted catalog selection") {SuppressMsg = true};
				}

				// Only listed tables that exist in the catalog are imported; WTData is not in the
				// list, so it is read for the version check but not copied.
				List<string> tbls = this.WTDPCat.ExcludeMissingTables(new[] {"Owner", "MatchCodes", groups_tblName, "PartPics", "Parts", "Masks", "MasksSub" });
				try
				{
					// ImportTables turns on the wait cursor and progress window; this finally
					// resets both even when it throws.
					ImportTables(tbls);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
					this.progressPrimary.Hide();
				}
			}
			catch(WTUserAbortException)
			{
				throw;
			}
			catch (WTCatalogException ex)
			{
				WTDebug.Exception2Console(ex);
				throw;
			}
			catch (Exception e)
			{
				// Any other exception is wrapped in a WTCatalogException whose message names the
				// catalog path when one is known.
				WTDebug.Exception2Console(e);
				throw new WTCatalogException(string.Format(WTL.GetMsgSafe(45, "An error occured while importing a catalog{0}"), FilePath.Length > 0 ? ": " + FilePath : ""), e);
			}
			finally
			{
				//unblock the catalog for future access, release the lock file
				CloseCatConnection();
			}
		}
		/// <summary>
		/// Chooses the owner without a dialog: with exactly one Owner row its Nr is taken, with
		/// several the first returned row whose Nr is not 1, since ExecuteScalar yields the first
		/// column of the first row. Example: owners 1 and 7 give 7; owner 1 alone gives 1.
		/// </summary>
		private void GetOwnerNrFromCat()
		{
			int ownerCount = Convert.ToInt32(WTDPCat.ExecuteScalar("SELECT COUNT(*) AS owners FROM Owner;", WTDPCat.WTConnection));
			string ownerQuery;
			//select directly the own catalog if there is only one owner
			if (ownerCount == 1) { ownerQuery = "SELECT Nr FROM Owner;"; }
			//or select the own catalog if there are more owners
			else { ownerQuery = "SELECT Nr FROM Owner WHERE Nr <> 1;";  }

			this.selectedOwnerNr = Convert.ToInt32(WTDPCat.ExecuteScalar(ownerQuery, WTDPCat.WTConnection));
		}

		/// <summary>
		/// Links the catalog tables in tbls into the main database and copies them in a fixed
		/// order: Owner first, because isNewer is computed there and read by the MatchCodes and
		/// PartPics steps, then MatchCodes, Groups, PartPics, Masks and Parts. Each block runs only
		/// when its table is in tbls. Progress counts one initial step plus one per block and two
		/// for PartPics; with all seven tables that is Init(8) and eight PerformStep calls.
		/// </summary>
		internal protected virtual void ImportTables(List<string> tbls)
		{
			// The linked names are the table names with link_prefix in front, which is how later
			// steps address them as link_Owner, link_Parts and so on.
			string[] linkedTableNames = StringExtensions.PrefixNames(link_prefix, tbls.ToArray());
			WTDebug.StartWatch(this.GetType());
			Cursor.Current = Cursors.WaitCursor;
			this.progressPrimary.Show();
			this.progressPrimary.Init(tbls.Count + 1);
			this.progressPrimary.SetText(WTL.GetMsgSafe(420, "Initialization"));
			this.progressPrimary.PerformStep();
			WTDebug.MarkLap();
			log.Debug("=================== Starting import");
			try
			{
				// The main connection is opened explicitly for the links and closed in the finally
				// only if it is still open.
				this.WTDPMainDB.ADOConnWrapper.Open();
				// The catalog side is reached through the file path in WTDPCat.Datasource; the
				// links are used only inside this block.
				using (LinkedTablesAction.GetInstance(this.WTDPMainDB.ADOConnWrapper, linkedTableNames, this.WTDPCat.Datasource, tbls.ToArray()))
				{
					if (tbls.Contains("Owner"))
					{
						// Compared before InsertOwner can change Owner rows in the main database.
						isNewer = this.IsCatNewer(this.WTDPCat, this.WTDP);
						this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(424, "Owner")));
						InsertOwner();
						this.progressPrimary.PerformStep();
						log.Debug("=================== Owners imported for {0}ms", WTDebug.MarkLap());
					}

					if (tbls.Contains("MatchCodes"))
					{
						this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(425, "MatchCodes")));
						InsertMatchCodes();
						this.progressPrimary.PerformStep();
						log.Debug("=================== MatchCodes imported for {0}ms", WTDebug.MarkLap());
					}

					if (tbls.Contains(groups_tblName))
					{
						this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(426, groups_tblName)));
						// Source is the linked link_Groups and target is Groups, both reached
						// through the main database provider.
						InsertGroups(this.WTDP, link_prefix + groups_tblName, groups_tblName);
						
						this.progressPrimary.PerformStep();
						log.Debug("=================== Groups imported for {0}ms, finishing", WTDebug.MarkLap());
					}

					if (tbls.Contains("PartPics"))
					{
						this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(428, "Pictures")));
						// Two passes over the same source: regular picture rows first, then the
						// Datos picture rows, each with its own progress step.
						InsertPartPics();
						this.progressPrimary.PerformStep();
						this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(429, "New Datos Pictures")));
						InsertNewDatosPartPics();
						this.progressPrimary.PerformStep();
						log.Debug("=================== PartPics imported for {0}ms", WTDebug.MarkLap());
					}

					if (tbls.Contains("Masks"))
					{
						this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(435, "Masks")));
						// Masks and MasksSub are copied only when the selected owner is 1; for any
						// other owner the block just advances progress.
						if (this.selectedOwnerNr == 1) { InsertMasks(tbls.Contains("MasksSub")); }
						this.progressPrimary.PerformStep();
						log.Debug("=================== Masks/MasksSub imported for {0}ms", WTDebug.MarkLap());
					}

					if (tbls.Contains("Parts"))
					{
						this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(427, "Components")));
						// UID values are carried over only when the catalog's Parts has a UID
						// column with data and the ini value TransferUID is exactly "1".
						if(this.CatPartsHasUIDData() && WTApplication.IniFile.ReadValue("TransferUID", "0").Equals("1")) InsertParts(true);
						else InsertParts(false);
						this.progressPrimary.PerformStep();
						log.Debug("=================== Parts imported for {0}ms", WTDebug.MarkLap());
					}
				}
			}

			catch (Exception e)
			{
				WTDebug.Exception2Console(e);
				throw;
			}
			finally
			{
				if (this.WTDPMainDB.ADOConnWrapper.IsOpened) { this.WTDPMainDB.ADOConnWrapper.Close(); }
				log.Debug("=================== Catalog import finished for {0}ms", WTDebug.StopWatch());
			}
		}

		/// <summary>
		/// Checks for null, so finally blocks can call it even when no file was opened.
		/// </summary>
		protected void CloseCatConnection()
		{
			if (WTDPCat != null)
			{
				WTDPCat.CloseConnection();
			}
		}

		/// <summary>
		/// True only when the ODate of the catalog's owner selectedOwnerNr is later than the ODate
		/// of the raw owner row in the main database; equal dates count as not newer.
		/// </summary>
		protected bool IsCatNewer(WTDataProvider cat, WTDataProvider wt)
		{
			bool IsNewer = false;
			using (WTDataSet catWTData = cat.OpenDataset(string.Format("SELECT ODate FROM Owner WHERE Nr={0}", selectedOwnerNr)))
			{
				using (WTDataSet wtWTData = wt.OpenDataset("SELECT ODate FROM Owner WHERE Nr=" + WTConst.RAW_OWNERNR))
				{
					IsNewer = catWTData.GetFieldValueAsDateTime("ODate") > wtWTData.GetFieldValueAsDateTime("ODate");
				}
			}

			return IsNewer;
		}

		/// <summary>
		/// True without asking in batch or debug mode, otherwise only when the user confirms. The
		/// result decides whether existing masks are updated or only missing ones inserted.
		/// </summary>
		protected bool RequestUserIfAddAndReplaceMasks()
		{
			return this.BatchMode || WTDebug.Is_alk_local || DialogResult.OK == WTForms.ShowResultMessageBox(WTL.GetMsgSafe(24, "Should the text in the user interface be replaced?"));
		}

		/// <summary>
		/// Imports Masks and, when the catalog has it, MasksSub, keyed on Nr. Without replacement
		/// consent the update template is empty, so ImportTableData runs only the insert. Returns
		/// the summed inserted and updated row counts.
		/// </summary>
		private ulong InsertMasks(bool importMasksSub)
		{
			ulong rv = 0;
			bool addAndReplace = RequestUserIfAddAndReplaceMasks();

			rv = this.ImportTableData(this.WTDP, "Masks", link_prefix + "Masks",
					addAndReplace ? CatalogProperties.Masks_SQL_UpdateQuery : "",
					"",
					MaskUserFields(addAndReplace),
					CatalogProperties.Masks_SQL_InsertQuery,
					"",
					"",
					"Nr");

			if (importMasksSub)
			{
				rv += this.ImportTableData(this.WTDP, "MasksSub", link_prefix + "MasksSub",
					addAndReplace ? CatalogProperties.MasksSub_SQL_UpdateQuery : "",
					"",
					"",
					CatalogProperties.MasksSub_SQL_InsertQuery,
					"",
					"",
					"Nr");
			}
			return rv;
		}

		/// <summary>
		/// Builds the space-separated exclusion list for the Masks update. The user-field list is
		/// added only when replacing was approved, the run is not in batch mode and the user
		/// answers No. Example: base list "A", user list "U1Cmt U2Cmt" and answer No give "A U1Cmt
		/// U2Cmt"; in batch mode the base list alone is returned.
		/// </summary>
		protected string MaskUserFields(bool addAndReplace)
		{		
			string userFieldsExclusion = CatalogProperties.Masks_Update_ExcludeFields;
			if (addAndReplace && !this.BatchMode && (DialogResult.No == WTForms.ShowYesNoMessageBox(WTL.GetMsgSafe(28, "Should the text in the userfields U1Cmt to U9Cmt be replaced?"))))
			{
				userFieldsExclusion += " " + CatalogProperties.Masks_Update_ExcludeUserFields;
			}
			return userFieldsExclusion.Trim();
		}

		/// <summary>
		/// Copies catalog parts into the main database with the selected owner as key value; the
		/// second ImportTableData call runs only the UMDate update template with key value 0. With
		/// dontExcludeUIDField, UID is removed from both exclusion lists so it is copied too.
		/// </summary>
		private void InsertParts(bool dontExcludeUIDField)
		{
			//insert new parts or update existing
			string updateExclFields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Update_ExcludeFields, "UID") : CatalogProperties.Parts_Update_ExcludeFields;
			string insertExclFields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Insert_ExcludeFields, "UID") : CatalogProperties.Parts_Insert_ExcludeFields;
			
			object ownerNr = this.selectedOwnerNr;
			ImportTableData(this.WTDP, "Parts", link_prefix + "Parts", CatalogProperties.Parts_SQL_UpdateQuery, "",
                updateExclFields, CatalogProperties.Parts_SQL_InsertQuery, "",
                insertExclFields , groups_keyFieldName, ownerNr);
			
			//restore UMDate to a valid value, because updating this field would otherwiese not be possible due to trigger checks
			object putInZeroOwner = 0;
			ImportTableData(this.WTDP, "Parts", link_prefix + "Parts", CatalogProperties.Parts_UMDate_SQL_UpdateQuery, CatalogProperties.Parts_UMDate_Update_IncludeFields, "",
				"", "",
				"", groups_keyFieldName, putInZeroOwner);
		}

		/// <summary>
		/// Matches the field only as a whole space-separated word, ignoring case, by padding both
		/// strings with spaces, and removes the first match plus the space after it. Example: "ID
		/// UID Name" becomes " ID UID Name ", the match is at 3, Remove(4, 4) drops "UID " and Trim
		/// gives "ID Name". A list without the field comes back trimmed but otherwise unchanged.
		/// </summary>
		protected string RemoveFieldExclusion(String fields, string fieldToRemove)
		{
			var posOfUidToRem = (" " + fields + " ").IndexOf(" " + fieldToRemove + " ",StringComparison.InvariantCultureIgnoreCase);
			if (posOfUidToRem > -1)
			{
				fields = (" " + fields + " ").Remove(posOfUidToRem + 1, fieldToRemove.Length + 1);
			}
			return fields.Trim();
		}

		/// <summary>
		/// Regular picture rows: update existing rows limited to PartPics_UpdateFields, then insert
		/// new ones, both with the selected owner as key value.
		/// </summary>
		private void InsertPartPics()
		{
			object ownerNr = this.selectedOwnerNr;
			ImportTableData(this.WTDP, "PartPics", link_prefix + "PartPics", CatalogProperties.PartPics_SQL_UpdateQuery,
				CatalogProperties.PartPics_UpdateFields, "",
				CatalogProperties.PartPics_SQL_InsertQuery, "",
				"", groups_keyFieldName, ownerNr);
		}

		/// <summary>
		/// Inserts with the Datos picture template only; when the catalog is newer than the main
		/// database, an update with MCPP_Datos_UpdateQuery over the same fields follows.
		/// </summary>
		private void InsertNewDatosPartPics()
		{
			object ownerNr = this.selectedOwnerNr;
			ImportTableData(this.WTDP, "PartPics", link_prefix + "PartPics", "",
				CatalogProperties.PartPics_UpdateFields, "",
				CatalogProperties.PartPics_DatosPartPics_InsertQuery, "",
				"", groups_keyFieldName, ownerNr);
			if (isNewer)
			{
				ImportTableData(this.WTDP, "PartPics", link_prefix + "PartPics",
				CatalogProperties.MCPP_Datos_UpdateQuery, CatalogProperties.PartPics_UpdateFields, "",
				"", "",
				"", groups_keyFieldName, ownerNr);
			}			
		}

		/// <summary>
		/// Copies the selected owner's group tree from fromGroupsTbl to toGroupsTbl, both reached
		/// through targetWTDP; import runs it against the main database and GenGroups against the
		/// catalog file. Top-level groups, those with GroupID null, are handled here in ID order
		/// and their descendants by InsertGroupLevel. Nothing is copied when the owner has no
		/// top-level group.
		/// </summary>
		private void InsertGroups(WTDataProvider targetWTDP, string fromGroupsTbl, string toGroupsTbl)
		{
			// The source rows are read through targetWTDP, which sees the source table as a linked
			// table.
			using (WTDataSet wtds = targetWTDP.OpenDataset(string.Format("SELECT ID, GroupID FROM {0} WHERE OwnerNr={1} AND GroupID Is Null ORDER BY ID;", fromGroupsTbl, selectedOwnerNr)))
			{
				try
				{
					DataRowCollection drwCol = wtds.GetRows();
					if (drwCol.Count > 0)
					{
						string updQ = "";
						string insQ = "";
						Queue<int> positions = null;
						int recs;

						// Whether the target already holds any top-level group decides between the
						// Upper and NotUpper templates for both update and insert.
						using (WTDataSet wtds1 = targetWTDP.OpenDataset(string.Format("SELECT ID FROM {0} WHERE GroupID Is Null;", toGroupsTbl)))
						{
							recs = wtds1.GetRows().Count;
							if (recs > 0)
								updQ = BuildUpdateQuery(targetWTDP, CatalogProperties.Groups_SQL_UpdateUpperQuery, toGroupsTbl, fromGroupsTbl, CatalogProperties.Groups_UpdateFields.SplitToList(), new List<string>() { }, groups_keyFieldName, 0);
							else
								updQ = BuildUpdateQuery(targetWTDP, CatalogProperties.Groups_SQL_UpdateNotUpperQuery, toGroupsTbl, fromGroupsTbl, CatalogProperties.Groups_UpdateFields.SplitToList(), new List<string>() { }, groups_keyFieldName, 0);
						}

                        // Update first; an insert is issued only when the update touched no row,
                        // so existing groups are refreshed and missing ones added.
                        foreach (DataRow drw in drwCol)
						{
							//try updating first
							if (targetWTDP.ExecuteNonQuery(updQ, new[] { "@ID" }, new[] { drw[groups_keyFieldName] }) == 0)
							{
								// The insert text is built once, for the first group that needs
								// inserting.
								if (insQ == "" || insQ == null)
								{
									if (recs>0)
									{
										// With top-level groups already in the target, each
										// inserted top-level group takes the next free position
										// from Group.GetAllAvailablePositions; Dequeue throws
										// InvalidOperationException if more groups need inserting
										// than positions are free.
										insQ = BuildInsertQuery(targetWTDP, CatalogProperties.Groups_SQL_InsertUpperQuery, toGroupsTbl, fromGroupsTbl, CatalogProperties.Groups_InsertFields.SplitToList(), new List<string>() { }, groups_keyFieldName, 0);
										//Prefill the positions with the free positions from the new Group level
										positions = new Queue<int>(Group.GetAllAvailablePositions().Select(intw => intw.Value));
									}
									else
									{
										insQ = BuildInsertQuery(targetWTDP, CatalogProperties.Groups_SQL_InsertNotUpperQuery, toGroupsTbl, fromGroupsTbl, CatalogProperties.Groups_InsertFields.SplitToList(), new List<string>() { }, groups_keyFieldName,0);
										positions = null;
									}
								}								
								if (positions != null)
								{
									targetWTDP.ExecuteNonQuery(insQ, new[] { "@Pos", "@ID" }, new object[] { positions.Dequeue(), drw[groups_keyFieldName] });
								}
								else
								{
									targetWTDP.ExecuteNonQuery(insQ, new[] { "@ID" }, new object[] { drw[groups_keyFieldName] });
								}
							}
							// Children are handled after their parent row exists, depth first.
							this.InsertGroupLevel(targetWTDP, WTDataProvider.GetFieldValueAsInt(drw, groups_keyFieldName), fromGroupsTbl, toGroupsTbl);
						}

					}
				}
				finally
				{
					// Runs whether or not the copy succeeded; DeleteCat makes the same call after
					// removing groups.
					Group.GetAllAvailablePositions(null, true);
				}
			}
		}

		/// <summary>
		/// Recursively updates or inserts all children of group_id in ID order, going down into
		/// each child before the next sibling, with the NotUpper templates only. The query texts
		/// are kept in the static UpdateQ and InsertQ from first use and reused by every later call
		/// and Catalog instance, together with the table names built into them at that time.
		/// </summary>
		private void InsertGroupLevel(WTDataProvider targetWTDP, int group_id, string fromGroupsTbl, string toGroupsTbl)
		{
			using (WTDataSet wtds = targetWTDP.OpenDataset(string.Format("SELECT ID, GroupID FROM {0} WHERE GroupID={1} ORDER BY ID;", fromGroupsTbl, group_id)))
			{
				DataRowCollection drwCol = wtds.GetRows();
				if (drwCol.Count > 0)
				{
					if (UpdateQ == null)
					{
						UpdateQ = BuildUpdateQuery(targetWTDP, CatalogProperties.Groups_SQL_UpdateNotUpperQuery, toGroupsTbl, fromGroupsTbl, CatalogProperties.Groups_UpdateFields.SplitToList(), new List<string>() { }, groups_keyFieldName, 0);
					}

					foreach (DataRow drw in drwCol)
					{
						if (targetWTDP.ExecuteNonQuery(UpdateQ, new[] { "@ID" }, new object[] { drw[groups_keyFieldName] }) == 0)
						{
							if (InsertQ == null) { InsertQ = BuildInsertQuery(targetWTDP, CatalogProperties.Groups_SQL_InsertNotUpperQuery, toGroupsTbl, fromGroupsTbl, CatalogProperties.Groups_InsertFields.SplitToList(), new List<string>() { }, groups_keyFieldName,0);}
							targetWTDP.ExecuteNonQuery(InsertQ, new[] { "@ID"}, new object[] { drw[groups_keyFieldName] });
						}
						this.InsertGroupLevel(targetWTDP, WTDataProvider.GetFieldValueAsInt(drw, groups_keyFieldName), fromGroupsTbl, toGroupsTbl);
					}
				}
			}
		}

		/// <summary>
		/// Owner rows are keyed on Nr with the selected owner number, using separate update and
		/// insert field lists.
		/// </summary>
		private void InsertOwner()
		{
			ImportTableData(this.WTDP, "Owner", link_prefix + "Owner", CatalogProperties.Owner_SQL_UpdateQuery, CatalogProperties.Owner_UpdateFields, "", CatalogProperties.Owner_SQL_InsertQuery, CatalogProperties.Owner_InsertFields, "", "Nr", this.selectedOwnerNr);
		}

		/// <summary>
		/// Copies the selected owner's MatchCodes with separate update and insert field lists; when
		/// the catalog is newer, a second update with MCPP_Datos_UpdateQuery runs over the same
		/// update fields.
		/// </summary>
		private void InsertMatchCodes()
		{
			object ownerNr = this.selectedOwnerNr;
			ImportTableData(this.WTDP, "MatchCodes", link_prefix + "MatchCodes", CatalogProperties.MatchCodes_SQL_UpdateQuery, CatalogProperties.MatchCodes_UpdateFields, "",
				CatalogProperties.MatchCodes_SQL_InsertQuery, CatalogProperties.MatchCodes_InsertFields,
				"", groups_keyFieldName, ownerNr);
			if (isNewer)
			{
				ImportTableData(this.WTDP, "MatchCodes", link_prefix + "MatchCodes",
				CatalogProperties.MCPP_Datos_UpdateQuery, CatalogProperties.MatchCodes_UpdateFields, "",
				"", "",
				"", groups_keyFieldName, ownerNr);
			}
		}
        
		/// <summary>
		/// One table transfer on wtdp: waits for fromTable, then executes the filled update
		/// template if uQuery is not empty and the filled insert template if iQuery is not empty,
		/// in that order, and returns inserted plus updated rows. Empty include lists mean all
		/// shared columns, and exclusions always win. keyFieldName and keyValue are only
		/// substituted into the templates as {2} and {4}.
		/// </summary>
		private ulong ImportTableData(WTDataProvider wtdp, string toTable, string fromTable,
			string uQuery="",
			string uInclFields="",
			string uExclFields = "",
			string iQuery="",
			string iInclFields="",
			string iExclFields="",
			string keyFieldName = "ID", object keyValue = null)
		{
			uint reci = 0;
			uint recu = 0;
			// Polls until fromTable is visible on wtdp, so the column lookup in GetQueryFields can
			// see it.
			this.WaitUntilTableExists(wtdp, fromTable);
	
			if (uQuery.Length != 0)
			{
				// ExecuteNonQuery's count is cast to uint; the two counts are summed and returned
				// as ulong.
				recu = (uint)wtdp.ExecuteNonQuery(BuildUpdateQuery(wtdp, uQuery, toTable, fromTable, 
					uInclFields.SplitToList(), 
					uExclFields.SplitToList(), keyFieldName, keyValue));
			}

			if (iQuery.Length != 0)
			{
				reci = (uint)wtdp.ExecuteNonQuery(BuildInsertQuery(wtdp, iQuery, toTable, fromTable,
					iInclFields.SplitToList(), 
					iExclFields.SplitToList(), keyFieldName, keyValue));
			}

            // Processes pending window messages so the interface stays responsive between tables.
            System.Windows.Forms.Application.DoEvents();
			log.Debug(string.Format("Copying data from {0} to {1}: {2} records inserted, {3} updated", fromTable, toTable, reci, recu));
			return reci + recu;
		}

		/// <summary>
		/// Checks every 100 ms up to timeOut times, about 10 seconds with the default of 100,
		/// pumping window messages while waiting; it returns without error when the time runs out.
		/// </summary>
		private void WaitUntilTableExists(WTDataProvider wtdp, string fromTable, int timeOut = 100)
		{
			while (!wtdp.TableExists(fromTable, true) && (timeOut > 0))
			{
				timeOut--;
				System.Threading.Thread.Sleep(100);
				System.Windows.Forms.Application.DoEvents();
			}
		}

		/// <summary>
		/// Fills an insert template with the shared column list twice, plain as {3} and prefixed
		/// with cat. as {5}. Example: fields ID and Name give "[ID],[Name]" and
		/// "cat.[ID],cat.[Name]", so the template has to alias its source as cat.
		/// </summary>
		private static string BuildInsertQuery(WTDataProvider wtdp, string queryTpl, string toTable, string fromTable,
			List<string> includedFields, List<string> excludedFields, string keyFieldName, object keyValue)
		{

			List<string> queryFields = GetQueryFields(wtdp, toTable, fromTable, includedFields, excludedFields);
			
			string queryFieldsFormatted = string.Join(",", queryFields.Select(fld => string.Format("[{0}]", fld)).ToArray());
			string queryPrefixedFieldsFormatted = string.Join(",", queryFields.Select(fld => string.Format("cat.[{0}]", fld)).ToArray());


			return GetTransferQuery(queryTpl, toTable, fromTable, keyFieldName, queryFieldsFormatted, queryPrefixedFieldsFormatted, keyValue);
		}
		/// <summary>
		/// Fills an update template with one assignment per shared column in {3}, leaving {5}
		/// empty. Example: ID and Name give "wt.[ID]=cat.[ID],wt.[Name]=cat.[Name]", so the
		/// template has to alias target as wt and source as cat.
		/// </summary>
		private static string BuildUpdateQuery(WTDataProvider wtdp, string queryTpl, string toTable, string fromTable,
			List<string> includedFields, List<string> excludedFields, string keyFieldName, object keyValue)
		{

			List<string> queryFields = GetQueryFields(wtdp, toTable, fromTable, includedFields, excludedFields);

			string queryPrefixedFieldsFormatted = string.Join(",", queryFields.Select(fld => string.Format("wt.[{0}]=cat.[{0}]", fld)).ToArray());


			return GetTransferQuery(queryTpl, toTable, fromTable, keyFieldName, queryPrefixedFieldsFormatted, keyValue);
		}

		/// <summary>
		/// Placeholders: {0} target table, {1} source table, {2} key field name, {3} field list,
		/// {4} key value, {5} cat.-prefixed field list. A null keyValue fills {4} with an empty
		/// string, as string.Format does for null arguments.
		/// </summary>
		private static string GetTransferQuery(string queryTemplate, string toTable, string fromTable,
			string keyFieldName, string queryFieldsFormatted, string queryPrefixedFieldsFormatted, object keyValue)
		{
			return string.Format(queryTemplate, toTable, fromTable, keyFieldName, queryFieldsFormatted, keyValue, queryPrefixedFieldsFormatted);
		}
		/// <summary>
		/// Overload for update templates, which have no {5}; an empty string is passed there.
		/// </summary>
		private static string GetTransferQuery(string queryTemplate, string toTable, string fromTable,
			string keyFieldName, string queryFieldsFormatted, object keyValue)
		{
			return GetTransferQuery(queryTemplate, toTable, fromTable, keyFieldName, queryFieldsFormatted, "", keyValue);
		}

		/// <summary>
		/// Takes the columns table1Name and table2Name share, drops excluded ones ignoring case,
		/// and keeps only included ones unless the include list is empty. Example: shared ID, Name
		/// and Pic, excluded "pic" and no includes give ID and Name.
		/// </summary>
		private static List<string> GetQueryFields(WTDataProvider wtdp, string table1Name, string table2Name, List<string> includedFields, List<string> excludedFields)
		{
			List<string> queryFields = WTDataProvider.GetSameColumns(wtdp.GetColumns(table1Name), wtdp.GetColumns(table2Name));
			return queryFields.Where(
				fld => !excludedFields.Contains(fld, StringComparison.InvariantCultureIgnoreCase) &&
					(includedFields.Count == 0 || includedFields.Contains(fld, StringComparison.InvariantCultureIgnoreCase))
				).ToList();
		}

		/// <summary>
		/// Checks the catalog file, not the main database: Parts must have a UID column and the
		/// scalar query must return a non-null value.
		/// </summary>
		protected bool CatPartsHasUIDData()
		{
			if (WTDPCat.GetColumns("Parts").Contains("UID"))
			{
				//try to read a single record for UID
				object res = WTDPCat.ExecuteScalar("SELECT TOP 1 Parts.UID FROM Parts WHERE (((Parts.UID) Is Not Null)) OR (((Parts.UID)<>''))");
				return (res != null);
			}
			else { return false; }

		}

		/// <summary>
		/// Opens the owner dialog on the catalog file; the owner number arrives through DataChanged
		/// and OwnerSelected, and the method returns true only when the dialog ends with OK.
		/// </summary>
		protected bool GetUserSelectedOwnerNr()
		{
			using (SelectOwnerForm dlg = new SelectOwnerForm(this, this.WTDPCat, WTLanguage.GetInstance("WTT")))
			{
				dlg.DataChanged += new EventHandler<SearchValueEventArgs<object>>(this.OwnerSelected);
				return DialogResult.OK == dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Also writes the number into AppUserSelections through SetSelectedOwnerNr.
		/// </summary>
		private void OwnerSelected(object sender, SearchValueEventArgs<object> e)
		{
			this.SetSelectedOwnerNr(e.ValueAsInt);
		}

		/// <summary>
		/// Loads the version record from the catalog file and from the application's provider, then
		/// applies the static rule with messages enabled.
		/// </summary>
		internal bool CatSuitsByVersion()
		{
			WTData objWTData = new WTData(WTDPCat);
			objWTData.FillData();
			LanriNorWTData objLanriNorData = new LanriNorWTData(this.LanriNorDP);
			objLanriNorData.FillData();

			return CatSuitsByVersion(objLanriNorData, objWTData, WTL);
		}
		/// <summary>
		/// wtd is the application's record and cat_wtd the catalog's; a null wtl suppresses
		/// messages. A newer catalog main version fails; an older one passes, except main version 1
		/// with Version below 15; equal main versions fail when the catalog's Version is higher.
		/// Example: application 2.3 with catalog 1.14 fails, with 1.15 or 0.5 passes, with 2.4 or
		/// 3.0 fails, with 2.2 passes.
		/// </summary>
		public static bool CatSuitsByVersion(WTData wtd, WTData cat_wtd, WTLanguage wtl)
		{
			bool no_message = (wtl == null);
			if (wtd.MainVersion < cat_wtd.MainVersion)
			{
				if (!no_message) WTForms.ShowErrorMessageBox(wtl.GetBoxMsgSafe(67, "The catalog version is newer than the LanriNor version. Get an new LanriNor version."));
				return false;
			}
			else if (wtd.MainVersion > cat_wtd.MainVersion)
			{
				if (cat_wtd.MainVersion == 1)
				{
					if (cat_wtd.Version < 15)
					{
						if (!no_message) WTForms.ShowErrorMessageBox(wtl.GetBoxMsgSafe(23, "The catalog version is outdated. Please get an updated version.\r\n\r\nRequirement: Structure version 1.15"));
						return false;
					}
				}

			}
			else if (wtd.Version < cat_wtd.Version)
			{
				if (!no_message) WTForms.ShowErrorMessageBox(wtl.GetBoxMsgSafe(67, "The catalog version is newer than the LanriNor version. Get an new LanriNor version."));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Compares the main database's used size plus the catalog file's size with its capacity,
		/// throwing WTDataException when size info cannot be read or the file is missing. Example:
		/// size 1.5, capacity 2.0 and a 600 MiB file give 1.5 + 0.586 = 2.086, at least 2.0, so an
		/// error box is shown and false returned.
		/// </summary>
		public bool DBSizeAndCatSizeSumOK()
		{
			DataSourceDBInfo dsdbi = new DataSourceDBInfo(WTDP);
			float dbs_size = 0.0f;
			float dbs_capacity = 0.0f;
			string[] dbs_upgrade_info = new string[] { };
			if (!dsdbi.SizeInfo(ref dbs_size, ref dbs_capacity, ref dbs_upgrade_info))
			{
				throw new WTDataException("Error while reading DB info of datasource");
			}

			string cat_fpath = WTDPCat.Datasource;
			if (!File.Exists(cat_fpath))
			{
				throw new WTDataException("Catalog file '" + cat_fpath + "' doesn't exist");
			}
			FileInfo fi = new FileInfo(cat_fpath);
			// The byte length is divided by 1024 three times so it is compared in the same unit as
			// dbs_size and dbs_capacity.
			if (dbs_size + (float)fi.Length / 1024.0f / 1024.0f / 1024.0f >= dbs_capacity)
			{
				WTForms.ShowErrorMessageBox(String.Format(WTL.GetBoxMsgSafe(68, "The {0} database doesn't have enough free space to import the catalog.\n\nTo create free space, you can\n- delete unused catalogs or\n- migrate the database to {1}"), dsdbi.TypeAsString(), String.Join(" / ", dbs_upgrade_info)));
				return false;
			}
			return true;
		}

		// IF Implementation

		public void Update(object result)
		{
			// ICaller callback; a result that Convert.ToInt32 cannot convert makes it throw.
			this.SetSelectedOwnerNr(Convert.ToInt32(result));
		}

		/// <summary>
		/// One chained assignment sets both this instance's owner and AppUserSelections.SelOwnerNr.
		/// </summary>
		protected void SetSelectedOwnerNr(int ownerNr)
		{
			//the App seems to store the custom nr
			this.selectedOwnerNr = AppUserSelections.GetInstance().SelOwnerNr = ownerNr;
		}
		/// <summary>
		/// One logger for the class, named after the declaring type.
		/// </summary>
		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Cached group insert and update texts for InsertGroupLevel; static, so shared by all
		/// instances and never reset here.
		/// </summary>
		private static string InsertQ = null;
		private static string UpdateQ = null;

		#region DELETE Methods

		/// <summary>
		/// Deletes the currently selecetd catalog's entries inside the main driver database.
		/// Entries will be read from the first catalog owner which is within the catalogs owner number range.
		/// </summary>
		public void DeleteCat()
		{
			// Works on the main database only and uses selectedOwnerNr as it stands; no catalog
			// file is opened or closed.
			int ownerNr = this.selectedOwnerNr;

			// Declining the warning ends with WTUserAbortException before anything is checked or
			// deleted.
			if(!(WTDebug.Is_alk_local || DialogResult.OK == WTForms.ShowWarningMessageBox(WTL.GetMsgSafe(88, "Depending on the catalog size, deleting may take a long time. Start this function only if there is enough time."))))
			{
				throw new WTUserAbortException();
			}

			//before deleting a cat, check refrences
			if(CatRefsFound(ownerNr, "Machines", "Clutch", "Name"))
			{
				throw new WTOperationDeniedException("Operation denied as catalog references found in Machines.Clutch");
			}
			if(CatRefsFound(ownerNr, "Machines", "MatchC", "Name"))
			{
				throw new WTOperationDeniedException("Operation denied as catalog references found in Machines.MatchC");
			}
			if(CatRefsFound(ownerNr, "ToolParts", "PartID", "ToolNr"))
			{
				throw new WTOperationDeniedException("Operation denied as catalog references found in ToolParts.PartID");
			}
			if(CatRefsFound(ownerNr, "Actions", "PartID", "Nr"))
			{
				throw new WTOperationDeniedException("Operation denied as catalog references found in Actions.PartID");
			}
				
			// Parameter name and value shared by the Parts, PartPics, MatchCodes and Owner
			// statements.
			string[] fdps = new string[] {"@OwnerNr"};
			object[] vals = new object[] { ownerNr };
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this.progressPrimary.Show();
				// One initial step plus five deletions.
				this.progressPrimary.Init(6);

				this.progressPrimary.SetText(WTL.GetMsgSafe(420, "Initialization"));
				this.progressPrimary.PerformStep();

				//1. Parts
				this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(427, "Components")));
				log.Info(string.Format("Parts: {0} records deleted", this.WTDP.ExecuteDeleteQuery("DELETE FROM Parts WHERE OwnerNr=@OwnerNr;",fdps,vals)));

				this.progressPrimary.PerformStep();

				//2. PartPics
				this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(428, "Pictures")));
				log.Info(string.Format("PartPics: {0} records deleted", this.WTDP.ExecuteDeleteQuery("DELETE FROM PartPics WHERE OwnerNr=@OwnerNr;",fdps,vals)));

				this.progressPrimary.PerformStep();

				//3. Groups
				this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(426, groups_tblName)));
				// Groups are removed tree-wise by DeleteGroups, followed by the same
				// Group.GetAllAvailablePositions(null, true) call InsertGroups makes.
				log.Info(string.Format("Groups: {0} records deleted", this.DeleteGroups(ownerNr)));
				Datos.ZendaVia.WTEntities.Group.GetAllAvailablePositions(null, true);
				this.progressPrimary.PerformStep();

				//4.MatchCodes
				this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(425, "MatchCodes")));
				log.Info(string.Format("MatchCodes: {0} records deleted", this.WTDP.ExecuteNonQuery("DELETE FROM MatchCodes WHERE OwnerNr=@OwnerNr;",fdps,vals)));
		
				this.progressPrimary.PerformStep();

				//5. Owner
				this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(424, "Owner")));
				// The Owner row goes last, after the tables that carry its OwnerNr.
				log.Info(string.Format("Owner: {0} records deleted", this.WTDP.ExecuteNonQuery("DELETE FROM Owner WHERE Nr=@OwnerNr;",fdps,vals)));
				
				this.progressPrimary.PerformStep();
			}
			catch
			{
				throw;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				this.progressPrimary.Hide();
			}
		}

		/// <summary>
		/// Deletes the entries of the Groups table for a given owner.
		/// </summary>
		/// <param name="ownerNr"></param>
		/// <returns></returns>
		private int DeleteGroups(int ownerNr)
		{
			// Deletes the subtree under each of the owner's top-level groups, then the top-level
			// rows themselves; the returned count adds both.
			int del_cnt = 0;

			using (WTDataSet wtds = this.WTDP.OpenDataset(string.Format("SELECT ID, GroupID FROM Groups WHERE (OwnerNr = {0}  AND GroupID IS NULL)", ownerNr)))
			{
				if (!wtds.IsEmpty())
				{
					foreach (DataRow drw in wtds.GetRows())
					{
						del_cnt += DeleteGroupsLevel(Datos.TALLANOR.Util.WTDataProvider.GetFieldValueAsInt(drw, Catalog.groups_keyFieldName));
					}
				}
			}

			return del_cnt + this.WTDP.ExecuteNonQuery(string.Format("DELETE FROM Groups WHERE (OwnerNr = {0}  AND GroupID IS NULL)", ownerNr));
		}

		/// <summary>
		/// Deletes the entries of the Groups table's structure tree recursively, given a specific parent group id.
		/// </summary>
		/// <param name="groupId"></param>
		/// <returns></returns>
		private int DeleteGroupsLevel(int groupId)
		{
			// Goes down to the deepest level first and deletes on the way back up. Example: for
			// groups 1 → 2 → 3, the call for 1 recurses to 2 and then 3, which has no children;
			// deleting by GroupID 2 removes row 3, then by GroupID 1 removes row 2, and
			// DeleteGroups finally removes row 1.
			int del_cnt = 0;

			using (WTDataSet wtds = this.WTDP.OpenDataset(string.Format("SELECT ID, GroupID FROM Groups WHERE GroupID = {0}", groupId)))
			{
				if (!wtds.IsEmpty())
				{
					foreach (DataRow drw in wtds.GetRows())
					{
						del_cnt += DeleteGroupsLevel(Datos.TALLANOR.Util.WTDataProvider.GetFieldValueAsInt(drw, Catalog.groups_keyFieldName));
					}
				}
			}

			return del_cnt + this.WTDP.ExecuteNonQuery("DELETE FROM Groups WHERE GroupID = @groupId", new string[]{"GroupID"}, new object[]{groupId});
		}

		/// <summary>
		/// Checks if references of the currently selected Owner are found for a given table and field.
		/// </summary>
		/// <param name="ownerNr"></param>
		/// <param name="tabelName"></param>
		/// <param name="refFieldName"></param>
		/// <param name="descriptionFieldName"></param>
		/// <returns></returns>
		private bool CatRefsFound(int ownerNr, string tabelName, string refFieldName, string descriptionFieldName)
		{
			// A reference belongs to ownerNr when it lies between ownerNr × 65536 − 32768 and
			// ownerNr × 65536 + 32767. Example: owner 3 gives 163840 to 229375.
			int minOwnRef = ownerNr * 65536 + (-32768);
			int maxOwnRef = ownerNr * 65536 + 32767;
			WTDataSet reader = this.WTDP.OpenDataset(string.Format("SELECT {0}, {1} FROM {2} WHERE {0}>={3} AND {0}<={4}", refFieldName, descriptionFieldName, tabelName, minOwnRef, maxOwnRef));

			try
			{
				// No rows means no reference and no dialog.
				if (reader.IsEmpty()) return false;

				String question = WTL.GetMsgSafe(25, "Catalog can not be deleted, there are {0} records \nin the folder \"- {1} -\" referring to it.\n\nDo you want to view these records?");
				string tabelNameInQuestion = tabelName;
				// The table name in the question is translated for PARTS and for TOOLPARTS or
				// TOOLS; other names appear as passed.
				if (tabelName.ToUpper() == "PARTS")
				{
					tabelNameInQuestion = WTL.GetMsgSafe(20, tabelName);
				}
				else if (tabelName.ToUpper() == "TOOLPARTS" || tabelName.ToUpper() == "TOOLS")
				{
					tabelNameInQuestion = WTL.GetMsgSafe(21, tabelName);
				}

				// Returns true whatever the user answers; OK only adds a list of the distinct
				// values of descriptionFieldName.
				if (DialogResult.OK == WTForms.ShowResultMessageBox(String.Format(question, reader.GetRows().Count, tabelNameInQuestion)))
				{
					//hashset, to remove doublicates
					HashSet<string> stringElements = new HashSet<string>();

					foreach (DataRow dataRow in reader.GetRows())
					{
						stringElements.Add(dataRow[descriptionFieldName].ToString());
					}

					WTForms.ShowInfoMessageBox(String.Format("{0}:\n{1}", descriptionFieldName, String.Join("\n", stringElements.ToArray())));
				}

				return true;

			}
			finally
			{
				//usings changed to try/finally to avoid bracket depth increased
				reader.Dispose();
			}
		}
		#endregion

		#region EXPORT Methods
		/// <summary>
		/// Unlike AskUserForFilePath, the chosen folder is not stored in WTDataPaths.Catalogs.
		/// </summary>
		private void AskUserForOutFilePath(string title, string filter)
		{
			FilePath = WTForms.AskUserForSaveFilePath(WTDataPaths.Catalogs, title, filter);
		}
		/// <summary>
		/// Asks user for a filename, then creates the file and connects it.
		/// </summary>
		/// <param name="title">Title of the file dialog</param>
		/// <param name="filter">Filter of the file dialog</param>
		/// <param name="fileExtension">Required file extension</param>
		/// <param name="templateFilePath">Template database to copy, relative to the application root directory</param>
		/// <returns>True if connection till exists, otherwise false</returns>
		private bool OpenExportCat(string title, string filter, string fileExtension, string templateFilePath)
		{
			if (FilePath == "")
			{
				AskUserForOutFilePath(title, filter);
			}
			//if the user canceled, the path will be empty
			if (FilePath == "" || Path.GetExtension(FilePath).ToUpper() != fileExtension)
			{
				WTForms.ShowErrorMessageBox(WTL.GetBoxMsgSafe(21, "File name is not valid."));
				return false;
			}

			//if we get here, we've got a file path
			try
			{
				// An existing file at the path is overwritten by the template copy; without a
				// template a new empty MDB is created.
				if (templateFilePath.Length > 0)
				{
					//copy an empty database structure to the chosen path
					File.Copy(Path.Combine(WTIO.CurrentLanriNorRootDirectory, templateFilePath), FilePath, true);
				}
				else
				{
					WTADOExtensions.CreateMdb(FilePath);
				}

				//and: 3. open a con to it
				this.OpenConnection();
				return true;
			}
			catch (Exception e){
				// Copy, creation and connection errors are shown to the user and reported as
				// false, not thrown.
				WTForms.ShowErrorMessageBox(WTL.GetMsgSafe(400, "An error has occured: ") + "\n\n" + e.Message ) ;
				return false;
			}
		}
		/// <summary>
		/// Catalog export: .CAT extension and the catalog template.
		/// </summary>
		private bool OpenExportCat()
		{
			if (WTDebug.Is_alk_ws) { FilePath = DEBUG_GENCAT_PATH; }
			return OpenExportCat(WTL.GetMsgSafe(27, "Generate Catalog"), "Catalog files (*.CAT)|*.cat", DEF_FILE_EXT, TEMPLATE_FILE);
		}
		/// <summary>
		/// Price export: .PRI extension and the price template.
		/// </summary>
		private bool OpenExportPricesCat()
		{
			if (WTDebug.Is_alk_ws) { FilePath = DEBUG_GENPRICES_PATH; }
			return OpenExportCat(WTL.GetMsgSafe(69, "Database with Prices"), "Prices files (*.PRI)|*.pri", ".PRI", PRICES_TEMPLATE_FILE);
		}
		/// <summary>
		/// Inserts MasksSub rows from the linked main table into the file, keyed on Nr; the null
		/// key value leaves {4} empty.
		/// </summary>
		private void GenMaskSub()
		{
			string iQ = CatalogProperties.MasksSub_SQL_InsertQuery;
			string keyFieldName = "Nr"; object ownerNr = null;
			ImportTableData(this.WTDPCat, "MasksSub", link_prefix + "MasksSub", "", "", "",
				iQ, "", "", keyFieldName, ownerNr);
		}

		/// <summary>
		/// Same for Masks; the source name "link_Masks" is written out and equals link_prefix +
		/// "Masks".
		/// </summary>
		private void GenMasks()
		{
			string iQ = CatalogProperties.Masks_SQL_InsertQuery;
			string keyFieldName = "Nr"; object ownerNr = null;
			ImportTableData(WTDPCat, "Masks","link_Masks", "", "", "",
				iQ, "", "", keyFieldName, ownerNr);
		}

		/// <summary>
		/// Inserts the selected owner's MatchCodes into the file with MatchCodes_InsertFields.
		/// </summary>
		private void GenMatchCodes()
		{
			string iQ = CatalogProperties.MatchCodes_SQL_InsertQuery;
			string iIF = CatalogProperties.MatchCodes_InsertFields;
			object ownerNr = this.selectedOwnerNr;
			ImportTableData(WTDPCat, "MatchCodes", link_prefix + "MatchCodes", "", "", "",
				iQ, iIF, "",groups_keyFieldName, ownerNr);
		}


		/// <summary>
		/// //the Main selection records by owner
		/// </summary>
		private void GenOwner()
		{
			// Inserts the selected owner's row keyed on Nr; for any owner other than the raw
			// owner, a second insert with DatosOwner_InsertFields and WTConst.RAW_OWNERNR as key
			// value follows.
			const string table_name = "Owner";
			string iQ = CatalogProperties.GenOwner_SQL_InsertQuery;
			string iIF = CatalogProperties.Owner_InsertFields;
			string ownerFieldName = "Nr"; object ownerNr = this.selectedOwnerNr;
			ImportTableData(WTDPCat, table_name, link_prefix + table_name, "", "", "",
				iQ, iIF, "",ownerFieldName, ownerNr);

			// then copy table, to generate extra records
			//copy own catalog for OwnerNr=1 if selectedOwnerNr<>1
			if (selectedOwnerNr != WTConst.RAW_OWNERNR)
			{
				string iQ1 = CatalogProperties.GenOwner_SQL_InsertQuery;
				string iIF1 = CatalogProperties.DatosOwner_InsertFields;
				string ownerFieldName1 = "Nr"; object ownerNr1 = WTConst.RAW_OWNERNR;
				ImportTableData(WTDPCat, table_name, link_prefix + table_name, "", "", "",
					iQ1, iIF1, "", ownerFieldName1, ownerNr1);
			}
		}
		
		/// <summary>
		/// the structure version record of the catalog
		/// </summary>
		private void GenWTData()
		{
			// Fills {2} with "Release" and {4} with selectedOwnerNr in WTData_SQL_InsertQuery.
			const string table_name = "WTData";
			string iQ = CatalogProperties.WTData_SQL_InsertQuery;
			string iIF = CatalogProperties.WTData_InsertFields;
			string valFieldName = "Release"; object valFieldValue = this.selectedOwnerNr;
			ImportTableData(WTDPCat, table_name, link_prefix + table_name,"","","",
				iQ, iIF,"",valFieldName, valFieldValue);
		}

		/// <summary>
		/// A failed size check on the Pic BLOBs of this owner's groups asks the user; declining
		/// skips the groups and the export goes on. The cached texts in InsertGroupLevel apply here
		/// too.
		/// </summary>
		private void GenGroups()
		{
			if (new Group(WTDP, 0).IsBLOBSizeAcceptable("Pic", "OwnerNr = " + selectedOwnerNr) || DialogResult.OK == WTForms.ShowResultMessageBox(WTL.GetMsgSafe(91, "Continue anyway?")))
			{
				this.InsertGroups(WTDPCat, Catalog.link_prefix + Catalog.groups_tblName, Catalog.groups_tblName);
			}
		}

		private void GenPartPics()
		{
			PartPic tmp = new PartPic(WTDP, 0);
			// Uses & rather than && so all three BLOB checks run even when one fails.
			if ((tmp.IsBLOBSizeAcceptable("PicDetail", "OwnerNr = " + selectedOwnerNr) & tmp.IsBLOBSizeAcceptable("PicDraft1", "OwnerNr = " + selectedOwnerNr) & tmp.IsBLOBSizeAcceptable("PicDraft2", "OwnerNr = " + selectedOwnerNr)) || DialogResult.OK == WTForms.ShowResultMessageBox(WTL.GetMsgSafe(91, "Continue anyway?")))
			{
				string iQ = CatalogProperties.PartPics_SQL_InsertQuery;
				object ownerNr = this.selectedOwnerNr;
				ImportTableData(this.WTDPCat, "PartPics", link_prefix + "PartPics", "", "", "",
					iQ, "", "", groups_keyFieldName, ownerNr);
			}
		}

		/// <summary>
		/// Inserts the Datos picture rows for the selected owner; ExportCat calls it only when that
		/// owner is not the raw owner.
		/// </summary>
		private void GenDatosPartPics()
		{
			string iQ = CatalogProperties.PartPics_GenDatosPartPics_InsertQuery;
			object ownerNr = this.selectedOwnerNr;
			ImportTableData(this.WTDPCat, "PartPics", link_prefix + "PartPics", "", "", "",
				iQ, "", "", groups_keyFieldName, ownerNr);
		}

		/// <summary>
		/// Insert-only counterpart of InsertParts towards the file; with dontExcludeUIDField, UID
		/// is dropped from the exclusion list so it is exported.
		/// </summary>
		private void GenParts(bool dontExcludeUIDField)
		{
			string insertExclFields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Insert_ExcludeFields, "UID") : CatalogProperties.Parts_Insert_ExcludeFields;

			string iQ = CatalogProperties.Parts_SQL_InsertQuery;
			string iEF = insertExclFields;
			object ownerNr = this.selectedOwnerNr;
			ImportTableData(WTDPCat, "Parts", link_prefix + "Parts", "", "", 
				"", 
				iQ, "",	
				iEF, groups_keyFieldName, ownerNr);
		}

		/// <summary>
		/// Main-database counterpart of CatPartsHasUIDData, limited to the selected owner: true
		/// when at least one of its Parts rows passes the UID filter.
		/// </summary>
		private bool OwnerPartsHaveUIDData()
		{
			if (this.WTDP.GetColumns("Parts").Contains("UID"))
			{
				//try to read a single record for UID
				const string fields = "Parts.UID";
				using (WTDataSet dataSet = this.WTDP.OpenDataset("SELECT TOP 1 " + fields + " FROM Parts WHERE ((Parts.UID Is Not Null) OR (Parts.UID <> '')) AND Parts.OwnerNr = " + this.selectedOwnerNr))
				{
					return !dataSet.IsEmpty();
				}
			}
			else { return false; }
		}
		
		/// <summary>
		/// Exports the selected catalog from the current database into a new catalog file.
		/// </summary>
		public void ExportCat()
		{
			// Exports the tables in a fixed order inside one linked-tables block. When
			// OpenExportCat fails nothing is exported and no exception is raised; the finally
			// still closes any provider.
			try
			{
				if (OpenExportCat())
				{
					//we always export all available records
					List<string> tableNames = new List<string> { "WTData", "Owner", "MatchCodes", groups_tblName, "PartPics", "Parts", "Masks", "MasksSub" };
					string[] linkedTableNames = StringExtensions.PrefixNames(link_prefix, tableNames.ToArray());
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						this.progressPrimary.Show();
						// Ten steps: initialisation plus nine export steps, with the DatosPartPics
						// step counted even when skipped.
						this.progressPrimary.Init(10);

						this.progressPrimary.SetText(WTL.GetMsgSafe(420, "Initialization"));
						this.progressPrimary.PerformStep();
						GenericDataSource mainDataSource = new GenericDataSource(this.WTDP.ConnectionString);
						// The main database's tables are linked into the new file over ODBC, and
						// the Gen methods read them there under their link_ names.
						using (LinkedTablesAction.GetInstance(this.WTDPCat.ADOConnWrapper, linkedTableNames, mainDataSource.OdbcConnectionString, tableNames.ToArray(), mainDataSource.RequiresAuth))
						{
							//1. Genrierung WTData
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(432, "WTData")));
							GenWTData();
							this.progressPrimary.PerformStep();

							//2. Genrierung Owner
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(424, "Owner")));
							GenOwner();
							this.progressPrimary.PerformStep();

							//3. Generierung Groups
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(426, groups_tblName)));
							GenGroups();
							this.progressPrimary.PerformStep();

							//4. Generierung MatchCodes
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(425, "MatchCodes")));
							GenMatchCodes();
							this.progressPrimary.PerformStep();

							//5. Generierung Masks
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(435, "Masks")));
							GenMasks();
							this.progressPrimary.PerformStep();

							//5.1 Generierung MasksSub
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(436, "MasksSub")));
							GenMaskSub();
							this.progressPrimary.PerformStep();

							//6. Generierung PartPics
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(428, "Pictures")));
							GenPartPics();
							this.progressPrimary.PerformStep();

							//7. Generierung DatosPartPics
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(430, "Datos Pictures")));
							// Skipped for the raw owner, but the progress step is still taken.
							if (this.selectedOwnerNr != WTConst.RAW_OWNERNR)
							{
								GenDatosPartPics();
							}
							this.progressPrimary.PerformStep();

							//8. Generierung Parts
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(427, "Components")));
							// Same UID rule as the import, checked on the main database for the
							// selected owner.
							if (this.OwnerPartsHaveUIDData() && WTApplication.IniFile.ReadValue("TransferUID", "0").Equals("1")) 
								GenParts(true);
							else
								GenParts(false);
							this.progressPrimary.PerformStep();
						}
					}
					catch (Exception e)
					{
						WTDebug.Exception2Console(e);
						throw (e);
					}
					finally
					{
						Cursor.Current = Cursors.Default;
						this.progressPrimary.Hide();
					}
				}
			}
			catch (WTUserAbortException)
			{
				throw;
			}
			catch (Exception e)
			{
				// Failures other than an abort are wrapped in WTCatalogException; an abort passes
				// through unchanged.
				throw new WTCatalogException("Catalog error happened. See inner exception for details.", e);
			}
			finally
			{
				//unblock the catalog for future access, release the lock file
				CloseCatConnection();
			}
		}

		/// <summary>
		/// Writes the selected owner's price header from link_Owner into OwnerPrices, which
		/// ImportPrices later reads as its price definition.
		/// </summary>
		private void GenOwnerPriceInfo()
		{
			string iQ = CatalogProperties.GenOwnerInfo_SQL_InsertQuery;
			string iIF = CatalogProperties.GenOwnerInfo_InsertFields;
			//this is the field of the catalog, NOT the Owner but the PriceDef!
			string ownerFieldName = "Nr";
			object ownerNr = this.selectedOwnerNr;
			ImportTableData(WTDPCat, "OwnerPrices","link_Owner", "", "", "",
				iQ, iIF, "",ownerFieldName, ownerNr);
		}

		/// <summary>
		/// Writes the selected owner's part prices from link_Parts into PartsPrices with
		/// GenPartsPrices_InsertFields; ImportPrices later uses this table as its update source.
		/// </summary>
		private void GenPartsPrices()
		{
			string iQ = CatalogProperties.GenPartsPrices_SQL_InsertQuery;
			string iIF = CatalogProperties.GenPartsPrices_InsertFields;
			object ownerNr = this.selectedOwnerNr;
			ImportTableData(WTDPCat, "PartsPrices", "link_Parts", "", "", "",
				iQ, iIF, "",groups_keyFieldName, ownerNr);
		}
		/// <summary>
		/// Exports the prices of the selected catalog into a new prices database.
		/// </summary>
		public void ExportPrices()
		{
			// Links only Owner and Parts of the main database into the new price file and exports
			// them in three progress steps; the file is closed in every case.
			log.Info(" === Prices export requested");
			try
			{
				if (OpenExportPricesCat())
				{
					log.Info(" === Exporting prices to {0}", this.WTDPCat.Datasource);
					//we always export all available records
					List<string> tableNames = new List<string> { "Owner", "Parts" };
					string[] linkedTableNames = StringExtensions.PrefixNames(link_prefix, tableNames.ToArray());
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						this.progressPrimary.Show();
						this.progressPrimary.Init(3);

						this.progressPrimary.SetText(WTL.GetMsgSafe(420, "Initialization"));
						this.progressPrimary.PerformStep();
						GenericDataSource mainDataSource = new GenericDataSource(this.WTDP.ConnectionString);
						using (LinkedTablesAction.GetInstance(this.WTDPCat.ADOConnWrapper, linkedTableNames, mainDataSource.OdbcConnectionString, tableNames.ToArray(), mainDataSource.RequiresAuth))
						{
							log.Info(" === Exporting Owner price information");
							//2. Genrierung Owner
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(431, "Owner price information")));
							GenOwnerPriceInfo();
							this.progressPrimary.PerformStep();
							
							log.Info(" === Exporting Parts prices");
							//8. Generierung Parts
							this.progressPrimary.SetText(string.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(434, "Prices of Components")));
							GenPartsPrices();
							this.progressPrimary.PerformStep();

							log.Info(" === Prices exported succesfully");
						}
					}
					catch
					{
						throw;
					}
					finally
					{
						Cursor.Current = Cursors.Default;
						this.progressPrimary.Hide();
					}
				}
			}
			catch (WTUserAbortException)
			{
				throw;
			}
			catch (Exception e)
			{
				// Logs the failure and wraps it in a WTCatalogException.
				log.Error(" === Prices export operation failed, re-throwing the exception", e);
				throw new WTCatalogException("Catalog exception happened. See inner exception for details.", e);
			}
			finally
			{
				//unblock the catalog for future access, release the lock file
				CloseCatConnection();
			}
		}
		#endregion
	}
}
