/*
 * Tests the exporter end to end. Each test builds an ExportRun on a fresh sample database, runs
 * one export switch (/T tool, /L list, /I list ident, /M machine) and reads the
 * semicolon-separated exchange file, whose first line is the header naming the columns. Besides
 * the rows, tests check the shape files in the user models folder, the CAMtools rows marked as
 * transferred, and choices made in dialogs. Those dialogs are answered through ExportRun.Answer,
 * registered before the export that shows them. The last tests cover the command-line parser, the
 * ini file and the configuration form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Datos.WTCAMInterface;
using Datos.WTTechnology;
using GalviDex.Base;
using Xunit;

namespace GalviDex.Tests
{
    public class ExporterTests
    {
        /// <summary>
        /// Returns one column's trimmed values for every data row, found by the header's column
        /// name; an unknown name gives index -1 and the indexer throws.
        /// </summary>
        private static string[] Column(string[] lines, string column)
        {
            int index = Array.IndexOf(lines[0].Split(';'), column);
            return lines.Skip(1).Select(l => l.Split(';')[index].Trim()).ToArray();
        }

        [Fact]
        public void ExportsOneTool()
        {
            ExportRun run = new ExportRun();
            string[] lines = run.Export("/T", "1");
            // The header has 55 names; the data row ends in a separator, so it splits into 56
            // parts with an empty last one.
            Assert.Equal(55, lines[0].Split(';').Length);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(";", lines[1]);
            Assert.Equal(56, lines[1].Split(';').Length);
            // Zip stops at the shorter header, so the trailing empty part is dropped and each
            // column name maps to its trimmed value.
            Dictionary<string, string> row = lines[0].Split(';').Zip(lines[1].Split(';'), (c, v) => new KeyValuePair<string, string>(c, v.Trim())).ToDictionary(kv => kv.Key, kv => kv.Value);
            Assert.Equal("1", row["toolid"]);
            Assert.Equal("10", row["type"]);
            Assert.Equal("1 End mill D10 in shrink chuck", row["comment"]);
            Assert.Equal("Shrink chuck HSK63 D10", row["chuck"]);
            Assert.Equal("10.0000", row["dia"]);
            Assert.Equal("72.0000", row["oa_length"]);
            Assert.Equal("44.0000", row["holder_dia"]);
            Assert.Equal("60.0000", row["holder_length"]);
            Assert.Equal("9.5000", row["arbor_dia"]);
            Assert.Equal("600.0000", row["feed"]);
            Assert.Equal("3000.0000", row["rpm"]);
            Assert.Equal("3", row["coolant"]);
            Assert.Equal("C45", row["mat_desc"]);
            // The raw field at position 11 keeps its padding: 10.0000 is right-aligned to 11
            // characters, which the trimmed dictionary hides.
            Assert.Equal("    10.0000", lines[1].Split(';')[11]);
            WTDataProvider wtdp = run.Db.Open();
            // The export registers the interface as CAM 6, named Dorriria with tag /MC and
            // visible, and marks tool 1 as transferred to it.
            using (WTDataSet cam = wtdp.OpenDataset("SELECT [Name], [Tag], [Visible] FROM CAMs WHERE ID = 6"))
                Assert.Equal(new object[] { "Dorriria", "/MC", true }, new[] { cam.GetFieldValue("Name"), cam.GetFieldValue("Tag"), cam.GetFieldValue("Visible") });
            Assert.Equal(1, wtdp.OpenDataset("SELECT COUNT(*) AS n FROM CAMtools WHERE ToolNr = 1 AND CamID = 6 AND Transferred <> 0").GetFieldValueAsInt("n"));
            // Each exported tool's shape is written under its number with a .dxf extension.
            Assert.Equal(new[] { "1.dxf" }, Directory.GetFiles(run.UserModelsPath).Select(Path.GetFileName));
        }
    
        [Fact]
        public void ExportsAToolListWithItsListColumns()
        {
            ExportRun run = new ExportRun();
            string[] lines = run.Export("/L", "1");
            // Tool 4 of the list has no cutting part and is left out.
            Assert.Equal(new[] { "1", "2" }, Column(lines, "toolid"));
            // tlno, active_turret and both offsets come from the list entries; tool 2 exports 0
            // for both offsets.
            Assert.Equal(new[] { "11", "12" }, Column(lines, "tlno"));
            Assert.Equal(new[] { "1", "2" }, Column(lines, "active_turret"));
            Assert.Equal(new[] { "21", "0" }, Column(lines, "doff"));
            Assert.Equal(new[] { "31", "0" }, Column(lines, "loff"));
            Assert.Equal(new[] { "1.dxf", "2.dxf" }, Directory.GetFiles(run.UserModelsPath).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(2, run.Db.Open().OpenDataset("SELECT COUNT(*) AS n FROM CAMtools WHERE CamID = 6 AND Transferred <> 0 AND ToolNr IN (1, 2)").GetFieldValueAsInt("n"));
        }

        [Fact]
        public void ExportsAToolListFoundByItsIdent()
        {
            ExportRun run = new ExportRun();
            string[] lines = run.Export("/I", "TL-2002");
            // The list is looked up by its ident TL-2002, and its rows come as tool 3, then tool
            // 7.
            Assert.Equal(new[] { "3", "7" }, Column(lines, "toolid"));
            Assert.Equal(new[] { "3", "7" }, Column(lines, "tlno"));
            Assert.Equal(new[] { "2", "1" }, Column(lines, "active_turret"));
            Assert.Equal(new[] { "3.dxf", "7.dxf" }, Directory.GetFiles(run.UserModelsPath).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(2, run.Db.Open().OpenDataset("SELECT COUNT(*) AS n FROM CAMtools WHERE CamID = 6 AND Transferred <> 0 AND ToolNr IN (3, 7)").GetFieldValueAsInt("n"));
        }

        [Fact]
        public void ExportsAllToolsOfAMachineWithTheirClassStyles()
        {
            ExportRun run = new ExportRun();
            string[] lines = run.Export("/M", "2");
            // Tool 5's class says MC00 (ignored), tool 6's class names no MC style (skipped when quiet);
            // tool 3's class names the old style "End Mill", tool 7's style 13 (Face Mill).
            Assert.Equal(new[] { "3", "7" }, Column(lines, "toolid"));
            Assert.Equal(new[] { "End Mill", "13" }, Column(lines, "type"));
            Assert.Equal(new[] { "3", "7" }, Column(lines, "doff"));
            Assert.Equal(new[] { "0", "0" }, Column(lines, "active_turret"));
            // Tools 5 and 6 give no row but still get a shape file and a transferred mark, so
            // these checks cover all four tools of machine 2.
            Assert.Equal(new[] { "3.dxf", "5.dxf", "6.dxf", "7.dxf" }, Directory.GetFiles(run.UserModelsPath).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { 3, 5, 6, 7 }, run.Db.Open().OpenDataset("SELECT ToolNr FROM CAMtools WHERE CamID = 6 AND Transferred <> 0 AND ToolNr IN (SELECT Nr FROM Tools WHERE MachineNr = 2) ORDER BY ToolNr").GetRows().Cast<System.Data.DataRow>().Select(r => (int)r["ToolNr"]));
        }
    
        [Fact]
        public void ShapesLandInAUserModelsFolderWithASpace()
        {
            ExportRun run = new ExportRun { UserModelsFolder = "User Models" };
            run.Export("/T", "2");
            Assert.Equal(new[] { "2.dxf" }, Directory.GetFiles(run.UserModelsPath).Select(Path.GetFileName));
            Assert.Equal(1, run.Db.Open().OpenDataset("SELECT COUNT(*) AS n FROM CAMtools WHERE ToolNr = 2 AND CamID = 6 AND Transferred <> 0").GetFieldValueAsInt("n"));
        }

        [Fact]
        public void ANegativeNeckDiameterReducesTheArbor()
        {
            // Tool 2: DMC 8 with NeckDia -0.5, as Dp -1 gives the pilot 6.
            string[] lines = new ExportRun().Export("/T", "2");
            Assert.Equal("7.0000", ExportRun.Field(lines, "2", "arbor_dia"));
            Assert.Equal("6.0000", ExportRun.Field(lines, "2", "pilot_dia"));
        }

        [Fact]
        public void ACounterBoreLosesItsNoseLengthOnce()
        {
            ExportRun run = new ExportRun();
            // Comment MC8 gives class 1 style 8, exported as type 8, and part 2 gets a nose length
            // of 5.
            run.Db.Execute("UPDATE Classes SET Comment = 'MC8' WHERE Nr = 1");
            run.Db.Execute("UPDATE Parts SET ZNose = 5 WHERE ID = 2");
            // Tool 1: overall length 72 and use length 30, both less the nose 5.
            string[] lines = run.Export("/T", "1");
            // oa_length 67 is 72 less the nose 5 taken once; taking it twice would give 62.
            Assert.Equal(new[] { "8", "67.0000", "67.0000" }, new[] { "type", "oa_length", "shldr_length" }.Select(c => ExportRun.Field(lines, "1", c)));
        }

        [Theory]
        [InlineData("/T", "99", "Tool assembly Nr. 99 doesn't exist in LanriNor database.")]
        [InlineData("/L", "99", "Tool list Nr. 99 doesn't exist in LanriNor database.")]
        [InlineData("/I", "TL-9", "Tool list with name 'TL-9' doesn't exist in LanriNor database.")]
        [InlineData("/M", "99", "Machine Nr. 99 doesn't exist in LanriNor database.")]
        public void AMissingToolListOrMachineIsReported(string exportSwitch, string value, string message)
        {
            // OnUiThread rethrows the exception from the UI thread with its type kept, so its
            // exact message can be compared.
            Assert.Equal(message, Assert.Throws<Datos.WTCAMInterface.WTException>(() => new ExportRun().Export(exportSwitch, value)).Message);
        }

        [Theory]
        [InlineData("4")] // no cutting part
        [InlineData("5")] // class style MC00
        [InlineData("6")] // class without an MC style, quiet
        public void ToolsWithoutCuttingPartOrCAMStyleGiveNoRow(string tool)
        {
            // Single passes when the file holds only its header line, that is, when the tool gave
            // no data row.
            Assert.Single(new ExportRun().Export("/T", tool));
        }

        [Fact]
        public void TheAlternativeCodeReplacesTheToolNumberAsID()
        {
            // With ToolIDType.altCode the toolid column holds the tool's alternative code; the
            // second tool of machine 1 exports an empty id.
            ExportRun run = new ExportRun { ToolID = ToolIDType.altCode };
            string[] lines = run.Export("/M", "1");
            Assert.Equal(new[] { "EM10-ALT", "" }, Column(lines, "toolid"));
            Assert.Equal("EM10-ALT End mill D10 in shrink chuck", Column(lines, "comment")[0]);
        }

        /// <summary>
        /// Reads the generator's private WTTools list from the last export by reflection and
        /// returns the collected tool with that Nr; Single throws if none or several match.
        /// </summary>
        private static toolDataContainer CollectedTool(long nr)
        {
            FieldInfo tools = typeof(IFDataGenerator).GetField("WTTools", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((List<toolDataContainer>)tools.GetValue(WTCAMInterfaceApp.dataGenerator)).Single(t => t.Nr == nr);
        }

        [Fact]
        public void PartsGiveTheHolderMonoblockAndInfluenceSums()
        {
            ExportRun run = new ExportRun();
            string[] lines = run.Export("/M", "1");
            // Tool 2 is one part, name-giving and cutting: it is its own holder.
            Assert.False(CollectedTool(1).IsMonoBlockTool);
            Assert.True(CollectedTool(2).IsMonoBlockTool);
            Assert.Equal("Solid carbide drill D8", ExportRun.Field(lines, "2", "chuck"));
            lines = run.Export("/T", "3");
            // Tool 3: angle head (mask 15, 90 degrees, X 20, Z 50), then the end mill with an adjusted Z of 35.
            toolDataContainer tool3 = CollectedTool(3);
            // Each influence sum is rounded to a whole number before the comparison, so small
            // float errors in the computed angles don't fail the test.
            Assert.Equal(new[] { 0, 90, 90, 15, 90 }, new[] { tool3.sumarcinfl, tool3.sumarcinflX, tool3.sumarcinflY, tool3.sumarcinflZ, tool3.SumArcInfluence }.Select(v => (int)Math.Round(v)));
            Assert.Equal(55, tool3.ToolShiftX, 6);
            Assert.Equal(40, tool3.ToolShiftZ, 6);
            Assert.Equal(16, tool3.MeasurePoint.AdjDMVal);
        }
    
        [Fact]
        public void AStyleChosenWithStoreIsWrittenToTheClass()
        {
            ExportRun run = new ExportRun { Quiet = false };
            // Tool 3's class names the old style "End Mill": the selector asks, preselecting End Mill.
            string preselected = null;
            // The answer is registered before the export, whose style selector then shows on the
            // UI thread; the handler runs there once the dialog's message loop is idle.
            ExportRun.Answer<StyleSelector>(selector =>
            {
                ListBox types = ExportRun.Controls<ListBox>(selector).Single();
                preselected = types.SelectedItem.ToString();
                // The handler records the preselected type, picks Sphere Mill and sets store, so
                // the choice is written back to the class.
                types.SelectedIndex = types.Items.Cast<object>().ToList().FindIndex(t => t.ToString() == "Sphere Mill");
                selector.store = true;
                selector.AcceptButton.PerformClick();
            });
            Assert.Equal("11", Column(run.Export("/T", "3"), "type").Single());
            Assert.Equal("End Mill", preselected);
            // The stored choice lands in class 3's Comment as /MC11, with a leading space.
            Assert.Equal(" /MC11", run.Db.Open().OpenDataset("SELECT Comment FROM Classes WHERE Nr = 3").GetFieldValueAsString("Comment"));
            // A second, quiet export asks nothing and gets type 11 from the stored class comment.
            run.Quiet = true;
            Assert.Equal("11", Column(run.Export("/T", "3"), "type").Single());
        }

        [Fact]
        public void TheCuttingDataChosenInTheDialogIsExported()
        {
            ExportRun run = new ExportRun { Quiet = false, SelectCutData = true };
            long? preselected = null;
            // The cutting data dialog preselects the row with Nr 1; the handler moves the current
            // cell to the row of Nr 2 and accepts.
            ExportRun.Answer<CuttingDataForm>(form =>
            {
                DataGridView grid = ExportRun.Controls<DataGridView>(form).Single();
                preselected = ((GalviDex.ZendaVia.WTEntities.CutData)grid.CurrentRow.DataBoundItem).Nr;
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((GalviDex.ZendaVia.WTEntities.CutData)r.DataBoundItem).Nr == 2).Cells[0];
                form.AcceptButton.PerformClick();
            });
            string[] lines = run.Export("/T", "1");
            Assert.Equal(1, preselected);
            // The exported row takes material 2, with its feed, speed and material name, from the
            // chosen cut data.
            Assert.Equal(new[] { "2", "450.0000", "2500.0000", "42CrMo4" }, new[] { "mat_nr", "feed", "rpm", "mat_desc" }.Select(c => Column(lines, c).Single()));
            Assert.Equal(2, AppUserSelections.GetInstance().SelMaterialNr);
        }

        [Fact]
        public void AListChoosesCutDataByItsMaterialElseByItsClass()
        {
            ExportRun run = new ExportRun { Quiet = false, SelectCutData = true };
            // With tool 4 gone from list 1, only tools 1 and 2 remain for the export.
            run.Db.Execute("DELETE FROM ToolList WHERE ToolNr = 4");
            string[] lines = run.Export("/L", "1");
            // List 1 is for material 1 of class 1: tool 1 has cut data for it, tool 2 only for its class.
            Assert.Equal(new[] { "1", "1" }, Column(lines, "matclass_nr"));
            Assert.Equal(new[] { "1", "0" }, Column(lines, "mat_nr"));
            // Tool 1 exports material 1 with feed 600; tool 2 falls back to class 1 data, with
            // material 0 and feed 150.
            Assert.Equal(new[] { "600.0000", "150.0000" }, Column(lines, "feed"));
        }

        [Theory]
        [InlineData(true, "/T", "12")]
        [InlineData(true, "/t", "12")]
        [InlineData(false, "/T")]
        [InlineData(false, "/X", "1")]
        [InlineData(false, "/T", "1", "/L", "2")]
        [InlineData(false)]
        public void OnlyOneSwitchWithItsValueIsAccepted(bool accepted, params string[] cmdLine)
        {
            // As CAMMain checks the command line: the parser, then exactly one switch given.
            WTCAMInterfaceAppArguments parsed = new WTCAMInterfaceAppArguments();
            // Each switch fills one field of the argument object, so counting the non-null fields
            // counts the switches given.
            bool ok = Datos.TALLANOR.Util.CommandLineParser.Parser.ParseArguments_withSpaces(cmdLine, parsed)
                && parsed.GetType().GetFields().Count(f => f.GetValue(parsed) != null) == 1;
            Assert.Equal(accepted, ok);
            // The usage text generated from the argument class lists the tool switch as /T <tool>.
            Assert.Contains("/T <tool>", Datos.TALLANOR.Util.CommandLineParser.Parser.ArgumentsUsage(typeof(WTCAMInterfaceAppArguments)));
        }

        [Fact]
        public void IniFileGivesDefaultsForWhatIsMissing()
        {
            // Reading Quiet gives false, the same value passed as default.
            string cfg = Path.Combine(new SampleDatabase().Folder, "WTCAMInterface.cfg");
            Datos.TALLANOR.Util.IniFile ini = new Datos.TALLANOR.Util.IniFile(cfg);
            Assert.Equal("false", ini.ReadValue("WTCAMInterface", "Quiet", "false"));
            // WriteValue returns true, and a new IniFile on the same path reads the value back
            // with section and key given in other case.
            Assert.True(ini.WriteValue("WTCAMInterface", "Quiet", "True"));
            Assert.Equal("True", new Datos.TALLANOR.Util.IniFile(cfg).ReadValue("wtcaminterface", "QUIET", "false"));
            // A missing key or a missing section returns the given default, here null.
            Assert.Null(ini.ReadValue("WTCAMInterface", "OutputPath", null));
            Assert.Null(ini.ReadValue("Other", "Quiet", null));
        }

        [Fact]
        public void TheConfigurationScreenSavesToTheCfgFile()
        {
            // A dot in a folder name does not change the section.
            string cfg = Path.Combine(Directory.CreateDirectory(Path.Combine(new SampleDatabase().Folder, "run.1")).FullName, "WTCAMInterface.cfg");
            // The file holds only OutputPath, so the form shows that path, and the save must keep
            // it while adding SelectCutData.
            File.WriteAllText(cfg, "[WTCAMInterface]\nOutputPath=/data/exchange\n");
            // The handler is registered first because the form is shown inside
            // OpenConfigurationGUI on the UI thread; it checks the form's single CheckBox and
            // accepts.
            ExportRun.Answer<Datos.WTCAMInterface.Configuration.ConfigurationForm>(form =>
            {
                Assert.Equal("/data/exchange", ExportRun.Controls<TextBox>(form).First().Text);
                ExportRun.Controls<CheckBox>(form).Single().Checked = true;
                form.AcceptButton.PerformClick();
            });
            ExportRun.OnUiThread(() =>
            {
                WTCAMInterfaceApp.dataGenerator = new Datos.WTDorririaInterface.CAMDataGenerator();
                // OpenConfigurationGUI is private and static, so it is called by reflection with a
                // form for the cfg file and the three setting names.
                typeof(WTCAMInterfaceApp).GetMethod("OpenConfigurationGUI", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null,
                    new object[] { new Datos.WTCAMInterface.Configuration.ConfigurationForm(cfg, new List<string> { "OutputPath", "UserModelsPath", "SelectCutData" }) });
            });
            Datos.TALLANOR.Util.IniFile ini = new Datos.TALLANOR.Util.IniFile(cfg);
            // The checked box is saved as True, and OutputPath keeps the value the file held.
            Assert.Equal("True", ini.ReadValue("WTCAMInterface", "SelectCutData", null));
            Assert.Equal("/data/exchange", ini.ReadValue("WTCAMInterface", "OutputPath", null));
        }
    }
}
