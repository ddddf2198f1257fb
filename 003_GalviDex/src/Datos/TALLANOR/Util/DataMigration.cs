/*
 * Copies rows of a database table from a source data provider into a table of a destination
 * provider, in chunks, merging each chunk into the matching destination rows. The caller picks the
 * update and insert columns, row predicates and merge procedure. TransferTable is the core:
 * ImportTable and ImportTableAsync forward to it, the async path going through a BackgroundWorker.
 * For each chunk it loads source rows, loads the destination rows in the same key range, and
 * merges them with an UpdateDataTableProc (UpdateDataTableGeneric by default). It then writes the
 * changes back through UpdateDataSource, which retries once after patching out-of-range dates.
 * Progress and table start/end are reported through events, and the small event-argument classes
 * at the end carry that data.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

#endregion

namespace Datos.TALLANOR.Util
{
	#region Simple Data Migration

	/// <summary>
	/// Each instance is bound to one source and one destination provider. Its events report
	/// progress for whatever import runs on it.
	/// </summary>
	public sealed class DataMigration
	{
		/// <summary>
		/// Logger named after the declaring type, shared by the static and instance methods.
		/// </summary>
		private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Predicate over a source row and a candidate destination row. UpdateDataTableGeneric uses
		/// it to decide whether to overwrite the destination row or insert the source row.
		/// </summary>
		public delegate bool MatchDataRows(DataRow srcDataRow, DataRow dstDataRow);

		/// <summary>
		/// Accepts any pair of rows; same result as EnableForAll.
		/// </summary>
		public static bool NoCheck(DataRow srcDataRow, DataRow dstDataRow)
		{
			return true;
		}

		/// <summary>
		/// Rejects any pair. Passed as tobeInserted it stops inserts only while a larger
		/// destination key is still pending, because UpdateDataTableGeneric inserts without asking
		/// once the destination rows run out.
		/// </summary>
		public static bool DisableOperation(DataRow srcDataRow, DataRow dstDataRow)
		{
			return false;
		}

		public static bool EnableForAll(DataRow srcDataRow, DataRow dstDataRow)
		{
			return true;
		}

		/// <summary>
		/// Compares the first column of both rows with object.Equals on the boxed values, so
		/// differing runtime types (for example Int32 and Int64) never match even with equal
		/// numbers.
		/// </summary>
		public static bool MatchPrimaryKey(DataRow srcDataRow, DataRow dstDataRow)
		{
			return srcDataRow[0].Equals(dstDataRow[0]);
		}

        public static bool NotMatchPrimaryKey(DataRow srcDataRow, DataRow dstDataRow)
        {
            return !MatchPrimaryKey(srcDataRow, dstDataRow);
        }

        /// <summary>
        /// Used only to look up the localized abort message in TransferTable.
        /// </summary>
        private WTLanguage    WTL;
        private WTDataProvider WTDPSrc;
        private WTDataProvider WTDPDst;

		#region Events
		#region WTDataSourceDataMigration

		public event EventHandler<DataRowChangeEventArgs> RowUpdated;
		/// <summary>
		/// The handler is copied to a local before the null test, so a handler removed between the
		/// test and the call cannot cause a null invocation; the other raisers follow the same
		/// pattern.
		/// </summary>
		private void OnRowUpdated(DataRowChangeEventArgs e)
		{
			EventHandler<DataRowChangeEventArgs> handler = RowUpdated;
			if (handler != null) handler(this, e);
		}

		public event EventHandler<DataRowChangeEventArgs> RowInserted;
		private void OnRowInserted(DataRowChangeEventArgs e)
		{
			EventHandler<DataRowChangeEventArgs> handler = RowInserted;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// Raised once per transfer before the first chunk, with the destination table name and the
		/// source record total.
		/// </summary>
		public event EventHandler<TableUpdateEventArgs> TableUpdating;
		private void OnTableUpdating(TableUpdateEventArgs e)
		{
			EventHandler<TableUpdateEventArgs> handler = TableUpdating;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// Raised after a successful transfer with the packed count of inserted and updated rows.
		/// The async path raises it once more with an empty name and 0.
		/// </summary>
		public event EventHandler<TableUpdateEventArgs> TableUpdated;
		private void OnTableUpdated(TableUpdateEventArgs e)
		{
			EventHandler<TableUpdateEventArgs> handler = TableUpdated;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// Re-raised from the internal ProgressCounter and from the BackgroundWorker's progress
		/// reports.
		/// </summary>
		public event EventHandler<ValueEventArgs<int>> ProgressChanged;
		private void OnProgressChanged(ValueEventArgs<int> e)
		{
			EventHandler<ValueEventArgs<int>> handler = ProgressChanged;
			if (handler != null) handler(this, e);
		}
		#endregion
		#endregion

        /// <summary>
        /// Common Constructor
        /// </summary>
		public DataMigration(WTDataProvider wtdpSrc, WTDataProvider wtdpDst = null, WTLanguage wtLang = null)
		{
			WTDPSrc     = wtdpSrc;
			// Without a destination provider, source and destination are the same provider, so a
			// table is merged within one database.
			WTDPDst     = wtdpDst ?? wtdpSrc;
			WTL         = wtLang;
		}

        /// <summary>
        /// Merges a source chunk into the loaded destination table and returns the inserted count
        /// in the high 32 bits and the updated count in the low 32 bits, as TransferTable decodes
        /// it.
        /// </summary>
        public delegate ulong UpdateDataTableProc
        (
            DbDataAdapter da,
            DataTable src,
            DataTable dst,
            List<string> uFields,
            List<string> iFields,
            MatchDataRows tobeUpdated,
            MatchDataRows tobeInserted
        );

        /// <summary>
        /// Starts the import on a BackgroundWorker and returns 0 at once. Results arrive only
        /// through the events, and the completion event always carries an empty table name and 0.
        /// A failed import raises no completion event: the worker's error is thrown, wrapped in a
        /// WTDataMigrationException, on the thread that started the import.
        /// </summary>
        public ulong ImportTableAsync
        (
			string             tableName,             // 0 table name to import
			string             uFields,               // 1 csv fields to overwrite
			string             iFields,               // 2 csv fields to insert
            string             uExcludedFields = "",  // 3 csv fields to exclude from overwrite
            string             iExcludedFields = "",  // 4 csv fields to exclude from insert
            MatchDataRows      tobeUpdated     = null,// 5 default will overwrite row completely
            MatchDataRows      tobeInserted    = null,// 6 default will insert all records
			string             primaryKeyName  = "ID",// 7
			string             where           = "",  // 8 sql query 'where' clause e.g. "PartType = 1"
			string             srcQuery        = "",  // 9 sql query, specifying columns format e.g. "diff from {0}"
            UpdateDataTableProc UpdateDataTable = null,// A
			int                chunk_size      = 50000 // B
		)
        {
            // A new worker is made per call, with handlers bound to this instance. Several imports
            // can therefore run at once on one DataMigration and share its events.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(ImportTableBGW_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ImportTableBGW_RunWorkerCompleted);
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(ImportTableBGW_ProgressChanged);
            // RunWorkerAsync takes a single argument, so every import setting is packed into one
            // ImportTableParameters object and unpacked again in DoWork.
            bw.RunWorkerAsync(new ImportTableParameters(
                tableName, 
                uFields, 
                iFields, 
                uExcludedFields, 
                iExcludedFields, 
                tobeUpdated, 
                tobeInserted, 
                primaryKeyName, 
                where, 
                srcQuery, 
                UpdateDataTable, 
                chunk_size
                ));

            return 0UL;
		}
        /// <summary>
        /// Plain holder for the arguments of one asynchronous import, filled once by the
        /// constructor and read once by ImportTable(ImportTableParameters, BackgroundWorker).
        /// </summary>
        private class ImportTableParameters
        {
            internal ImportTableParameters
                (
                string             _tableName, 
                string             _uFields, 
                string             _iFields, 
                string             _uExcludedFields = "", 
                string             _iExcludedFields = "", 
                MatchDataRows      _tobeUpdated     = null, 
                MatchDataRows      _tobeInserted    = null, 
			    string             _primaryKeyName  = "ID", 
			    string             _where           = "",   
			    string             _srcQuery        = "",    
                UpdateDataTableProc _UpdateDataTable = null,
			    int                _chunk_size      = 50000 
                )
            {
                tableName       = _tableName;       
                uFields         = _uFields;         
                iFields         = _iFields;         
                uExcludedFields = _uExcludedFields; 
                iExcludedFields = _iExcludedFields; 
                tobeUpdated     = _tobeUpdated;     
                tobeInserted    = _tobeInserted;    
                primaryKeyName  = _primaryKeyName;  
                where           = _where;           
                srcQuery        = _srcQuery;        
                UpdateDataTable = _UpdateDataTable; 
                chunk_size      = _chunk_size;      
            }

			internal string             tableName;
			internal string             uFields;
			internal string             iFields;
			internal string             uExcludedFields;
			internal string             iExcludedFields;
			internal MatchDataRows      tobeUpdated;
			internal MatchDataRows      tobeInserted;
			internal string             primaryKeyName;
			internal string             where;
			internal string             srcQuery;
			internal UpdateDataTableProc UpdateDataTable;
			internal int                chunk_size;
        }

        /// <summary>
        /// Runs on the worker's synchronization context and turns the worker's percentage into this
        /// class's ProgressChanged event.
        /// </summary>
        private void ImportTableBGW_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnProgressChanged(new ValueEventArgs<int>(e.ProgressPercentage));
        }

        private void ImportTableBGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised after the worker ends successfully; the worker's error, if any, is thrown
            // instead.
            if (e.Error != null) throw new WTDataMigrationException(e.Error.Message, e.Error);
            OnTableUpdated(new TableUpdateEventArgs("", 0));
        }

        private void ImportTableBGW_DoWork(object sender, DoWorkEventArgs e)
        {
            // The as-casts yield null if the argument is not an ImportTableParameters, and reading
            // its fields then throws inside the worker.
            ImportTable(e.Argument as ImportTableParameters, sender as BackgroundWorker);
        }

        /// <summary>
        /// Unpacks the worker argument and calls the public ImportTable with the worker that runs
        /// it.
        /// </summary>
        private ulong ImportTable(ImportTableParameters tParams, BackgroundWorker bw)
        {
            BackgroundWorker parentBW = bw;

            return ImportTable
            (
                tParams.tableName,
                tParams.uFields,
                tParams.iFields,
                tParams.uExcludedFields,
                tParams.iExcludedFields,
                tParams.tobeUpdated,
                tParams.tobeInserted,
                tParams.primaryKeyName,
                tParams.where,
                tParams.srcQuery,
                tParams.UpdateDataTable,
                tParams.chunk_size,
                parentBW
            );
        }

        /// <summary>
        /// Synchronous import between two tables of the same name, one on each provider. It returns
        /// the packed inserted/updated count of TransferTable.
        /// </summary>
        public ulong ImportTable
		(
			string             tableName,             // 0 table name to import
			string             uFields,               // 1 csv fields to overwrite
			string             iFields,               // 2 csv fields to insert
            string             uExcludedFields = "",  // 3 csv fields to exclude from overwrite
            string             iExcludedFields = "",  // 4 csv fields to exclude from insert
            MatchDataRows      tobeUpdated     = null,// 5 default will overwrite row completely
            MatchDataRows      tobeInserted    = null,// 6 default will insert all records
			string             primaryKeyName  = "ID",// 7
			string             where           = "",  // 8 sql query 'where' clause e.g. "PartType = 1"
			string             srcQuery        = "",  // 9 sql query, specifying columns format e.g. "diff from {0}"
            UpdateDataTableProc UpdateDataTable = null,// A
			int                chunk_size      = 50000, // B
            BackgroundWorker    bw              = null  // C
		)
        {
            BackgroundWorker parentBW = bw;

            return TransferTable
            (
                tableName,
                tableName,
                uFields,
                iFields,
                uExcludedFields,
                iExcludedFields,
                tobeUpdated,
                tobeInserted,
                primaryKeyName,
                where,
                srcQuery,
                UpdateDataTable,
                chunk_size,
                parentBW
            );
		}

        /// <summary>
        /// Does the whole transfer and returns the sum of the per-chunk packed counts. Adding
        /// packed values adds both halves at once: (2&lt;&lt;32)+5 plus (1&lt;&lt;32)+3 gives
        /// (3&lt;&lt;32)+8.
        /// </summary>
        public ulong TransferTable
        (
            string srcTableName, 
            string dstTableName     = "", 
            string uFields          = "", 
            string iFields          = "", 
            string uExcludedFields  = "",
            string iExcludedFields  = "", 
            MatchDataRows tobeUpdated   = null, 
            MatchDataRows tobeInserted  = null, 
            string primaryKeyName       = "ID", 
            string where                = "",   
            string srcQuery             = "",    
            UpdateDataTableProc UpdateDataTable = null,
            int     chunk_size          = 50000, 
            BackgroundWorker bw         = null
        )
		{
            // An empty destination name means source and destination tables share a name, and a
            // missing merge procedure falls back to UpdateDataTableGeneric.
            if (string.IsNullOrEmpty(dstTableName)) dstTableName = srcTableName;
            if (UpdateDataTable == null) UpdateDataTable = UpdateDataTableGeneric;
            ulong updCnt = 0;

            // begin from collecting field name common for both tables
            string updateFields    = (GetActualQueryFields(WTDPDst, dstTableName, WTDPSrc, srcTableName, uFields.SplitToList(),       uExcludedFields.SplitToList(), primaryKeyName)).AsString(",");
            List<string> insertList= GetActualQueryFields(WTDPDst, dstTableName, WTDPSrc, srcTableName, iFields.SplitToList(),       iExcludedFields.SplitToList(), primaryKeyName);
            string insertFields    = insertList.AsString(",");

            WTDataMigrationChunksSQLCommandBuilder srcCmdBuilder = new WTDataMigrationChunksSQLCommandBuilder(WTDPSrc, srcTableName, insertFields, primaryKeyName);
            // The destination builder is set up with the insert fields. Its CsvFieldNames is
            // switched to the update fields only while the update command is built, then switched
            // back so the later per-chunk select loads the insert columns again.
            WTDataMigrationSQLCommandBuilder       dstCmdBuilder = new WTDataMigrationSQLCommandBuilder      (WTDPDst, dstTableName, insertFields, primaryKeyName);
            DbCommand insertCommand = dstCmdBuilder.GetInsertCommand();
            log.Debug("Set insert command to '{0}'", insertCommand.CommandText);
            dstCmdBuilder.CsvFieldNames = updateFields;
            DbCommand updateCommand = dstCmdBuilder.GetUpdateCommand();
            log.Debug("Set update command to '{0}'", updateCommand.CommandText);
            dstCmdBuilder.CsvFieldNames = insertFields;

            int recTotal = WTDPSrc.GetAllRecordsCount(srcTableName);
            // Shrinks the chunk for small tables: with 120 records and 50000 per chunk, one chunk
            // of 120 is read. With 0 records the chunk size becomes 0, the loop condition 0 < 0
            // fails at once, and only the start and end events are raised.
            if (recTotal < chunk_size) chunk_size = recTotal;
            int chunkStart = 0;
            ulong chunkResultSummary = 0;
            log.Info("Starting data transfer from [{0}] to [{1}] using chunk with {2} records from {3} counted", srcTableName, dstTableName, chunk_size, recTotal);
            OnTableUpdating(new TableUpdateEventArgs(dstTableName, (ulong) recTotal));
            
            // Progress total: recTotal steps are done up front, each chunk adds its row count plus
            // one more step, so 100 records in one chunk give 100 + 100 + 1 = 201 of 301.
            ProgressCounter progress = new ProgressCounter(recTotal*3 + 1);
            // One destination connection is shared by every chunk's select, insert and update, and
            // the finally block releases it even when a chunk throws.
            DbConnection connection = WTDPDst.GetConnection(true);

            try
            {
                progress.ProgressChanged += new EventHandler<ValueEventArgs<int>>(progress_ProgressChanged);
                progress.PerformStep(recTotal, false);
                // With 120000 records and 50000 per chunk, chunks start at 0, 50000 and 100000.
                // The last one asks for Math.Min(50000, 20000) = 20000 rows.
                for (; chunkStart < recTotal; chunkStart += chunk_size)
                {
                    #region WTDataMigrationSQLCommandBuilder

                    using (WTDataSet srcWaitListDS = 
                        srcQuery.Length > 0 ?
                        WTDPSrc.OpenDataset( 
                                String.Format(srcQuery, StringExtensions.PrefixNames(srcTableName + ".", insertList.ToArray()).AsString(","))
                                ) 
                            : 
                        WTDPSrc.OpenDataset(
                                            srcCmdBuilder.GetSelectCommand(where, null, Math.Min(chunk_size, recTotal - chunkStart), chunkStart)
                                            )
                        )
                    {
                        int chunkRecCounter = srcWaitListDS.DefaultTable.Rows.Count;
                        // An empty chunk ends the loop early, so a source with fewer rows than
                        // counted stops cleanly.
                        if (chunkRecCounter == 0)
                        {
                            log.Info("No records loaded from catalog for {0}, skipping", srcTableName); // here's exit point
                            break;
                        }
                        else
                        {
                            // chunkFirstID and chunkLastID bound the key range loaded from the
                            // destination, so only destination rows that may match this chunk are
                            // read. Without a primary key name both are 0.
                            int chunkFirstID = string.IsNullOrEmpty(primaryKeyName)? 0 : srcWaitListDS.GetFieldValueAsInt(primaryKeyName),
                                chunkLastID  = string.IsNullOrEmpty(primaryKeyName)? 0 : WTDataProvider.GetFieldValueAsInt(srcWaitListDS.GetRows()[chunkRecCounter - 1], primaryKeyName);
                            log.Info("Starting data transfer for table [{2}] using chunk #{0} with {1} records from {3} counted", (chunkStart / chunk_size) + 1, chunkRecCounter, srcTableName, recTotal);
                            
                            using (WTDataSet dstDS = WTDPDst.OpenDataset(dstCmdBuilder.GetSelectCommand(where, null, chunkFirstID, chunkLastID), connection))
                            {
                            #endregion WTDataMigrationSQLCommandBuilder
                                progress.PerformStep(chunkRecCounter, false);
                                // ContinueUpdateOnError makes the adapter keep going past failing
                                // rows. Those rows stay changed, which is what UpdateDataSource
                                // counts to decide whether to patch and retry.
                                dstDS.DataAdapter.ContinueUpdateOnError = true;
                                // The insert command goes through the destination provider's
                                // wrapper; the update command is used as built. Both are moved
                                // onto the shared connection.
                                dstDS.DataAdapter.InsertCommand = WTDPDst.WrapInsertCommand(insertCommand);
                                dstDS.DataAdapter.InsertCommand.Connection = connection;
                                dstDS.DataAdapter.UpdateCommand = updateCommand;
                                dstDS.DataAdapter.UpdateCommand.Connection = connection;
                                if (!string.IsNullOrEmpty(primaryKeyName))
                                {
                                    // The primary key is set to column 0 of both tables. Merging
                                    // and MatchPrimaryKey also read column 0, so the key must be
                                    // the first selected column.
                                    dstDS.DefaultTable.PrimaryKey = new DataColumn[] { dstDS.DefaultTable.Columns[0] };
                                    srcWaitListDS.DefaultTable.PrimaryKey = new DataColumn[] { srcWaitListDS.DefaultTable.Columns[0] };
                                }
                                chunkResultSummary = 
                                UpdateDataTable(
                                    dstDS.DataAdapter, 
                                    srcWaitListDS.DefaultTable, 
                                    dstDS.DefaultTable, 
                                    updateFields.SplitToList(),
                                    insertFields.SplitToList(),
                                    tobeUpdated,
                                    tobeInserted
                                    );
                                // The inserted count is the high half (>> 32), the updated count
                                // the low 32 bits.
                                log.Info("DataTable's chunk ({2} records starting from {3} of {4}) processed: {0} inserted / {1} updated datarows",
                                    chunkResultSummary >> 32,
                                    chunkResultSummary & 0xffffffff,
                                    srcWaitListDS.DefaultTable.Rows.Count,
                                    chunkStart, recTotal
                                    );
                                updCnt += chunkResultSummary;
                                #region Try to fix crazy data
                                // Counts rows the merge marked as added or modified. The count
                                // tells UpdateDataSource whether there is anything to write and
                                // goes into the abort message.
                                int modifCnt = 0;
                                int additCnt = 0;
                                foreach (DataRow dr in dstDS.DefaultTable.Rows)
                                    if (dr.RowState == DataRowState.Modified) modifCnt++;
                                    else if (dr.RowState == DataRowState.Added) additCnt++;
                                // A non-zero result means rows still failed after the date patch
                                // and retry, and the import stops with a WTDataMigrationException.
                                // Chunks already written stay in the destination.
                                if (UpdateDataSource(dstDS, additCnt + modifCnt) > 0)
                                {
                                    // The row ID named in the messages is taken from the first
                                    // destination row. The messages show it only when exactly one
                                    // row failed and a key name exists.
                                    object badRowID = string.IsNullOrEmpty(primaryKeyName) ? "NaN" : dstDS.DefaultTable.Rows[0][primaryKeyName];
                                    log.Warn(String.Format(@"Attention!!! Unrecoverable catalog data error.
{0} new and {1} modified row(s) in table '{2}' still contain corrupted data after recovering{3}. Aborting import.", 
                                            additCnt, modifCnt, srcTableName,  
                                            additCnt + modifCnt == 1 && !string.IsNullOrEmpty(primaryKeyName) ? String.Format(" ({2}.[{0}]={1})", primaryKeyName, badRowID, srcTableName) : "" ));
                                    #region get debug output
                                    log.Debug("Failed data table content (top row):\n");
                                    WTDebug.DataTableToConsole(dstDS.DefaultTable, 1);
                                    #endregion
                                    // The localized text comes from WTL with an English default
                                    // and receives the failed row count, table name and optional
                                    // row ID.
                                    string errMsg = string.Format(WTL.GetMsgSafe((int)Lang.Key.mbdb_RepairFailed, "Unrecoverable catalog data error.\n{0} row(s) in table '{1}' still contain corrupted data after recovering{2}. Aborting import."), (additCnt + modifCnt), srcTableName, (additCnt + modifCnt == 1 && !string.IsNullOrEmpty(primaryKeyName) ? String.Format(" ({2}.[{0}]={1})", primaryKeyName, badRowID, srcTableName) : ""));
                                    throw new WTDataMigrationException(errMsg);
                                }
                                #endregion

                                progress.PerformStep(1, true);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on success and failure alike, so the progress counter is finished, the
                // handler removed and the connection released before any exception leaves.
                progress.Finish();
                progress.ProgressChanged -= new EventHandler<ValueEventArgs<int>>(progress_ProgressChanged);
                WTDPDst.ReleaseConnection(connection);
            }
            OnTableUpdated(new TableUpdateEventArgs(dstTableName, updCnt));
            return updCnt;
        }

        /// <summary>
        /// Forwards ProgressCounter events unchanged to this instance's ProgressChanged
        /// subscribers.
        /// </summary>
        void progress_ProgressChanged(object sender, ValueEventArgs<int> e)
        {
            #region pass progress event through
            OnProgressChanged(e);
            #endregion pass progress event through
        }

        /// <summary>
        /// Writes a table's changes through its adapter in at most two passes and returns how many
        /// rows still carry changes. After each pass, remaining changes are counted with GetChanges
        /// and, if any, dates are patched before the next pass. With 10 changes where 2 fail at
        /// first, the second pass writes those 2 and 0 is returned. With changed 0 no pass runs and
        /// 0 is returned.
        /// </summary>
        public static int UpdateDataSource(WTDataSet dstDS, int changed)
        {
            int updated = 0;
            int changedRowCount = changed;
            #region Try to patch corrupted data. Retry up to two iterations
            // The condition tests tryCount before incrementing it, so passes run with tryCount 0
            // and 1 and stop early once nothing is left to write.
            for (int tryCount = 0; tryCount++ < 2 && changedRowCount > 0; )
            {
                try
                {
                    #region Optionally invoke row update handler (usefull for debugging)
                    // For SQL Server adapters a logging handler is attached for the duration of
                    // one Update and removed in finally, so repeated passes do not stack handlers.
                    if (dstDS.DataAdapter is SqlDataAdapter)
                        (dstDS.DataAdapter as SqlDataAdapter).RowUpdated += new SqlRowUpdatedEventHandler(DataAdapter_RowUpdated);
                    #endregion
                    updated += dstDS.DataAdapter.Update(dstDS.DefaultTable);
                }
                catch (Exception e)
                {
                    // Any adapter failure is rethrown as a WTDataMigrationException naming the
                    // table, with the original as inner exception.
                    throw new WTDataMigrationException(string.Format("An error occured while updating table '{0}'", dstDS.DefaultTable.TableName), e);
                }
                finally
                {
                    #region Remove event handler (added for debugging purposes)
                    if (dstDS.DataAdapter is SqlDataAdapter) (dstDS.DataAdapter as SqlDataAdapter).RowUpdated -= new SqlRowUpdatedEventHandler(DataAdapter_RowUpdated);
                    #endregion
                }
                #region Get error data row count
                // Rows the adapter could not write keep their Added or Modified state. GetChanges
                // returns null when none are left, which counts as 0.
                DataTable tableChanges = dstDS.DefaultTable.GetChanges();
                changedRowCount = tableChanges == null ? 0 : tableChanges.Rows.Count;
                #endregion
                #region If something still wrong then fix
                // After the last pass this still patches the rows, but no further Update follows,
                // so the returned count is the one from before that patch.
                if (changedRowCount > 0)
                FixCorruptedRowData(dstDS);
                #endregion
            }
            #endregion
            log.Info("Actually updated {0} records on DataSource ", updated);
            return changedRowCount;
        }

        /// <summary>
        /// Scans every row and every DateTime column and replaces non-null values with a year
        /// before 1900 by WTConst.DATETIME_MIN_VALUE. Null values and other column types are left
        /// as they are.
        /// </summary>
        public static void FixCorruptedRowData(WTDataSet dstDS)
        {
            #region Fix corrupted DataRow data
            foreach (DataRow dr in dstDS.DefaultTable.Rows)
            {
                for (int j = 0; j < dstDS.DefaultTable.Columns.Count; j++) // get all fields as index
                {
                    if (dstDS.DefaultTable.Columns[j].DataType == typeof(DateTime))
                    {
                        if (dr[j] != DBNull.Value && ((DateTime)dr[j]).Year < 1900)
                        {
                            dr[j] = WTConst.DATETIME_MIN_VALUE;
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Logs a failed row, if the adapter reports an error for it: its first column, the command
        /// text, the parameter values and the error message.
        /// </summary>
        public static void DataAdapter_RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.Errors != null)
			{
				log.Debug("{0}: '{1}'", e.Row[0], e.Command.CommandText);
				string buf = "";
				foreach (DbParameter prm in e.Command.Parameters)
				{
					// Commands whose text starts with "U" are logged as column=value pairs, others
					// as values only. String and date values are wrapped in single quotes.
					if (e.Command.CommandText.StartsWith("U"))
						buf += String.Format(", {0}={1}, ", 
                        prm.SourceColumn,
                        (prm.DbType == DbType.String || prm.DbType == DbType.Date || prm.DbType == DbType.DateTime) 
                        ? "'" + prm.Value + "'" : prm.Value);
					else
						buf += String.Format(", {1}", 
                        prm.SourceColumn, 
                        (prm.DbType == DbType.String || prm.DbType == DbType.AnsiString || prm.DbType == DbType.Date || prm.DbType == DbType.DateTime) 
                        ? "'" + prm.Value + "'" : prm.Value);
				}
				// Each piece starts with ", ", so the first two characters are cut to drop the
				// leading separator.
				log.Debug("{0}", buf.Substring(2));
				log.Debug("Exception: '{0}'", e.Errors.Message);
			}
		}

        /// <summary>
        /// Merge-joins source rows into destination rows, assuming both are sorted ascending by
        /// column 0 read as Int32. dstIdx only moves forward. For source keys 1,3,5 against
        /// destination keys 1,2,5: 1 matches and is updated; 3 moves dstIdx past 1 and 2, fails to
        /// match 5, and is inserted; 5 matches and is updated. That gives added 1 and updated up to
        /// 2.
        /// </summary>
        public static ulong UpdateDataTableGeneric(DbDataAdapter da, DataTable src, DataTable dst, List<string> uFields, List<string> iFields, MatchDataRows tobeUpdated, MatchDataRows tobeInserted = null) // updates dst
        {
            ulong 
                    added = 0,
                    updated = 0;

            int dstIdx = 0, 
                dstCnt = dst.Rows.Count;

            try
            {
                foreach (DataRow srcDr in src.Rows)
                {
                    while (
                          dstIdx < dstCnt 
                          &&
                          Convert.ToInt32(srcDr[0]) > Convert.ToInt32(dst.Rows[dstIdx][0])
                          )
                    {
                        dstIdx++;
                    }
                    // Without tobeUpdated, a destination row with the same key is overwritten.
                    if (
                            dstIdx < dstCnt && (tobeUpdated ?? MatchPrimaryKey).Invoke(srcDr, dst.Rows[dstIdx])
                       )
                    {
                        // A matched row counts as updated only when UpdateRow finds its values
                        // differ from the source.
                        if (UpdateRow(srcDr, dst.Rows[dstIdx], uFields))
                        {
                            updated++;
                        }
                    }
                    else if (tobeInserted == null || dstIdx == dstCnt || tobeInserted.Invoke(srcDr, dst.Rows[dstIdx]))
                    {
                        InsertRow(srcDr, iFields, dst);
                        added++;
                    }
                } // foreach( DataRow row_src in rows )
            }
            catch (IndexOutOfRangeException)
            { 
                #region Workaround for a case when dstDataSource row(s) is missed or tables not sorted
                // Catched Datatable.Row[].Index = dstIdx >= dstCnt, it means srcDr.ID isn't found within DataTable so just skip such records
                #endregion
            }
            // Packs the counts: 1 added and 2 updated give (1 << 32) + 2 = 4294967298.
            return (added << 32) + updated;
        }

        /// <summary>
        /// Alternative UpdateDataTableProc that inserts every source row without comparing keys.
        /// The updated half of the result is always 0.
        /// </summary>
        public static ulong CopyAllDataRows(DbDataAdapter da, DataTable src, DataTable dst, List<string> uFields, List<string> iFields, MatchDataRows tobeUpdated, MatchDataRows tobeInserted = null) // updates dst
        {
            ulong added = 0;
            try
            {
                #region copy all rows
                foreach (DataRow srcDr in src.Rows)
                {
                    InsertRow(srcDr, iFields, dst);
                    added++;
                }
                #endregion
            }
            catch (IndexOutOfRangeException)
            {
            }
            return added << 32;
        }

		/// <summary>
		/// Returns false and leaves the destination untouched when DataRowComparer.Default finds
		/// both rows' values equal. Otherwise only the listed fields are copied and true is
		/// returned.
		/// </summary>
		public static bool UpdateRow(DataRow srcDr, DataRow dstDr, List<string> uFields)
		{
			// update
			bool modified = !(DataRowComparer.Default.Equals(srcDr, dstDr));
			if (modified)
			{
				foreach (string field in uFields)
				{
					dstDr[field] = srcDr[field];
				}
			}
            return modified;
		}

        /// <summary>
        /// Reads each destination field name from the source row and hands the names and values to
        /// WTDataProvider.AddRow. When no destination list is given it equals the source list, so
        /// both must name columns present in the source row.
        /// </summary>
        public static void InsertRow(DataRow srcDr, List<string> iFieldsSrc, DataTable dstTable, List<string> iFieldsDst = null)
		{
			// insert
            if (iFieldsDst == null)
                iFieldsDst = iFieldsSrc;

            List<object> values = new List<object>(iFieldsSrc.Count);
            foreach (string field in iFieldsDst)
            {
                values.Add(srcDr[field]);
            }

			WTDataProvider.AddRow(dstTable, iFieldsDst.ToArray(), values.ToArray());
		}

        // If includedFields not specified (or empty) - operate will be performed for all columns found in both tables by name,
        // Otherwise intersection of columns, present in both tables and specified as array
        private static List<string> GetActualQueryFields
        (
            WTDataProvider wtdp1, string tableName1, 
            WTDataProvider wtdp2, string tableName2, 
            List<string> includedFields, 
            List<string> excludedFields,
            string primaryKeyName = ""
        )
        {
            // Column names of both tables are wrapped the same way before intersecting, so the
            // comparison sees the same form on both sides.
            List<string> commonFiledNames =
                    WTDataProvider.GetSameColumns(
                        wtdp1.GetColumns(tableName1).ForEachAsFor<string>
                        (
                            delegate(string cname) { return DBMetaConfigReader.WrapFName(cname); }
                        ),
                        wtdp2.GetColumns(tableName2).ForEachAsFor<string>
                        (
                            delegate(string cname) { return DBMetaConfigReader.WrapFName(cname); }
                        )
                    );
            List<string> resultingFields;
            // With an explicit list, fields keep the caller's spelling and order. A name must
            // exist in both tables once wrapped and must not appear, as spelled, in the exclusion
            // list.
            if (includedFields.Count > 0)
            {
                resultingFields = new List<string>();
                #region check every field
                foreach (var srcTableFieldNameToMigrate in includedFields)
                {
                    if (commonFiledNames.Contains(DBMetaConfigReader.WrapFName(srcTableFieldNameToMigrate)))
                    {
                        if (!excludedFields.Contains(srcTableFieldNameToMigrate))
                            resultingFields.Add(srcTableFieldNameToMigrate);
                    }
                }
                #endregion
            }
            else
            {
                // Without a list, all common wrapped names are used minus the excluded ones. The
                // primary key is then moved to the front so it becomes column 0 for the key-based
                // merge.
                resultingFields = commonFiledNames;
                foreach (string field in excludedFields)
                {
                    resultingFields.Remove(DBMetaConfigReader.WrapFName(field));
                }
                #region Put primary key first in the list
                if (!string.IsNullOrEmpty(primaryKeyName) && resultingFields.Remove(DBMetaConfigReader.WrapFName(primaryKeyName)))
                {
                    resultingFields.Insert(0, DBMetaConfigReader.WrapFName(primaryKeyName));
                }
                #endregion Put primary key first in the list
            }
            return resultingFields;
        }
    }

	#endregion

	#region OBRETIX improved parametrized (updatable from attributes wrapper)

	#region WTDataRowCopyEvents
	/// <summary>
	/// Event data for one copied row: the destination row is the base Row with action Change, and
	/// the source row sits alongside it.
	/// </summary>
	internal class DataRowCopyEventArgs : DataRowChangeEventArgs
	{
		public readonly DataRow SrcRow;
		public DataRowCopyEventArgs(DataRow src, DataRow dst)
			: base(dst, DataRowAction.Change)
		{
			SrcRow = src;
		}

		public DataRow DstRow { get { return this.Row; } }
	}
	#endregion

	#region WTTableUpdateEvents
	/// <summary>
	/// Event data for a table: its name and a record figure. That figure is the source total in
	/// TableUpdating and the packed inserted/updated count in TableUpdated.
	/// </summary>
	public class TableUpdateEventArgs : EventArgs
	{
		public readonly string TableName;
		public readonly ulong Records;
		public TableUpdateEventArgs(string tableName, ulong recordsUpdated)
		{
			TableName = tableName;
			Records = recordsUpdated;
		}
	}
	#endregion
#endregion
}
