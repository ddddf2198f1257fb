using System.Collections.Generic;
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
            db.Execute("UPDATE WTData SET MainVersion = " + mainVersion);
            Tool tool = new Tool(db.Open(), 1);
            tool.FillData(false);
            Assert.Equal("End mill D10 in shrink chuck", tool.Descript);
            Assert.Equal(1, tool.TNumber);
            Assert.Equal(10f, tool.DMC);
            Assert.Equal(1, tool.CoolentType);
            Assert.False(tool.Changed);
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
            Assert.Throws<WTRecordNotFoundException>(() => new Tool(wtdp, 99).FillData(false));
            Tool tool = new Tool(wtdp, 99);
            tool.FillData(true);
            Assert.Null(tool.Descript);
        }

        [Fact]
        public void InsertingAnAutonumberedEntityGivesItsKeyBack()
        {
            WTDataProvider wtdp = new SampleDatabase().Open();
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
            cutData.StoreActiveCutDataNrPT();
            AppUserSelections.GetInstance().SelMaterialNr = 3;
            Assert.Equal(4, TempSettings.GetInstance().ActiveCutDataNrT);
            Assert.Equal(3, AppUserSelections.GetInstance().SelMaterialNr);
        }
    }
}
