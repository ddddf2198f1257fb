/*
 * Tests the database entities, each against a fresh SampleDatabase. Rows are adjusted with Execute
 * before Open returns a WTDataProvider. Entities are then built with a key and filled, inserted or
 * copied between databases, and their properties or the stored rows are compared with expected
 * values. Two tests write the process-wide singletons AppUserSelections and TempSettings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using GalviDex.Base;
using GalviDex.ZendaVia.WTEntities;
using Xunit;

namespace GalviDex.Tests
{
    public class EntityTests
    {
        [Theory]
        [InlineData(6)]
        [InlineData(5)]
        public void ToolLoadsWithTheCutDataClassesOfItsDatabaseVersion(int mainVersion)
        {
            SampleDatabase db = new SampleDatabase();
            // With no WHERE clause every WTData row gets the version under test, so one sample
            // serves both the version 5 and the version 6 case.
            db.Execute("UPDATE WTData SET MainVersion = " + mainVersion);
            Tool tool = new Tool(db.Open(), 1);
            tool.FillData(false);
            Assert.Equal("End mill D10 in shrink chuck", tool.Descript);
            Assert.Equal(1, tool.TNumber);
            Assert.Equal(10f, tool.DMC);
            Assert.Equal(1, tool.CoolentType);
            Assert.False(tool.Changed);
            // From version 6 on, the tool's cut data are read from CutDataList10, cast to CutData
            // so both cases share the checks below; before version 6, CutDataList holds them.
            List<CutData> cutData = mainVersion >= 6 ? tool.CutDataList10.Cast<CutData>().ToList() : tool.CutDataList;
            Assert.Equal(new long[] { 1, 2, 3 }, cutData.Select(cd => cd.Nr));
            Assert.All(cutData, cd => Assert.IsType(mainVersion >= 6 ? typeof(ToolCutData10) : typeof(ToolCutData), cd));
            Assert.Equal("Emulsion", cutData[0].CoolentTypeName);
            Assert.Equal("Steel", cutData[0].MatDescription);
            Assert.Equal(3000, cutData[0].S);
            if (mainVersion >= 6)
                Assert.Equal(new[] { "Roughing", "Finishing", "Unspecified" }, tool.CutDataList10.Select(cd => cd.TypeOfCutName));
        }

        [Fact]
        public void LoadingAMissingRecordThrowsUnlessQuiet()
        {
            WTDataProvider wtdp = new SampleDatabase().Open();
            // Tool 99 has no row. A non-quiet fill throws WTRecordNotFoundException, while a quiet
            // fill returns and leaves the properties unset, so Descript stays null.
            Assert.Throws<WTRecordNotFoundException>(() => new Tool(wtdp, 99).FillData(false));
            Tool tool = new Tool(wtdp, 99);
            tool.FillData(true);
            Assert.Null(tool.Descript);
        }

        [Fact]
        public void EntitiesLoadTheirOwnRows()
        {
            SampleDatabase db = new SampleDatabase();
            db.Execute("INSERT INTO OwnerPrices (Nr, PriceDate, [Currency], Description) VALUES (2, '2024-03-01 00:00:00', 'EUR', 'Spring prices')");
            db.Execute("INSERT INTO Jobs (ID, OrderNo, Qty) VALUES (1, 'A-100', 5)");
            WTDataProvider wtdp = db.Open();
            CAM cam = new CAM(wtdp, 3);
            Assert.Equal(new object[] { "OtherCAM", "/XY", true }, new object[] { cam.Name, cam.Tag, cam.Visible });
            OwnersPricesDefinitionExt prices = new OwnersPricesDefinitionExt(wtdp, 2);
            prices.FillData(false);
            Assert.Equal(new object[] { "Spring prices", "EUR" }, new object[] { prices.Description, prices.Currency });
            // Job takes its key through the ID property instead of the constructor; the inserted
            // row sets no NCFolderName, and it loads as null.
            Job job = new Job(wtdp) { ID = 1 };
            job.FillData(false);
            Assert.Equal("A-100", job.OrderNo);
            Assert.Null(job.NCFolderName);
        }

        [Fact]
        public void InsertsGiveTheNewKeyAndADefaultName()
        {
            WTDataProvider wtdp = new SampleDatabase().Open();
            // The owner is built with key 0, and DBInsert returns the key the database gave it,
            // here 5, under which the OName is then found.
            long ownerNr = new Owner(wtdp, 0) { Description = "Fifth owner", OName = "Fifth" }.DBInsert();
            Assert.Equal(5, ownerNr);
            Assert.Equal("Fifth", wtdp.ExecuteScalar("SELECT OName FROM Owner WHERE Nr = " + ownerNr));
            // Machine has a parameterless constructor and gets its provider through WTDP; its
            // insert returns key 4 and names the machine after that key.
            Machine machine = new Machine() { WTDP = wtdp };
            Assert.Equal(4, machine.DBInsert());
            Assert.Equal("New machine type 4", machine.Name);
        }

        [Fact]
        public void EditingTheMaterialNormOfCutDataChangesItsMaterial()
        {
            WTDataProvider wtdp = new SampleDatabase().Open();
            CutData10 cutData = new CutData10(wtdp, 1);
            cutData.FillData(false);
            // Setting MatNorm1 reaches through to the Material object: the new norm value 1.0504
            // reads back as the material's StNr.
            cutData.MatNorm1 = "1.0504";
            Assert.Equal("1.0504", cutData.Material.StNr);
        }

        [Fact]
        public void CatalogUpdatesUseTheTargetDatabaseAndFreePositions()
        {
            WTDataProvider catalog = new SampleDatabase().Open();
            SampleDatabase db = new SampleDatabase();
            db.Execute("INSERT INTO Groups (ID, Nr, OwnerNr, Name1, GroupID, Pos) VALUES (65538, 2, 1, 'Drills', 65537, 1), (65539, 3, 1, 'Taps', 65537, 2)");
            db.Execute("INSERT INTO MasksSub (Nr, MaskNr, MasksSubCode) VALUES (6, 10, '01')");
            db.Execute("INSERT INTO PartPics (ID, Nr, OwnerNr, Name1) VALUES (65537, 1, 1, 'Shank')");
            WTDataProvider wtdp = db.Open();
            // Each entity is bound to the catalog and asked for its counterpart in wtdp. The rows
            // read back were inserted into db alone, so the fill reads the target database.
            Group group = (Group)new Group(catalog, 65537).GetWTDataBoundInstance(wtdp, 65538);
            group.FillData(false);
            Assert.Equal("Drills", group.Name1);
            MasksSub masksSub = (MasksSub)new MasksSub(catalog, 1).GetWTDataBoundInstance(wtdp, 6);
            masksSub.FillData(false);
            Assert.Equal("01", masksSub.MasksSubCode);
            PartPic partPic = (PartPic)new PartPic(catalog).GetWTDataBoundInstance(wtdp, 65537);
            partPic.FillData(false);
            Assert.Equal("Shank", partPic.Name1);
            // Row 65539 is another group under GroupID 65537. Its Pos is nulled before the group
            // takes its data, and the group ends at Pos 3, after positions 1 and 2 held by the two
            // groups inserted above.
            DataRow row = wtdp.OpenDataTable("SELECT * FROM Groups WHERE ID = 65539").Rows[0];
            row["Pos"] = System.DBNull.Value;
            group.ReplaceDataFromCatalog(row);
            Assert.Equal(3, group.Pos);
        }

        [Fact]
        public void LocalPathsOfAWorkstationKeepTheSharedNodeApart()
        {
            SampleDatabase db = new SampleDatabase();
            // Rows 1 and 2 share Pos 5 and the name Local: one belongs to workstation 7, the other
            // is shared with a null WorkstationId. Rows 3 and 4 are further paths of workstation
            // 7.
            db.Execute("INSERT INTO DataPaths (Nr, Pos, DPName, DataPath, WorkstationId) VALUES (1, 5, 'Local', '/ws7/', 7), " +
                "(2, 5, 'Local', '/local/', NULL), (3, 1, 'Export', '/ws7/export/', 7), (4, 2, 'Temp', '/ws7/temp/', 7)");
            WTDataProvider wtdp = db.OpenDefault();
            DataPathHelper.SetupLocalPaths(7);
            // Row 1 keeps its workstation, and the LocalUserReports node is hung under the shared
            // node Nr 2, not under the workstation's own Local row.
            Assert.Equal(7, System.Convert.ToInt32(wtdp.ExecuteScalar("SELECT WorkstationId FROM DataPaths WHERE Nr = 1")));
            Assert.Equal(2, System.Convert.ToInt32(wtdp.ExecuteScalar("SELECT UpNr FROM DataPaths WHERE DPName = 'LocalUserReports'")));
        }

        [Fact]
        public void InsertingAnAutonumberedEntityGivesItsKeyBack()
        {
            WTDataProvider wtdp = new SampleDatabase().Open();
            // Nr is left unset: the insert returns the new key 6 and also writes it into Nr.
            ToolCutData10 cutData = new ToolCutData10(wtdp) { ToolNr = 2, MatClassNr = 2, MaterialNr = 3, S = 900, F = 90, TypeOfCut = 2 };
            long nr = cutData.DBInsert();
            Assert.Equal(6, nr);
            Assert.Equal(6, cutData.Nr);
            CutData10 stored = new CutData10(wtdp, nr);
            stored.FillData(false);
            Assert.Equal(new object[] { 2, 900, 90f, 3, "Finishing" }, new object[] { stored.ToolNr, stored.S, stored.F, stored.MaterialNr, stored.TypeOfCutName });
        }

        [Fact]
        public void SettingsSingletonsKeepTheirValuesForTheProcess()
        {
            CutData10 cutData = new CutData10(new SampleDatabase().Open(), 4);
            cutData.FillData(false);
            // StoreActiveCutDataNrPT puts the cut data's Nr, 4, into the TempSettings singleton.
            // GetInstance returns the same instances on later calls, so both values read back.
            cutData.StoreActiveCutDataNrPT();
            AppUserSelections.GetInstance().SelMaterialNr = 3;
            Assert.Equal(4, TempSettings.GetInstance().ActiveCutDataNrT);
            Assert.Equal(3, AppUserSelections.GetInstance().SelMaterialNr);
        }

        [Fact]
        public void PartPicKeepsItsReferenceLengths()
        {
            SampleDatabase db = new SampleDatabase();
            db.Execute("INSERT INTO PartPics (ID, Nr, OwnerNr, Name1, Name2, DXFFullFileName, Ref1X, Ref1Z, RefLength1, RefLength2) "
                + "VALUES (65537, 1, 1, 'Insert view', '', '', 2, 3, 40, 25)");
            WTDataProvider wtdp = db.Open();
            PartPic loaded = new PartPic(wtdp, 65537);
            loaded.FillData(false);
            PartPic replaced = new PartPic(wtdp);
            // One picture is filled from the database, the other copied from the same row by
            // ReplaceDataFromCatalog; both must give the same four values as floats.
            replaced.ReplaceDataFromCatalog(wtdp.OpenDataTable("SELECT * FROM PartPics WHERE ID = {0}", 65537).Rows[0]);
            foreach (PartPic pic in new[] { loaded, replaced })
                Assert.Equal(new[] { 2f, 3f, 40f, 25f }, new[] { pic.Ref1X, pic.Ref1Z, pic.RefLength1, pic.RefLength2 });
        }

        [Fact]
        public void InsertingARevisionGivesItsKeyBack()
        {
            WTDataProvider wtdp = new SampleDatabase().Open();
            // Built with key 0; the insert returns the new ID, 2, and stores it in ID as well.
            ToolRevision revision = new ToolRevision(wtdp, 0) { ToolsNr = 2, Revision = 1, ChangeReason = "First release" };
            Assert.Equal(2, revision.DBInsert());
            Assert.Equal(2, revision.ID);
        }

        [Fact]
        public void AToolListEntryOfADeletedToolLoadsWithoutDrawing()
        {
            SampleDatabase db = new SampleDatabase();
            // The list entry keeps pointing to deleted tool 4: it still loads its ToolNr, T and
            // Pos, and Drawing stays null instead of the fill failing.
            db.Execute("DELETE FROM Tools WHERE Nr = 4");
            ToolListToolExt entry = new ToolListToolExt(db.Open(), 3);
            entry.FillData(false);
            Assert.Equal(new object[] { 4, 14, 3 }, new object[] { entry.ToolNr, entry.T, entry.Pos });
            Assert.Null(entry.Drawing);
        }

        /// <summary>
        /// A failing insert gives its connection back: its open transaction would lock the database.
        /// </summary>
        [Fact]
        public void FailingInsertsReleaseTheirConnection()
        {
            SampleDatabase db = new SampleDatabase();
            // The unique index turns a repeated Descript, as tool 1 already has, into a failed
            // insert; the owner insert is expected to fail on its OName index.
            db.Execute("CREATE UNIQUE INDEX ToolsDescript ON Tools (Descript)");
            db.Execute("CREATE UNIQUE INDEX OwnerOName ON Owner (OName)");
            WTDataProvider wtdp = db.Open();
            Tool tool = new Tool(wtdp, 0) { Descript = "End mill D10 in shrink chuck" };
            Assert.Throws<WTDataBoundException>(() => tool.DBInsert());
            Assert.Throws<WTDataBoundException>(() => tool.DBInsert(true));
            Assert.ThrowsAny<Exception>(() => new Owner(wtdp, 0) { OName = "Kessler" }.DBInsert());
            Assert.Equal(1, wtdp.ExecuteNonQuery("UPDATE Tools SET Descript = 'End mill D10' WHERE Nr = 1"));
        }

        [Fact]
        public void ImportingTranslationsInsertsMissingEntriesAndReportsABadLine()
        {
            WTDataProvider wtdp = new SampleDatabase().Open();
            WTLanguageEntryFactory.Initialize(wtdp, null);
            // Both lines carry the same key. The first inserts Caption OK; the second finds the
            // entry present and neither adds a row nor changes its caption.
            WTLanguageEntryEntity.ImportEntriesFromStream(new StringReader(
                "WTT,frmMain,btnOk,OK,OK,WTTfrmMainbtnOk\nWTT,frmMain,btnOk,Okay,Okay,WTTfrmMainbtnOk\n"));
            Assert.Equal("OK", wtdp.OpenDataTable("SELECT Caption FROM Translations WHERE Name = 'btnOk'").Rows.Cast<DataRow>().Single()["Caption"]);
            // A line with only two fields makes the import throw IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => WTLanguageEntryEntity.ImportEntriesFromStream(new StringReader("WTT,frmMain\n")));
        }
    }
}
