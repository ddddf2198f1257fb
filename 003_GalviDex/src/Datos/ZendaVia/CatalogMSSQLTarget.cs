/*
 * Imports catalog tables through a DataMigration built over WTDPCat and WTDP, in the fixed order
 * Owner, MatchCodes, groups, PartPics, Masks, Parts, and skips any table that is not listed. The
 * primary indicator advances one step per stage whether or not the stage ran, while DataMigration
 * events drive the secondary indicator through lastPS. Row predicates narrow key matches to the
 * selected owner. The groups stage hands its rows to UpdateGroupsTable, which walks the hierarchy
 * from the top-level groups and hands out top-level positions from the static
 * availableUpperPositions queue.
 */
using Datos.TALLANOR.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    public class CatalogMSSQLTarget : Catalog
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private WTDataProvider _WTDP;

        protected override WTDataProvider WTDP
        {
            get { return _WTDP; }
            set { _WTDP = value; }
        }

        /// <summary>
        /// Static, so every instance shares it. Each UpdateGroupsTable call refills it, and
        /// InsertGroupLevel dequeues once for each upper group that needs a new position; Dequeue
        /// on an empty queue throws InvalidOperationException.
        /// </summary>
        internal static Queue<int> availableUpperPositions = null;

        public CatalogMSSQLTarget(WTDataProvider wtdp = null, IProgressIndicator progressIndicator = null, IProgressIndicator progressIndicatorSecondary = null, int _selectedOwnerNr = 0, bool batchMode = false)
        {
            WTDP = wtdp;

            Initialize(progressIndicator, progressIndicatorSecondary, _selectedOwnerNr, batchMode);
        }

        /// <summary>
        /// Last secondary progress value reported for the current table, from 0 to 100; the three
        /// dm_ handlers turn DataMigration's absolute percentages into deltas for PerformStep.
        /// </summary>
        int lastPS;
        protected internal override void ImportTables(List<string> tbls)
        {
            WTDebug.StartWatch(GetType());

            Cursor.Current = Cursors.WaitCursor;
            progressPrimary.Show();

            // The steps below are taken whether or not their tables are listed: seven, counting
            // initialization, and one more for the second PartPics pass.
            progressPrimary.Init(tbls.Contains("PartPics") ? 8 : 7);
            progressPrimary.SetText(WTL.GetMsgSafe(420, "Initialization"));
            progressPrimary.PerformStep(1);
            WTDebug.MarkLap(false);

            log.Debug("=================== Starting import");

            // Handlers are attached here and detached in the finally block, so this catalog is
            // subscribed only for the length of one import.
            DataMigration dm = new DataMigration(WTDPCat, WTDP, WTLanguage.GetDefaultInstance());
            dm.ProgressChanged += dm_ProgressChanged;
            dm.TableUpdated += dm_TableUpdated;
            dm.TableUpdating += dm_TableUpdating;
            try
            {
                if (tbls.Contains("Owner"))
                {
                    // isNewer is recomputed only when Owner is listed; otherwise the MatchCodes
                    // predicate uses whatever value isNewer already held.
                    isNewer = IsCatNewer(WTDPCat, WTDP);

                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(424/*Owner*/, "Owner")));
                    // An Owner row matches on its primary key only when its Nr equals
                    // selectedOwnerNr; rows with no key match are picked by NotMatchPrimaryKey.
                    dm.ImportTable("Owner", CatalogProperties.Owner_UpdateFields, CatalogProperties.Owner_InsertFields, "", "",
                        new DataMigration.MatchDataRows(MatchPrimaryKeyAndSelectedNrOnly), new DataMigration.MatchDataRows(DataMigration.NotMatchPrimaryKey), "Nr");
                    log.Debug("=================== Owners imported for {0}ms", WTDebug.MarkLap(false));
                }
                progressPrimary.PerformStep(1);

                if (tbls.Contains("MatchCodes"))
                {
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(425/*MatchCodes*/, "MatchCodes")));
                    // The filter takes the selected owner's rows plus those with OwnerNr 1, e.g.
                    // "(OwnerNr=5 OR OwnerNr=1)" for owner 5; the predicate then accepts OwnerNr 1
                    // rows only when isNewer is true.
                    dm.ImportTable("MatchCodes", CatalogProperties.MatchCodes_UpdateFields, CatalogProperties.MatchCodes_InsertFields, "", "",
                        new DataMigration.MatchDataRows(MatchPrimaryKeyAnd_SelectedOwnerOrNewerDatos), new DataMigration.MatchDataRows(DataMigration.NotMatchPrimaryKey), groups_keyFieldName, string.Format("(OwnerNr={0} OR OwnerNr=1)", selectedOwnerNr));
                    log.Debug("=================== MatchCodes imported for {0}ms", WTDebug.MarkLap(false));
                }
                progressPrimary.PerformStep(1);

                if (tbls.Contains(groups_tblName))
                {
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(426/*Groups*/, groups_tblName)));

                    // Both predicates are NoCheck because UpdateGroupsTable, passed as the last
                    // argument, finds, updates and inserts the group rows itself.
                    dm.ImportTable(groups_tblName, CatalogProperties.Groups_UpdateFields_MSSQL, CatalogProperties.Groups_InsertFields_MSSQL, "", "",
                        new DataMigration.MatchDataRows(DataMigration.NoCheck), new DataMigration.MatchDataRows(DataMigration.NoCheck), groups_keyFieldName,
                        string.Format("(OwnerNr={0})", selectedOwnerNr), "", UpdateGroupsTable);
                    log.Debug("=================== Groups imported for {0}ms, finishing", WTDebug.MarkLap(false));
                }
                progressPrimary.PerformStep(1);

                if (tbls.Contains("PartPics"))
                {
                    // determine maximum blob size to calculate max. batchsize
                    ulong maxBlobSize = 700; // reserve approx. 700bytes per row
                    ulong minChunkSize = 0;
                    try
                    {
                        minChunkSize = WTDP.GetMaxSumBLOBSizePerRecord("PartPics") + maxBlobSize;
                    }
                    catch { minChunkSize = 1000000; }
                    // The cast to int happens before the shift, so the quotient is halved:
                    // 2,000,000,000 / 1,000,700 gives 1998, shifted to 999. If the BLOB size query
                    // throws, the chunk size falls back to 1,000,000.
                    int batchSize = (int)((WTSystem.GetAvailableMemory()) / minChunkSize) >> 1;

                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(428/*Pictures*/, "Pictures")));
                    // First pass: existing pictures of the selected owner are matched by key and
                    // given the PartPics update fields.
                    dm.ImportTable("PartPics", CatalogProperties.PartPics_UpdateFields, "", "", "",
                        new DataMigration.MatchDataRows(MatchPrimaryKeyAndSelectedOwnerOnly), new DataMigration.MatchDataRows(DataMigration.NotMatchPrimaryKey), groups_keyFieldName, string.Format("(OwnerNr={0})", selectedOwnerNr), "", null, batchSize);
                    progressPrimary.PerformStep(1);
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(429/*New Datos Pictures*/, "New Datos Pictures")));
                    // Second pass uses no field lists and an insert query from
                    // PartPics_DatosPartPics_InsertQuery_MSSQL. Formatting it with "{0}" as the
                    // first argument puts that placeholder back into the result for a later
                    // format, while selectedOwnerNr fills the second.
                    dm.ImportTable("PartPics", "", "", "", "",
                        new DataMigration.MatchDataRows(DataMigration.DisableOperation), new DataMigration.MatchDataRows(DataMigration.NotMatchPrimaryKey), groups_keyFieldName, "", string.Format(CatalogProperties.PartPics_DatosPartPics_InsertQuery_MSSQL, "{0}", selectedOwnerNr), null, batchSize);
                    log.Debug("=================== PartPics imported for {0}ms", WTDebug.MarkLap(false));
                }
                progressPrimary.PerformStep(1);

                // Masks are imported only for owner 1; for any other owner this stage does nothing
                // but still counts its step. MasksSub is imported only together with Masks.
                if (tbls.Contains("Masks"))
                {
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(435/*Masks*/, "Masks")));
                    // store mask, user and machine - if Masks are newly added or replaced
                    if (selectedOwnerNr == 1)
                        InsertMasks(dm, tbls.Contains("MasksSub"));
                    log.Debug("=================== Masks/MasksSub imported for {0}ms", WTDebug.MarkLap(false));
                }
                progressPrimary.PerformStep(1);

                if (tbls.Contains("Parts"))
                {
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(427/*Components*/, "Components")));
                    // UID values are carried over only when the ini key TransferUID reads "1" and
                    // CatPartsHasUIDData returns true; otherwise UID stays in both exclusion
                    // lists.
                    if (WTApplication.IniFile.ReadValue("TransferUID", "0").Equals("1") && CatPartsHasUIDData())
                        InsertParts(dm, true);
                    else InsertParts(dm, false);
                    log.Debug("=================== Parts imported for {0}ms", WTDebug.MarkLap(false));
                }
                progressPrimary.PerformStep(1);
            }
            catch (Exception ex)
            {
                // The exception is written to the console and thrown again; the finally block
                // still unsubscribes the handlers and stops the watch.
                WTDebug.Exception2Console(ex);
                throw ex;
            }
            finally
            {
                dm.ProgressChanged -= dm_ProgressChanged;
                dm.TableUpdated -= dm_TableUpdated;
                dm.TableUpdating -= dm_TableUpdating;
                log.Debug("=================== Catalog import finished for {0}ms", WTDebug.StopWatch(false));
            }
        }

        /// <summary>
        /// Each table restarts the secondary indicator at 100 steps, with lastPS at 0.
        /// </summary>
        void dm_TableUpdating(object sender, TableUpdateEventArgs e)
        {
            progressSecondary.Init(100);
            lastPS = 0;
        }

        /// <summary>
        /// Tops the bar up to 100 whatever the last report was; e.g. after 85 it steps 15.
        /// </summary>
        void dm_TableUpdated(object sender, TableUpdateEventArgs e)
        {
            progressSecondary.PerformStep(100 - lastPS);
            lastPS = 100;
        }

        /// <summary>
        /// Turns an absolute percentage into a delta: a report of 40 after 25 steps by 15, and a
        /// repeated value is skipped.
        /// </summary>
        void dm_ProgressChanged(object sender, ValueEventArgs<int> e)
        {
            if (lastPS != e.Value)
            {
                progressSecondary.PerformStep(e.Value - lastPS);
                lastPS = e.Value;
            }
        }

        /// <summary>
        /// Masks rows are matched by primary key with a null second predicate, while MasksSub also
        /// gets NotMatchPrimaryKey. The return value is the sum of both tables' counts.
        /// </summary>
        private ulong InsertMasks(DataMigration dm, bool importMasksSub)
        {
            ulong records = 0;
            records = dm.ImportTable("Masks", "", "",
                        MaskUserFields(RequestUserIfAddAndReplaceMasks()), "", new DataMigration.MatchDataRows(DataMigration.MatchPrimaryKey), null, "Nr");
            if (importMasksSub)
                records += dm.ImportTable("MasksSub", "", "",
                CatalogProperties.MasksSub_Update_ExcludeFields, "", new DataMigration.MatchDataRows(DataMigration.MatchPrimaryKey), new DataMigration.MatchDataRows(DataMigration.NotMatchPrimaryKey), "Nr");
            return records;

        }

        /// <summary>
        /// When dontExcludeUIDField is set, RemoveFieldExclusion takes "UID" out of both the update
        /// and the insert exclusion lists; rows match on key and the selected owner.
        /// </summary>
        private void InsertParts(DataMigration dm, bool dontExcludeUIDField)
        {
            string update_exclude_fields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Update_ExcludeFields, "UID") : CatalogProperties.Parts_Update_ExcludeFields;
            string insert_exclude_fields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Insert_ExcludeFields, "UID") : CatalogProperties.Parts_Insert_ExcludeFields;
            dm.ImportTable("Parts", "", "", update_exclude_fields, insert_exclude_fields,
                new DataMigration.MatchDataRows(MatchPrimaryKeyAndSelectedOwnerOnly), null, groups_keyFieldName, string.Format("(OwnerNr={0})", selectedOwnerNr));
        }

        /// <summary>
        /// Update Groups Table
        /// </summary>
        internal static ulong UpdateGroupsTable(DbDataAdapter da, DataTable src, DataTable dst, List<string> uFields, List<string> iFields, DataMigration.MatchDataRows tobeUpdated, DataMigration.MatchDataRows tobeInserted = null)
        {
            // The queue is rebuilt on every call from what Group.GetAllAvailablePositions reports,
            // taking each item's Value.
            availableUpperPositions = new Queue<int>(Group.GetAllAvailablePositions(null, false, null).Select(intw => intw.Value));
            ulong records = 0;
            try
            {
                // set group positions for upper groups
                DataView dv = src.AsDataView();
                // Only top-level groups start a walk; InsertGroupLevel reaches children by
                // recursion, so each parent is handled before its children.
                dv.RowFilter = "GroupID IS NULL";
                foreach (DataRowView drv in dv)
                {
                    records += InsertGroupLevel(da, drv.Row, src, dst, uFields, iFields, tobeUpdated, tobeInserted);
                }
            }
            finally
            {
                // Being in finally, this runs even when a Dequeue or a database write throws.
                Group.GetAllAvailablePositions(null, true, null); // make sure cached positions are deleted
            }

            return records;
        }

        internal static bool IsUpperGroup(DataRow dr)
        {
            return dr["GroupID"] == DBNull.Value;
        }

        /// <summary>
        /// dst.Rows.Find looks up the source row's first column and needs a primary key on dst,
        /// throwing MissingPrimaryKeyException without one. The child view selects source rows
        /// whose GroupID equals that value, e.g. "GroupID=12" for group 12. The count adds one per
        /// changed or inserted row, summed over the subtree.
        /// </summary>
        internal static ulong InsertGroupLevel(DbDataAdapter da, DataRow srcDr, DataTable src, DataTable dst, List<string> uFields, List<string> iFields, DataMigration.MatchDataRows tobeUpdated, DataMigration.MatchDataRows tobeInserted = null)
        {
            ulong records = 0;
            var dstDr = dst.Rows.Find(srcDr[0]);
            DataView dv = src.AsDataView();
            dv.RowFilter = string.Format("GroupID={0}", srcDr[0]);

            // write values in src dataTable to dst dataTable
            if (dstDr != null)
            {
                // the group is already present in the target catalog
                if (IsUpperGroup(srcDr))
                {
                    if (IsUpperGroup(dstDr))
                    {
                        srcDr["Pos"] = dstDr["Pos"]; // take over the position of the destination group, when it's an upper group both times
                    } else
                    {
                        srcDr["Pos"] = availableUpperPositions.Dequeue(); // take position from the cache
                    }
                }
                if (DataMigration.UpdateRow(srcDr, dstDr, uFields))
                {
                    records++;
                }
            }
            else
            {
                if (IsUpperGroup(srcDr))
                {
                    srcDr["Pos"] = availableUpperPositions.Dequeue(); // take position from the cache
                }
                DataMigration.InsertRow(srcDr, iFields, dst);
                records++;

                // write the inserted row to the database before continuing
                da.Update(new DataRow[] { dst.Rows[dst.Rows.Count - 1] });

                // RemoveAt takes the just-written last row out of the in-memory table without
                // marking it Deleted, so no delete is sent for it and later Find calls do not see
                // it.
                dst.Rows.RemoveAt(dst.Rows.Count - 1);
            }

            // call recursively on each childgroup
            foreach (DataRowView drv in dv)
            {
                records += InsertGroupLevel(da, drv.Row, src, dst, uFields, iFields, tobeUpdated, tobeInserted);
            }
            return records;
        }

        #region Match Data Rows
        /// <summary>
        /// Keys must match and the source OwnerNr must equal selectedOwnerNr; the non-short-circuit
        /// &amp; runs the OwnerNr conversion even when the keys differ.
        /// </summary>
        public bool MatchPrimaryKeyAndSelectedOwnerOnly(DataRow srcDataRow, DataRow dstDataRow)
        {
            return DataMigration.MatchPrimaryKey(srcDataRow, dstDataRow) &
                Convert.ToInt32(srcDataRow["OwnerNr"]).Equals(selectedOwnerNr);
        }

        /// <summary>
        /// With selectedOwnerNr 5, a key-matched row with OwnerNr 5 always matches, and one with
        /// OwnerNr 1 matches only when isNewer is true.
        /// </summary>
        public bool MatchPrimaryKeyAnd_SelectedOwnerOrNewerDatos(DataRow srcDataRow, DataRow dstDataRow)
        {
            return DataMigration.MatchPrimaryKey(srcDataRow, dstDataRow) &
                (Convert.ToInt32(srcDataRow["OwnerNr"]).Equals(selectedOwnerNr) | (isNewer && Convert.ToInt32(srcDataRow["OwnerNr"]).Equals(1)));
        }

        //for Owner
        public bool MatchPrimaryKeyAndSelectedNrOnly(DataRow srcDataRow, DataRow dstDataRow)
        {
            // Owner rows are compared on their own Nr column rather than on OwnerNr.
            return DataMigration.MatchPrimaryKey(srcDataRow, dstDataRow) &
                Convert.ToInt32(srcDataRow["Nr"]).Equals(selectedOwnerNr);
        }
        #endregion Match Data Rows
    }
}
