/*
 * Drives dialogs end to end on the sample database. Each test first registers with
 * ExportRun.Answer what to do with a form type, then opens the form on the UI thread through
 * ExportRun.OnUiThread. The answer runs while the form is shown modally: it reads the controls,
 * changes them as a user would and clicks a button, and what it captures is asserted once the
 * dialog has closed. The constructor adds translation rows and puts the provider and the language
 * on WTApplication. Results are checked both in the objects and in the per-user registry values
 * kept between program starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Controls;
using GalviDex.ZendaVia;
using GalviDex.ZendaVia.Controls;
using GalviDex.ZendaVia.WTEntities;
using Microsoft.Win32;
using Xunit;

namespace GalviDex.Tests
{
    /// <summary>
    /// LanriNor's dialogs on the sample database, each shown modally on the UI thread and answered
    /// as a user would.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Both are set again on WTApplication in the constructor, for forms that are given no
        /// provider or language.
        /// </summary>
        private readonly WTDataProvider wtdp;
        private readonly WTLanguage wtl;

        public DialogTests()
        {
            SampleDatabase db = new SampleDatabase();
            // Rows for application WTT: 301 with no form is the message of the outdated-client
            // notice; btnClose and rbt_NoMode caption those controls. The lblMsg row must not
            // replace that message, as FormsTakeTheCaptionsTheLanguageHasForThem checks.
            db.Execute("INSERT INTO Translations (Application, [Object], Name, Caption) VALUES " +
                "('WTT', '', '301', 'The licence client is outdated.'), ('WTT', 'SOMessageBox', 'btnClose', 'Close'), " +
                "('WTT', 'SOMessageBox', 'lblMsg', 'Not for untagged controls'), ('WTT', 'RCSettingsForm', 'rbt_NoMode', 'Off')");
            wtdp = db.OpenDefault();
            WTApplication.WTDP = wtdp;
            // SOMessageBox is built without a language argument, yet its captions come from these
            // rows.
            WTApplication.WTLang = wtl = WTLanguage.GetInstance("WTT", true);
        }

        /// <summary>
        /// The value that LanriNor keeps across program starts for that setting.
        /// </summary>
        private static object Stored(string settings, string name)
        {
            // Reads HKEY_CURRENT_USER at SampleDatabase.Stored plus the settings name; the
            // assertions expect flags back as the strings "True"/"False" and TrackMode as an int.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SampleDatabase.Stored + settings))
                return key.GetValue(name);
        }

        [Fact]
        public void ClassSearchNarrowsByGroupAndGivesAndKeepsTheChosenClass()
        {
            // Cleared first so the first opening has no class to preselect.
            AppUserSelections.GetInstance().SelClassNr = 0;
            string[] clampingClasses = null;
            long reselected = 0;
            int committed = 0;
            ExportRun.Answer<ClassSearch>(form =>
            {
                ListBox[] lists = ExportRun.Controls<ListBox>(form).ToArray();
                // lists[0] is the group list and lists[2] the class list; choosing a group refills
                // the class list, so under Clamping only Shrink chucks is offered.
                lists[0].SelectedItem = ((ClassGroups1List)lists[0].DataSource).Single(g => g.Name == "Clamping");
                clampingClasses = ((ClassesList)lists[2].DataSource).Select(c => c.Name).ToArray();
                lists[0].SelectedItem = ((ClassGroups1List)lists[0].DataSource).Single(g => g.Name == "Tools");
                lists[2].SelectedItem = ((ClassesList)lists[2].DataSource).Single(c => c.Name == "Twist drills");
                // OK with Twist drills chosen raises DataCommitted with class 2 and stores 2 in
                // AppUserSelections and in the registry.
                form.AcceptButton.PerformClick();
            });
            ExportRun.OnUiThread(() =>
            {
                ClassSearch search = ClassSearch.GetInstance(wtdp, wtl);
                search.DataCommitted += (sender, e) => committed = e.Value;
                search.ShowDialog();
                search.Dispose();
            });
            Assert.Equal(new[] { "Shrink chucks" }, clampingClasses);
            Assert.Equal(2, committed);
            Assert.Equal(2, AppUserSelections.GetInstance().SelClassNr);
            Assert.Equal(2, Stored("AppUserSelections", "SelClassNr"));

            // The next opening reselects the class; OK without a class (a group without any) is a cancel.
            wtdp.ExecuteNonQuery("INSERT INTO ClassGroups1 (Nr, Name) VALUES (3, 'Empty')");
            // On the second opening the stored class 2 is selected at once; the group Empty leaves
            // no class chosen, so OK raises Cancelled and not DataCommitted, and committed keeps
            // 2.
            bool cancelled = false;
            ExportRun.Answer<ClassSearch>(form =>
            {
                ListBox[] lists = ExportRun.Controls<ListBox>(form).ToArray();
                reselected = (long)lists[2].SelectedValue;
                lists[0].SelectedItem = ((ClassGroups1List)lists[0].DataSource).Single(g => g.Name == "Empty");
                form.AcceptButton.PerformClick();
            });
            ExportRun.OnUiThread(() =>
            {
                ClassSearch search = ClassSearch.GetInstance(wtdp, wtl);
                search.DataCommitted += (sender, e) => committed = 0;
                search.Cancelled += (sender, e) => cancelled = true;
                search.ShowDialog();
                search.Dispose();
            });
            Assert.Equal(2, reselected);
            Assert.True(cancelled);
            Assert.Equal(2, committed);
        }

        [Fact]
        public void MaskSelectFormListsTheMasksAndAClickSelectsOne()
        {
            int[] listed = null;
            int? chosen = null;
            ExportRun.Answer<MaskSelectForm>(form =>
            {
                MaskSelectControl[] masks = ExportRun.Controls<MaskSelectControl>(form).ToArray();
                // Masks are listed as 1, 5, 10 in this order; clicking the second one's picture
                // selects it alone, and OK makes GetMaskNr return 5.
                listed = masks.Select(m => m.Nr).ToArray();
                ExportRun.Click(ExportRun.Controls<PictureBox>(masks[1]).Single());
                Assert.Equal(new[] { false, true, false }, masks.Select(m => m.Selected));
                ExportRun.Control<Button>(form, "btnOK").PerformClick();
            });
            ExportRun.OnUiThread(() => chosen = new MaskSelectForm(wtdp).GetMaskNr());
            Assert.Equal(new[] { 1, 5, 10 }, listed);
            Assert.Equal(5, chosen);
        }

        [Fact]
        public void MaskSelectFormOpensAtThePreselectedMaskOfAListThatFits()
        {
            // Mask 20 borrows the sub-picture of mask 1, so it has a picture to show.
            wtdp.ExecuteNonQuery("INSERT INTO Masks (Nr, Code, [Text]) VALUES (20, 'R', 'Reamer')");
            wtdp.ExecuteNonQuery("INSERT INTO MasksSub (MaskNr, MasksSubCode, MasksSubPic) SELECT 20, '00', MasksSubPic FROM MasksSub WHERE MaskNr = 1");
            int[] selected = null;
            int? chosen = null;
            ExportRun.Answer<MaskSelectForm>(form =>
            {
                // Collects every mask marked selected, so a second selection would also show in
                // the array.
                selected = ExportRun.Controls<MaskSelectControl>(form).Where(m => m.Selected).Select(m => m.Nr).ToArray();
                ExportRun.Control<Button>(form, "btnOK").PerformClick();
            });
            ExportRun.OnUiThread(() => chosen = new MaskSelectForm(wtdp).GetMaskNr(20));
            // The four masks fit without scrolling.
            Assert.Equal(new[] { 20 }, selected);
            Assert.Equal(20, chosen);
        }

        [Fact]
        public void RCSettingsFormShowsTheSettingsAndWritesThemOnOKOnly()
        {
            RevisionControlSettings rcs = new RevisionControlSettings(wtdp) { TrackMode = TrackModes.ISO, TrackParts = true, TrackTools = false, TrackToolLists = false };
            // Opens the form once, checks that it shows rcs's values (ISO, parts on, tools off),
            // switches to FDA, clears parts, ticks tools and leaves with the given button.
            Func<string, bool> answer = button =>
            {
                bool shown = false;
                ExportRun.Answer<RCSettingsForm>(form =>
                {
                    shown = ExportRun.Control<RadioButton>(form, "rbt_ISOMode").Checked && ExportRun.Control<CheckBox>(form, "chk_Parts").Checked && !ExportRun.Control<CheckBox>(form, "chk_Tools").Checked;
                    ExportRun.Control<RadioButton>(form, "rbt_FDAMode").Checked = true;
                    ExportRun.Control<CheckBox>(form, "chk_Parts").Checked = false;
                    ExportRun.Control<CheckBox>(form, "chk_Tools").Checked = true;
                    ExportRun.Control<Button>(form, button).PerformClick();
                });
                ExportRun.OnUiThread(() => new RCSettingsForm(wtdp, wtl, rcs).ShowDialog());
                return shown;
            };
            // Cancel leaves rcs unchanged; the OK run can only see ISO, parts on and tools off
            // again because of that.
            Assert.True(answer("btn_Cancel"));
            Assert.True(answer("btn_OK"));
            Assert.Equal(new object[] { TrackModes.FDA, false, true, false }, new object[] { rcs.TrackMode, rcs.TrackParts, rcs.TrackTools, rcs.TrackToolLists });
            // OK stores TrackMode as the enum's int and the flags as strings; TrackToolLists was
            // never touched and stays False.
            Assert.Equal(new object[] { (int)TrackModes.FDA, "False", "True", "False" }, new[] { "TrackMode", "TrackParts", "TrackTools", "TrackToolLists" }.Select(name => Stored("AppSettings", name)));
        }

        [Fact]
        public void DontShowAgainSetsOnlyTheFlagOfItsNotice()
        {
            // Both notices are run in turn; all four flags are reset each time, then the box is
            // ticked and the notice accepted.
            foreach (Func<SOMessageBox> notice in new Func<SOMessageBox>[] { SOMessageBox.GetCOldInstance, () => new DBSizeCheckSOMessageBox("Access", 2, new[] { "SQL Server" }) })
            {
                LocalSettings settings = LocalSettings.GetInstance();
                settings.NoDispSSlow = settings.NoDispSOld = settings.NoDispCOld = settings.NoDispDBSize = false;
                ExportRun.Answer<SOMessageBox>(form =>
                {
                    ExportRun.Control<CheckBox>(form, "lblNoDisp").Checked = true;
                    form.AcceptButton.PerformClick();
                });
                ExportRun.OnUiThread(() => notice().ShowDialog());
                // Only the flag of the notice shown turns true, in memory and in the registry. The
                // method group equals GetCOldInstance as a delegate and the lambda does not, which
                // tells the two runs apart.
                Assert.Equal(new[] { false, false, notice == SOMessageBox.GetCOldInstance, notice != SOMessageBox.GetCOldInstance },
                    new[] { settings.NoDispSSlow, settings.NoDispSOld, settings.NoDispCOld, settings.NoDispDBSize });
                Assert.Equal(new[] { "False", "False", settings.NoDispCOld.ToString(), settings.NoDispDBSize.ToString() },
                    new[] { "NoDispSSlow", "NoDispSOld", "NoDispCOld", "NoDispDBSize" }.Select(name => Stored("LocalSettings", name)));
            }
        }

        [Fact]
        public void ANewLicenseServerGoesThroughTheSetterAndTheSameOneAborts()
        {
            // Writing "nosentinelserver" first makes the dialog open on its local choice, as the
            // first answer asserts.
            using (System.Diagnostics.Process setter = System.Diagnostics.Process.Start(Path.Combine(WTIO.WTApplicationRootDirectory, "OBRETIX-SetSentinelServer.exe"), "nosentinelserver"))
                setter.WaitForExit();
            Func<bool, DialogResult> answer = newServer =>
            {
                DialogResult result = DialogResult.None;
                ExportRun.Answer<SetSentinelServer>(form =>
                {
                    // The first run switches to a server and types lic1.example; the second only
                    // finds that name already in the box and accepts it unchanged.
                    if (newServer)
                    {
                        Assert.True(ExportRun.Control<RadioButton>(form, "rbtLocal").Checked);
                        ExportRun.Control<RadioButton>(form, "rbtServer").Checked = true;
                        ExportRun.Control<TextBox>(form, "txtServer").Text = "lic1.example";
                    }
                    else
                        Assert.Equal("lic1.example", ExportRun.Control<TextBox>(form, "txtServer").Text);
                    ExportRun.Control<Button>(form, "btnOK").PerformClick();
                });
                ExportRun.OnUiThread(() => result = new SetSentinelServer(wtdp).ShowDialog());
                return result;
            };
            // The new server reaches the machine-wide LicenseServer value; OK with the same server
            // again returns Abort.
            Assert.Equal(DialogResult.OK, answer(true));
            Assert.Equal("lic1.example", Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Datos", "LicenseServer", null));
            Assert.Equal(DialogResult.Abort, answer(false));
        }

        [Fact]
        public void ProgressIndicatorsMoveTheirBars()
        {
            ExportRun.OnUiThread(() =>
            {
                DetailedProgressIndicatorForm form = new DetailedProgressIndicatorForm();
                DetailedProgressFormIndicator indicator = new DetailedProgressFormIndicator(form);
                IProgressIndicator details = indicator.GetSecondProgressIndicator();
                // After PerformStep(3) on the main indicator and two steps on the details, the
                // bars read 3 and 2.
                indicator.Init(0, 10, 1, 0);
                details.Init(4);
                indicator.Show();
                indicator.PerformStep(3);
                details.PerformStep();
                details.PerformStep();
                Assert.Equal(new[] { 3, 2 }, new[] { form.prb_Process.Value, form.prb_Details.Value });
                // The details' bar starts again for the next step; it stays where it is.
                details.Hide();
                Assert.Equal(0, form.prb_Details.Value);
                Assert.True(form.prb_Details.Visible);
                // Hiding the main indicator disposes its form.
                indicator.Hide();
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void FormsTakeTheCaptionsTheLanguageHasForThem()
        {
            string[] notice = null;
            ExportRun.Answer<SOMessageBox>(form =>
            {
                // lblNoDisp has no row for WTT, so it keeps the text it has, its own name.
                notice = new[] { "btnClose", "lblMsg", "lblNoDisp" }.Select(name => ExportRun.Control<Control>(form, name).Text).ToArray();
                form.AcceptButton.PerformClick();
            });
            ExportRun.OnUiThread(() => SOMessageBox.GetCOldInstance().ShowDialog());
            // Tagged controls take their text where there is one; the message is no tagged caption.
            Assert.Equal(new[] { "Close", "The licence client is outdated.", "lblNoDisp" }, notice);

            string[] settings = null;
            ExportRun.Answer<RCSettingsForm>(form =>
            {
                // rbt_ISOMode has no row and keeps its own text, ISO Mode; rbt_NoMode takes Off.
                settings = new[] { "rbt_NoMode", "rbt_ISOMode" }.Select(name => ExportRun.Control<Control>(form, name).Text).ToArray();
                ExportRun.Control<Button>(form, "btn_Cancel").PerformClick();
            });
            ExportRun.OnUiThread(() => new RCSettingsForm(wtdp, wtl, new RevisionControlSettings(wtdp)).ShowDialog());
            // The revision-control form translates all its controls.
            Assert.Equal(new[] { "Off", "ISO Mode" }, settings);
        }
    }
}
