/*
 * Drives LanriNor's search forms and selection controls against a fresh copy of the sample
 * database, opened as the application's default, with Admin logged in by the constructor. Modal
 * tests first hand ExportRun.Answer a handler that reads the form, clicks its buttons and closes
 * it, then open the form with ShowDialog inside ExportRun.OnUiThread. Results go into locals and
 * are asserted only after the UI work returns. Control tests instead place controls on a plain
 * shown Form, and check what they save to and restore from AppUserSelections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Controls;
using GalviDex.ZendaVia;
using GalviDex.ZendaVia.Controls;
using GalviDex.ZendaVia.WTEntities;
using Xunit;

namespace GalviDex.Tests
{
    /// <summary>
    /// LanriNor's search forms, printing and selection controls on the sample database, with Admin
    /// logged in.
    /// </summary>
    public class SearchAndControlTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own freshly built
        /// sample folder and connection.
        /// </summary>
        private readonly WTDataProvider wtdp = new SampleDatabase().OpenDefault();

        public SearchAndControlTests()
        {
            ZendaViaApplication.Initialize("Admin", "WTT", "WTT");
            // The user is looked up in the same back end the test works on, after Initialize has
            // run.
            ZendaViaApplication.appUser = AppUser.GetUserByName(wtdp, "Admin");
        }

        /// <summary>
        /// Returns the (ID, AppUserId) rows written to WTDIDList under this process's WTGUID, in ID
        /// order; the tests flatten them, e.g. IDs 1 and 5 for user 1 become {1, 1, 5, 1}.
        /// </summary>
        private DataTable Listed()
        {
            return wtdp.OpenDataTable("SELECT ID, AppUserId FROM WTDIDList WHERE WTGUID = '{0}' ORDER BY ID", TempSettings.GetInstance().WTGUID);
        }

        [Fact]
        public void SelectOwnerFormListsTheCatalogOwnersButGalviDexAndGivesTheChosenNr()
        {
            string[] listed = null;
            object chosen = null;
            ExportRun.Answer<SelectOwnerForm>(form =>
            {
                DataGridView grid = ExportRun.Controls<DataGridView>(form).Single();
                // Descriptions come from the OwnerBase objects bound to the rows, so they show
                // what the form loaded rather than the cell text.
                listed = grid.Rows.Cast<DataGridViewRow>().Select(r => ((OwnerBase)r.DataBoundItem).Description).ToArray();
                // Selects the second row, Norra clamping by the assertion below, whose Nr must
                // arrive through DataChanged as 3.
                grid.CurrentCell = grid.Rows[1].Cells[0];
                form.AcceptButton.PerformClick();
            });
            ExportRun.OnUiThread(() =>
            {
                SelectOwnerForm form = new SelectOwnerForm(wtdp);
                // Subscribed before ShowDialog, because the handler's accept click raises the
                // event while the dialog is still open.
                form.DataChanged += (sender, e) => chosen = e.Value;
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            });
            // Owner 4 has no catalog groups.
            Assert.Equal(new[] { "Kessler drilling", "Norra clamping" }, listed);
            Assert.Equal(3, chosen);
        }

        [Fact]
        public void TheGenericSearchFormFiltersAndExportsAndPrintsExactlyTheListedIDs()
        {
            string report = Path.Combine(WTIO.WTApplicationRootDirectory, "WTReporting.log");
            // Deleted first, so the wait below can only be satisfied by the log this test's print
            // writes.
            File.Delete(report);
            int[] listed = null;
            object[] exported = null;
            ExportRun.Answer<WTGenericSearchForm>(form =>
            {
                ExportRun.Control<TextBox>(form, "txtFilter").Text = "end";
                // The filter only takes effect on requery; the grid is read right after it.
                ExportRun.Control<Button>(form, "btnRequeryLbo").PerformClick();
                listed = form.dgv_Entities.Rows.Cast<DataGridViewRow>().Select(r => (int)((DataRowView)r.DataBoundItem)["Nr"]).ToArray();
                ExportRun.Control<Button>(form, "btnExport").PerformClick();
                // Captured between Export and Print, so the later assertion can check that Print
                // writes exactly the same rows again.
                exported = Listed().Rows.Cast<DataRow>().SelectMany(r => r.ItemArray).ToArray();
                ExportRun.Control<Button>(form, "btnPrint").PerformClick();
                form.CancelButton.PerformClick();
            });
            ExportRun.OnUiThread(() =>
            {
                WTID.CreateCompatibilityViews(wtdp);
                WTGenericSearchForm form = new WTGenericSearchForm { WTDP = wtdp, ReportTreeLocation = "Tools" };
                // AllowUserToAddRows is off, so the grid holds no new-row placeholder whose bound
                // item is not a DataRowView and would break the Nr read.
                form.Initialize(new WTDataBoundDataGridView { SQL = "SELECT Nr, Descript FROM Tools ORDER BY Nr", ValueMember = "Nr", AllowUserToAddRows = false });
                form.ShowDialog();
            });
            // Tools 1 and 5 are the end mills; each ID is written once, for Admin (1).
            Assert.Equal(new[] { 1, 5 }, listed);
            Assert.Equal(new object[] { 1, 1, 5, 1 }, exported);
            // Print writes the same IDs again and has the reporting application show IDList.
            Assert.Equal(exported, Listed().Rows.Cast<DataRow>().SelectMany(r => r.ItemArray).ToArray());
            // Polls up to 100 times at 100 ms, about ten seconds, since the log may not exist yet
            // when the dialog returns.
            for (int wait = 0; wait < 100 && !File.Exists(report); wait++)
                Thread.Sleep(100);
            Assert.StartsWith("ID list IDList: /id:IDList /location:root", File.ReadAllText(report));
            Assert.Equal(new object[] { 1, 5 }, wtdp.OpenDataTable("SELECT ID FROM IDList ORDER BY ID").Rows.Cast<DataRow>().Select(r => r["ID"]).ToArray());
        }

        [Fact]
        public void TheComboBoxesListTheirRowsAndKeepAndRestoreTheChoice()
        {
            // Factories, so each control type can yield two separate instances with the same
            // SelPropertyName: one to save a choice, one to restore it.
            Func<CriterionComboBox>[] makers = {
                () => new AccountsComboBox { SelPropertyName = "SelAccountNr", Criterion = new SimpleCriterion("AccountNr") },
                () => new CatalogsComboBox { SelPropertyName = "SelOwnerNr", Criterion = new SimpleCriterion("OwnerNr") },
                () => new ClassesComboBox { SelPropertyName = "SelClassNr", Criterion = new SimpleCriterion("ClassNr") },
                () => new NCObjectTypesComboBox { SelPropertyName = "SelNCObjectTypeNr", Criterion = new SimpleCriterion("NCObjectTypeNr") } };
            List<string[]> items = new List<string[]>();
            List<object> restored = new List<object>();
            ExportRun.OnUiThread(() =>
            {
                foreach (Func<CriterionComboBox> make in makers)
                {
                    CriterionComboBox[] boxes = { make(), make() };
                    using (Form form = new Form())
                    {
                        form.Controls.AddRange(boxes);
                        form.Show();
                        boxes[0].LoadData(wtdp);
                        items.Add(boxes[0].Items.Cast<object>().Select(boxes[0].GetItemText).ToArray());
                        // Choosing index 1 in the first box saves its value under SelPropertyName,
                        // as the GetIntSetting check at the end shows.
                        boxes[0].SelectedIndex = 1;
                        boxes[1].LoadData(wtdp);
                        // The second box was never changed, so the value it shows after restoring
                        // can only come from the saved selection.
                        boxes[1].RestoreAppUserSelection();
                        restored.Add(boxes[1].SelectedValue);
                    }
                }
            });
            Assert.Equal(new[] { "Main store", "Regrinding", "Scrap" }, items[0]);
            Assert.Equal(new[] { "GalviDex", "Kessler", "Norra", "Workshop" }, items[1]);
            // Only the count of classes is checked, not their names.
            Assert.Equal(9, items[2].Length);
            // Only the types of Admin's role.
            Assert.Equal(new[] { "NC program", "Tool list" }, items[3]);
            AppUserSelections selections = AppUserSelections.GetInstance();
            Assert.Equal(new object[] { 3, 2, 1, 2 }, restored);
            Assert.Equal(new int?[] { 3, 2, 1, 2 }, new[] { "SelAccountNr", "SelOwnerNr", "SelClassNr", "SelNCObjectTypeNr" }.Select(selections.GetIntSetting));
        }

        /// <summary>
        /// Counts each call to Set and still passes it on, so the combo box behaves as with a plain
        /// SimpleCriterion.
        /// </summary>
        private class CountingCriterion : SimpleCriterion
        {
            public int Sets;
            public CountingCriterion() : base("AccountNr") { }
            public override void Set(object valueExpression) { Sets++; base.Set(valueExpression); }
        }

        [Fact]
        public void AReloadedComboBoxSetsItsCriterionOncePerChange()
        {
            CountingCriterion criterion = new CountingCriterion();
            ExportRun.OnUiThread(() =>
            {
                AccountsComboBox accounts = new AccountsComboBox { Criterion = criterion };
                using (Form form = new Form())
                {
                    form.Controls.Add(accounts);
                    form.Show();
                    accounts.LoadData(wtdp);
                    // Loaded twice to exercise a reload; the counter is reset afterwards so only
                    // the selection change is counted, and it must set the criterion exactly once.
                    accounts.LoadData(wtdp);
                    criterion.Sets = 0;
                    accounts.SelectedIndex = 1;
                }
            });
            Assert.Equal(1, criterion.Sets);
        }

        [Fact]
        public void TheCheckBoxKeepsAndRestoresItsStateAndMastersItsComboBox()
        {
            bool restored = false;
            ExportRun.OnUiThread(() =>
            {
                AppUserSelectableCheckBox allClasses = new AppUserSelectableCheckBox { SelPropertyName = "SelAllClasses" };
                ClassesComboBox classes = new ClassesComboBox { SelPropertyName = "SelClassNr", Criterion = new SimpleCriterion("ClassNr"), MasterCheckBox = allClasses };
                // A second check box on the same SelPropertyName reads back whatever the first one
                // and the combo box left saved.
                AppUserSelectableCheckBox again = new AppUserSelectableCheckBox { SelPropertyName = "SelAllClasses" };
                using (Form form = new Form())
                {
                    form.Controls.AddRange(new Control[] { allClasses, classes, again });
                    form.Show();
                    // Checks the box and stores true; the assertion right after confirms the store
                    // before the combo box acts.
                    allClasses.SetCheckedAndSave(true);
                    Assert.True(AppUserSelections.GetInstance().SelAllClasses);
                    // Choosing a class in the combo box unchecks its master.
                    ExportRun.Click(classes);
                    // Set to true by hand first, so a false after restoring proves the value came
                    // from the saved setting, which the click on the combo box turned back to
                    // false.
                    again.Checked = true;
                    again.RestoreAppUserSelection();
                    restored = again.Checked;
                }
            });
            Assert.False(AppUserSelections.GetInstance().SelAllClasses);
            Assert.False(restored);
        }
    }
}
