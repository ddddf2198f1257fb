/*
 * Copies catalog tables from WTDPCat into the target provider WTDP for one selected owner, through
 * a DataMigration instance that ImportTables creates for each run. ImportTables goes through a
 * fixed order of stages and imports only the tables named in its list. The primary progress bar
 * takes one step per stage. DataMigration's events drive the secondary bar through the shared
 * lastPS counter. Groups are not copied row by row by DataMigration but handed to
 * UpdateGroupsTable, which walks the group tree from its top rows down and takes top-level
 * positions from a static queue. The match methods decide which existing rows may be updated,
 * judged by owner number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using GalviDex.ZendaVia.WTEntities;
using GalviDex.ZendaVia.Dorriria;
using GalviDex.ZendaVia.Config;
using GalviDex.Base;

using System.Collections;
using System.Data.SqlClient;

namespace GalviDex.ZendaVia.Catalog
{
    public class CatalogMSSQLTarget : Catalog
    {
        /// <summary>
        /// One logger per declaring type, used for the timing lines written after each table.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Backing store of the WTDP override; DataMigration receives this target as its second
        /// provider.
        /// </summary>
        private WTDataProvider _WTDP;
        /// <summary>
        /// The selected LanriNor target data provider
        /// </summary>
        protected override WTDataProvider WTDP
        {
            get
            {
                return _WTDP;
            }
            set
            {
                _WTDP = value;
            }

        }

        /// <summary>
        /// All parameters are optional; the target provider is stored first, then the progress
        /// indicators, owner number and batch flag go on to Initialize.
        /// </summary>
        public CatalogMSSQLTarget(WTDataProvider wtdp = null, IProgressIndicator progressIndicator = null, IProgressIndicator progressIndicatorSecondary = null, int _selectedOwnerNr = 0, bool batchMode = false)
        {
            WTDP = wtdp;

            Initialize(progressIndicator, progressIndicatorSecondary, _selectedOwnerNr, batchMode);
        }

        /// <summary>
        /// Imports the listed tables in a fixed order, whatever the order of tbls; stages whose
        /// table is not listed are skipped, but on success each stage still advances the primary
        /// bar so it reaches its total.
        /// </summary>
        protected internal override void ImportTables(List<string> tbls)
        {
            WTDebug.StartWatch(GetType());

            // The wait cursor is set here and is not reset by this method.
            Cursor.Current = Cursors.WaitCursor;

            progressPrimary.Show();
            // The steps below are taken whether or not their tables are listed: ten, counting
            // initialization, and one more for the second PartPics pass.
            progressPrimary.Init(tbls.Contains("PartPics") ? 11 : 10);
            progressPrimary.SetText(WTL.GetMsgSafe(420, "Initialization"));
            progressPrimary.PerformStep(1);
            WTDebug.MarkLap();

            log.Debug("=================== Starting import");

            // The source is the catalog provider WTDPCat and the destination is WTDP; the three
            // handlers feed the secondary bar and are detached in the finally block.
            DataMigration dm = new DataMigration(WTDPCat, WTDP, WTLanguage.GetDefaultInstance());
            dm.ProgressChanged += dm_ProgressChanged;
            dm.TableUpdated += dm_TableUpdated;
            dm.TableUpdating += dm_TableUpdating;

            try
            {
                // Master structure import

                // Owner
                if (tbls.Contains("Owner"))
                {
                    // isNewer is refreshed only when Owner is imported; otherwise the value it
                    // already held applies to the MatchCodes match below.
                    isNewer = IsCatNewer(WTDPCat, WTDP);
                    // MatchPrimaryKeyAndSelectedNrOnly limits matched Owner rows to the one whose
                    // Nr is the selected owner number.
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(424, "Owner")));
                    // update and insert because owner number is entered
                    dm.ImportTable("Owner", CatalogProperties.Owner_UpdateFields, CatalogProperties.Owner_InsertFields, "", "", MatchPrimaryKeyAndSelectedNrOnly, DataMigration.NotMatchPrimaryKey, "Nr", "", "", null, 50000);
                    log.Debug($"=================== Owners imported for {WTDebug.MarkLap()}ms");
                }
                progressPrimary.PerformStep(1);
                // MatchCodes
                if (tbls.Contains("MatchCodes"))
                {
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(425, "MatchCodes")));
                    // With selectedOwnerNr 5 the filter reads (OwnerNr=5 OR OwnerNr=1), so codes
                    // of owner 5 and of owner 1 are read; owner 1 rows can update existing ones
                    // only while isNewer is true.
                    dm.ImportTable("MatchCodes", CatalogProperties.MatchCodes_UpdateFields, CatalogProperties.MatchCodes_InsertFields, "", "", MatchPrimaryKeyAnd_SelectedOwnerOrNewerGalviDex, DataMigration.NotMatchPrimaryKey, groups_keyFieldName, string.Format("(OwnerNr={0} OR OwnerNr=1)", selectedOwnerNr), "", null, 50000);
                    log.Debug($"=================== MatchCodes imported for {WTDebug.MarkLap()}ms");
                }

                progressPrimary.PerformStep(1);
                // MatGroups1
                if (tbls.Contains("MatGroups1") && selectedOwnerNr == 1)
                {
                    // The material tables are nested: MatGroups2 is looked at only when MatGroups1
                    // ran, MatClasses only after MatGroups2, and all of them only for owner 1.
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(999, "MatGroups1")));
                    dm.ImportTable("MatGroups1", CatalogProperties.MatGroups1_UpdateFields, "", "", "", DataMigration.MatchPrimaryKey, DataMigration.NotMatchPrimaryKey, "Nr", "", "", null, 50000);
                    log.Debug($"=================== MatGroups1 imported for {WTDebug.MarkLap()}ms");

                    if (tbls.Contains("MatGroups2"))
                    {
                        progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(999, "MatGroups2")));
                        dm.ImportTable("MatGroups2", CatalogProperties.MatGroups2_UpdateFields, "", "", "", DataMigration.MatchPrimaryKey, DataMigration.NotMatchPrimaryKey, "Nr", "", "", null, 50000);
                        log.Debug($"=================== MatGroups2 imported for {WTDebug.MarkLap()}ms");

                        if (tbls.Contains("MatClasses"))
                        {
                            progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(999, "MatClasses")));
                            dm.ImportTable("MatClasses", CatalogProperties.MatClasses_UpdateFields, "", "", "", DataMigration.MatchPrimaryKey, DataMigration.NotMatchPrimaryKey, "Nr", "", "", null, 50000);
                            log.Debug($"=================== MatClasses imported for {WTDebug.MarkLap()}ms");

                        }
                    }
                }

                // Two stages with no import of their own here, still counted in the total of ten.
                progressPrimary.PerformStep(1);
                progressPrimary.PerformStep(1);

                // Groups
                progressPrimary.PerformStep(1);
                if (tbls.Contains(groups_tblName))
                {
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(426, groups_tblName)));
                    // Both predicates are NoCheck because UpdateGroupsTable finds existing rows
                    // itself by primary key; only the selected owner's groups are read.
                    dm.ImportTable(groups_tblName, CatalogProperties.Groups_UpdateFields_MSSQL, CatalogProperties.Groups_InsertFields_MSSQL, "", "", DataMigration.NoCheck, DataMigration.NoCheck, groups_keyFieldName, string.Format("(OwnerNr={0})", selectedOwnerNr), "", UpdateGroupsTable, 50000);
                    log.Debug($"=================== Groups imported for {WTDebug.MarkLap()}ms");
                }



                // Pictures
                progressPrimary.PerformStep(1);
                if (tbls.Contains("PartPics"))
                {
                    ulong maxRecordDataLength = 0;
                    // If the longest PartPics record cannot be measured, 1,000,000 is assumed.
                    try { maxRecordDataLength = WTDP.GetMaxRecordDataLength("PartPics"); } catch { maxRecordDataLength = 1000000; }

                    // Rows per cycle are sized from free memory: with 400,000,000 available and a
                    // longest record of 1,000,000 this gives 400 / 2 = 200, in place of the 50000
                    // used for the other tables.
                    var recordsPerCycle = (int)(WTSystem.GetAvailableMemory() / maxRecordDataLength) / 2;

                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(428, "Pictures")));
                    // First pass: only the selected owner's pictures are read, and rows with
                    // matching keys are updated.
                    dm.ImportTable("PartPics", CatalogProperties.PartPics_UpdateFields, "", "", "", MatchPrimaryKeyAndSelectedOwnerOnly, DataMigration.NotMatchPrimaryKey, groups_keyFieldName, string.Format("(OwnerNr={0})", selectedOwnerNr), "", null, recordsPerCycle);

                    progressPrimary.PerformStep(1);
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(429, "New LanriNor AG Pictures")));
                    // The second pass never updates (DisableOperation) and reads through an insert
                    // query instead of a filter; Format leaves a literal {0} placeholder in the
                    // query and puts the owner number into {1}.
                    dm.ImportTable("PartPics", "", "", "", "", DataMigration.DisableOperation, DataMigration.NotMatchPrimaryKey, groups_keyFieldName, "", string.Format(CatalogProperties.PartPics_GalviDexPartPics_InsertQuery_MSSQL, "{0}", selectedOwnerNr), null, recordsPerCycle);
                    log.Debug($"=================== PartPics imported for {WTDebug.MarkLap()}ms");
                }



                // Masks and subfunctions
                progressPrimary.PerformStep(1);
                if (tbls.Contains("Masks"))
                {
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(435, "Masks")));
                    if (selectedOwnerNr == 1)  // do not allow Masks on WTA-up and customers DB
                    {
                        // MasksSub is imported only when it is listed as well, and only inside
                        // this owner 1 branch.
                        InsertMasks(dm, tbls.Contains("MasksSub"));
                    }
                    log.Debug($"=================== Masks/MasksSub imported for {WTDebug.MarkLap()}ms");
                }


                // Components         
                progressPrimary.PerformStep(1);
                if (tbls.Contains("Parts"))
                {
                    progressPrimary.SetText(string.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(427, "Components")));
                    // Because of &&, the question is asked only when the catalog parts carry UID
                    // data; a Yes keeps UID among the copied fields.
                    if (CatPartsHasUIDData() && WTForms.ShowYesNoMessageBox(WTL.GetMsgSafe(48, "Should admin numbers get imported / updated?")) == DialogResult.Yes)
                    {
                        InsertParts(dm, true);
                    }
                    else
                    {
                        InsertParts(dm, false);
                    }
                    log.Debug($"=================== Parts imported for {WTDebug.MarkLap()}ms");
                }
                progressPrimary.PerformStep(1);
            }
            catch (Exception ex)
            {
                WTDebug.Exception2Console(ex);
                // The exception is written to the console and rethrown with throw;, so callers
                // still see the original stack trace.
                throw;
            }
            finally
            {
                // The handlers are removed on success and on failure alike, and the total elapsed
                // time is logged.
                dm.ProgressChanged -= dm_ProgressChanged;
                dm.TableUpdated -= dm_TableUpdated;
                dm.TableUpdating -= dm_TableUpdating;
                log.Debug($"=================== Catalog import finished for {WTDebug.StopWatch()}ms");
            }

        }
        /// <summary>
        /// Each table restarts the secondary bar at 0 of 100.
        /// </summary>
        private void dm_TableUpdating(object sender, TableUpdateEventArgs e)
        {
            progressSecondary.Init(100);
            lastPS = 0;
        }
        private void dm_TableUpdated(object sender, TableUpdateEventArgs e)
        {
            // Completes the bar with what is left up to 100; the next table starts again from 0.
            progressSecondary.PerformStep(100 - lastPS);
            lastPS = 100;
        }
        /// <summary>
        /// Holds the percentage already shown, so the bar is stepped by differences.
        /// </summary>
        int lastPS;
        /// <summary>
        /// Turns DataMigration's absolute percentages into increments: reports of 30 and then 70
        /// step the bar by 30 and 40, a repeated 70 is ignored, and TableUpdated then adds the last
        /// 30.
        /// </summary>
        private void dm_ProgressChanged(object sender, ValueEventArgs<int> e)
        {
            if (lastPS != e.Value)
            {
                progressSecondary.PerformStep(e.Value - lastPS);
                lastPS = e.Value;
            }

        }



        /// <summary>
        /// Inserts masks from LanriNor catalog into LanriNor-TARGETDB
        /// </summary>
        /// <param name="importMasksSub">Decides if MasksSub table will get imported</param>
        /// <returns>Returns the amount of rows imported</returns>
        private ulong InsertMasks(DataMigration dm, bool importMasksSub)
        {
            ulong rowsDone = 0;
            // Masks rows with a matching primary key are updated; the fields excluded from update
            // come from MaskUserFields, given the user's answer to
            // RequestUserIfAddAndReplaceMasks, and unlike MasksSub no second predicate is passed.
            rowsDone = dm.ImportTable("Masks", "", "", MaskUserFields(RequestUserIfAddAndReplaceMasks()), "", DataMigration.MatchPrimaryKey, null, "Nr", "", "", null, 50000);
            if (importMasksSub)
            {
                rowsDone += dm.ImportTable("MasksSub", "", "", CatalogProperties.MasksSub_Update_ExcludeFields, "", DataMigration.MatchPrimaryKey, DataMigration.NotMatchPrimaryKey, "Nr", "", "", null, 50000);
            }
            return rowsDone;
        }

        private void InsertParts(DataMigration dm, bool dontExcludeUIDField)
        {
            // With dontExcludeUIDField true, UID is removed from both exclusion lists so admin
            // numbers are copied on update and on insert; otherwise the stock lists apply.
            string partsUpdateExcludeFields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Update_ExcludeFields, "UID") : CatalogProperties.Parts_Update_ExcludeFields;
            string partsInsertExcludeFields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Insert_ExcludeFields, "UID") : CatalogProperties.Parts_Insert_ExcludeFields;
            dm.ImportTable("Parts", "", "", partsUpdateExcludeFields, partsInsertExcludeFields, MatchPrimaryKeyAndSelectedOwnerOnly, null, groups_keyFieldName, string.Format("(OwnerNr={0})", selectedOwnerNr), "", null, 50000);
        }

        /// <summary>
        /// Free top-level positions, filled by UpdateGroupsTable and taken by InsertGroupLevel;
        /// being static, the queue is shared by all instances.
        /// </summary>
        static internal Queue<int> availableUpperPositions = null;

        /// <summary>
        /// Import Groups
        /// </summary>
        static internal ulong UpdateGroupsTable(System.Data.Common.DbDataAdapter da, System.Data.DataTable src, System.Data.DataTable dst, List<string> uFields, List<string> iFields, DataMigration.MatchDataRows tobeUpdated, DataMigration.MatchDataRows tobeInserted = null)
        {
            // Get available positions of upper groups that user can access.
            List<TypeWrapper<int>> list = Group.GetAllAvailablePositions();
            // The queue keeps the order in which GetAllAvailablePositions returns the positions,
            // and each top-level group that needs a position takes the next one.
            availableUpperPositions = new Queue<int>(list.Select(intw => intw.Value));

            ulong rowsDone = 0;
            try
            {
                var drvSrc = src.AsDataView();
                // Only top-level rows (null GroupID) start the walk; their descendants are reached
                // by recursion.
                drvSrc.RowFilter = "GroupID IS NULL";
                foreach (DataRowView drvSrcRow in drvSrc)
                {   // for each upper level row
                    rowsDone += InsertGroupLevel(da, drvSrcRow.Row, src, dst, uFields, iFields, tobeUpdated, tobeInserted);
                }
            }
            finally
            {
                Group.GetAllAvailablePositions(null, true);
            }
            return rowsDone;
        }

        /// <summary>
        /// A group is top-level only when GroupID is DBNull; any stored value, 0 included, makes it
        /// a subgroup.
        /// </summary>
        static internal bool IsUpperGroup(DataRow dr)
        {
            return dr["GroupID"]== DBNull.Value;
        }

        /// <summary>
        /// Writes one source group and then, depth first, every group whose GroupID points at it,
        /// so a parent is handled before its children; returns how many rows were inserted or
        /// changed.
        /// </summary>
        static internal ulong InsertGroupLevel(System.Data.Common.DbDataAdapter da, DataRow srcDr, System.Data.DataTable src, System.Data.DataTable dst, List<string> uFields, List<string> iFields, DataMigration.MatchDataRows tobeUpdated, DataMigration.MatchDataRows tobeInserted = null)
        {
            ulong rowsImported = 0;
            // Looks up the target row by the source row's first column, so dst needs a primary key
            // for Find to work.
            DataRow dr = dst.Rows.Find(srcDr[0]);
            var srcDrv = src.AsDataView();
            // Children are selected by their GroupID equal to this row's key, e.g. key 12 gives
            // GroupID=12.
            srcDrv.RowFilter = $"GroupID={srcDr[0]}";

            if (dr != null)  // For the case the Group exists, update it
            {
                {
                    if (IsUpperGroup(srcDr))
                    {
                        // An existing top-level group keeps its target position; a target subgroup
                        // that is top-level in the source takes the next free position, and an
                        // empty queue makes Dequeue throw.
                        if (IsUpperGroup(dr))
                        {
                            srcDr["Pos"] = dr["Pos"];
                        }
                        else
                        {
                            srcDr["Pos"] = availableUpperPositions.Dequeue();
                        }
                    }
                    // The row is counted only when UpdateRow returns true.
                    if (DataMigration.UpdateRow(srcDr, dr, uFields))
                    {
                        rowsImported++;
                    }
                }
            }
            else // If Group doesn't exist, insert it
            {
                {
                    if (IsUpperGroup(srcDr))
                    {
                        // A new top-level group always takes a fresh position; subgroups keep
                        // their source Pos.
                        srcDr["Pos"] = availableUpperPositions.Dequeue();
                    }
                    DataMigration.InsertRow(srcDr, iFields, dst);
                    rowsImported++;

                    // The new row is written to the database at once and then removed from the
                    // in-memory table without being marked for deletion, so dst does not grow
                    // during the walk.
                    da.Update(new[] { dst.Rows[dst.Rows.Count - 1] });
                    dst.Rows.RemoveAt(dst.Rows.Count - 1);
                }

            }

            foreach (DataRowView drvSrcRow in srcDrv)
            {   // for each level under current
                rowsImported += InsertGroupLevel(da, drvSrcRow.Row, src, dst, uFields, iFields, tobeUpdated, tobeInserted);
            }
            return rowsImported;
        }

        /// <summary>
        /// True when the keys match and the source OwnerNr is the selected owner; &amp; evaluates
        /// both sides, so OwnerNr is converted even when the keys differ.
        /// </summary>
        public bool MatchPrimaryKeyAndSelectedOwnerOnly(DataRow srcDataRow, DataRow dstDataRow)
        {
            return DataMigration.MatchPrimaryKey(srcDataRow, dstDataRow) & Convert.ToInt32(srcDataRow["OwnerNr"]).Equals(selectedOwnerNr);
        }

        /// <summary>
        /// Also accepts owner 1 rows while isNewer is true: with selected owner 5, a row of owner 1
        /// with a matching key counts only if isNewer is true, while a row of owner 5 with a
        /// matching key always counts.
        /// </summary>
        public bool MatchPrimaryKeyAnd_SelectedOwnerOrNewerGalviDex(DataRow srcDataRow, DataRow dstDataRow)
        {
            return DataMigration.MatchPrimaryKey(srcDataRow, dstDataRow) & (Convert.ToInt32(srcDataRow["OwnerNr"]).Equals(selectedOwnerNr) | (isNewer && Convert.ToInt32(srcDataRow["OwnerNr"]).Equals(1)));
        }

        /// <summary>
        /// Compares the row's own Nr instead of OwnerNr, as needed for the Owner table, whose Nr is
        /// the owner number.
        /// </summary>
        public bool MatchPrimaryKeyAndSelectedNrOnly(DataRow srcDataRow, DataRow dstDataRow)
        {
            return (DataMigration.MatchPrimaryKey(srcDataRow, dstDataRow) & Convert.ToInt32(srcDataRow["Nr"]).Equals(selectedOwnerNr));
        }
    }
}
