/*
 * Runs one dialog, picked by its name in the first argument, against a database and prints what
 * the dialog returned. The setup happens in a fixed order before any dialog is built: the
 * provider, then the application and its user, then the compatibility views. The language is read
 * only after that. Every dialog case receives the same provider `wtdp` and language `wtl`. The
 * helpers `ShowControls` and `Progress` cover the two cases that build their own form or
 * indicator. The exit code is 2 for a missing or unknown dialog name and 0 once the chosen dialog
 * has closed.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Controls;
using GalviDex.ZendaVia;
using GalviDex.ZendaVia.Controls;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.Examples
{
    /// <summary>
    /// Opens the library's dialog named by the first argument on a LanriNor database, as a LanriNor
    /// program does: it creates the database's provider, starts the application with its language
    /// and the user Admin, makes the views that the reporting application reads, shows the dialog
    /// (a notice only while it is not switched off) and prints what the dialog gave back. "Controls" shows
    /// a plain form with the library's selection controls.
    /// Usage: Dialogs.exe &lt;dialog&gt; [&lt;database&gt;]; the database is WTData.mdb in the current
    /// folder unless given.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms expects its UI thread in a single-threaded apartment, and common dialogs
        /// and clipboard calls fail without it.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Dialogs.exe <dialog> [<database>]");
                // Exit code 2 tells a usage error apart from the 0 returned after a dialog ran.
                return 2;
            }
            // `GetFullPath` resolves a relative name against the current folder, so the bare
            // default name becomes an absolute path inside the folder the program was started
            // from.
            WTDataProvider wtdp = WTDataProvider.GetInstance(Path.GetFullPath(args.Length > 1 ? args[1] : "WTData.mdb"), null, "", "", true);
            ZendaViaApplication.Initialize("Admin", ZendaViaConst.ZENDAVIA_APP_CODE, ZendaViaConst.ZENDAVIA_APP_CODE);
            ZendaViaApplication.appUser = AppUser.GetUserByName(wtdp, "Admin");
            WTID.CreateCompatibilityViews(wtdp);
            // The language is taken from the application only after `Initialize` has run, and
            // every dialog below shares it.
            WTLanguage wtl = ZendaViaApplication.WTLang;
            switch (args[0])
            {
                case "ClassSearch":
                    ClassSearch classSearch = ClassSearch.GetInstance(wtdp, wtl);
                    // Both handlers are attached before `ShowDialog`, so they print while the
                    // modal loop runs. The dialog result is printed afterwards, once the dialog
                    // has closed.
                    classSearch.DataCommitted += (sender, e) => Console.WriteLine("class " + e.Value);
                    classSearch.Cancelled += (sender, e) => Console.WriteLine("cancelled");
                    Console.WriteLine(classSearch.ShowDialog());
                    break;
                case "MaskSelectForm":
                    Console.WriteLine("mask " + new MaskSelectForm(wtdp).GetMaskNr());
                    break;
                case "RCSettingsForm":
                    // The settings object is handed to the form. Its tracking values are printed
                    // whatever the dialog result was, so the line shows their state after the form
                    // closed.
                    RevisionControlSettings rcs = new RevisionControlSettings(wtdp);
                    Console.WriteLine(RCSettingsForm.GetInstance(wtdp, wtl, rcs).ShowDialog());
                    Console.WriteLine("{0} parts={1} tools={2} toollists={3}", rcs.TrackMode, rcs.TrackParts, rcs.TrackTools, rcs.TrackToolLists);
                    break;
                case "SOMessageBox":
                    // The box is skipped while the flag is already set. The flag is read again
                    // afterwards to show whether the box changed it.
                    if (!LocalSettings.GetInstance().NoDispSOld)
                        SOMessageBox.GetSOldInstance().ShowDialog();
                    Console.WriteLine("don't show again: " + LocalSettings.GetInstance().NoDispSOld);
                    break;
                case "DBSizeCheckSOMessageBox":
                    if (!LocalSettings.GetInstance().NoDispDBSize)
                        new DBSizeCheckSOMessageBox("Access", 2, new[] { "SQL Server" }).ShowDialog();
                    Console.WriteLine("don't show again: " + LocalSettings.GetInstance().NoDispDBSize);
                    break;
                case "SetSentinelServer":
                    Console.WriteLine(new SetSentinelServer(wtdp).ShowDialog());
                    break;
                case "SelectOwnerForm":
                    SelectOwnerForm owners = new SelectOwnerForm(wtdp);
                    owners.DataChanged += (sender, e) => Console.WriteLine("owner " + e.Value);
                    Console.WriteLine(owners.ShowDialog());
                    break;
                case "WTGenericSearchForm":
                    // The provider and the report location are set in the initializer before the
                    // translator is built for this form and before `Initialize` receives the grid.
                    WTGenericSearchForm search = new WTGenericSearchForm { WTDP = wtdp, ReportTreeLocation = "Tools" };
                    search.Translator = new FormTranslator(wtl, search);
                    // The grid is read-only, uses full-row selection and has no new-row line, so
                    // each pick is one whole tool row.
                    search.Initialize(new WTDataBoundDataGridView { SQL = "SELECT Nr, Descript FROM Tools ORDER BY Nr", ValueMember = "Nr",
                        AutoFilter = true, AllowUserToAddRows = false, ReadOnly = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill });
                    search.DataChanged += (sender, e) => Console.WriteLine("tool " + e.Value);
                    Console.WriteLine(search.ShowDialog());
                    break;
                case "Controls":
                    ShowControls(wtdp);
                    break;
                case "ProgressFormIndicator":
                    // No details indicator is passed, so `Progress` substitutes a dummy and runs
                    // the same loop.
                    Progress(new ProgressFormIndicator(), null);
                    break;
                case "DetailedProgressFormIndicator":
                    DetailedProgressFormIndicator detailed = new DetailedProgressFormIndicator();
                    // The detailed form supplies its own second indicator, which counts the parts
                    // inside each step.
                    Progress(detailed, detailed.GetSecondProgressIndicator());
                    break;
                default:
                    Console.Error.WriteLine("unknown dialog " + args[0]);
                    return 2;
            }
            return 0;
        }

        /// <summary>
        /// The selection controls on a plain form: each keeps the user's choice under its name in
        /// AppUserSelections, which is printed when the form closes.
        /// </summary>
        private static void ShowControls(WTDataProvider wtdp)
        {
            // The check box is created first because the class list refers to it as
            // `MasterCheckBox`.
            AppUserSelectableCheckBox allClasses = new AppUserSelectableCheckBox { Text = "All classes", SelPropertyName = "SelAllClasses" };
            // The lists are typed as the common base class, so `AddRange` and the `Load` handler
            // can treat all four alike.
            CriterionComboBox[] lists = {
                new AccountsComboBox { SelPropertyName = "SelAccountNr", Criterion = new SimpleCriterion("AccountNr") },
                new CatalogsComboBox { SelPropertyName = "SelOwnerNr", Criterion = new SimpleCriterion("OwnerNr") },
                new ClassesComboBox { SelPropertyName = "SelClassNr", Criterion = new SimpleCriterion("ClassNr"), MasterCheckBox = allClasses },
                new NCObjectTypesComboBox { SelPropertyName = "SelNCObjectTypeNr", Criterion = new SimpleCriterion("NCObjectTypeNr") } };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.Add(allClasses);
            panel.Controls.AddRange(lists);
            // Because this button has a `DialogResult` and is the form's `CancelButton`, both a
            // click and Esc close the modal form without any handler.
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            panel.Controls.Add(close);
            Form form = new Form { Text = "Selections", ClientSize = new System.Drawing.Size(240, 190), CancelButton = close };
            form.Controls.Add(panel);
            // Data is loaded once the form loads. Each saved selection is restored only after its
            // list has been filled, so the stored number can match an item.
            form.Load += (sender, e) =>
            {
                foreach (CriterionComboBox list in lists)
                {
                    // Width 200 fits the lists inside the 240-pixel client area.
                    list.Width = 200;
                    list.LoadData(wtdp);
                    list.RestoreAppUserSelection();
                }
                allClasses.RestoreAppUserSelection();
            };
            form.ShowDialog();
            // The selections are read after `ShowDialog` returns, so they hold what the controls
            // kept when the form closed.
            AppUserSelections selections = AppUserSelections.GetInstance();
            Console.WriteLine("all classes {0}, account {1}, owner {2}, class {3}, NC object type {4}", selections.SelAllClasses,
                selections.GetIntSetting("SelAccountNr"), selections.GetIntSetting("SelOwnerNr"), selections.GetIntSetting("SelClassNr"),
                selections.GetIntSetting("SelNCObjectTypeNr"));
        }

        /// <summary>
        /// Five steps of a second, each in four parts that the details show.
        /// </summary>
        private static void Progress(IProgressIndicator indicator, IProgressIndicator details)
        {
            // A null details indicator becomes a dummy, so the loop can call it without checks.
            details = details ?? new DummyProgressIndicator();
            // The `using` block disposes the indicator even if a step throws.
            using (indicator)
            {
                // The outer indicator counts five steps. The details are re-initialised to four at
                // each step: 4 × 250 ms gives one second per step and about five seconds in all.
                indicator.Init(5);
                indicator.Show();
                for (int step = 1; step <= 5; step++)
                {
                    indicator.SetText("Step " + step);
                    details.Init(4);
                    for (int part = 0; part < 4; part++)
                    {
                        Thread.Sleep(250);
                        details.PerformStep();
                    }
                    indicator.PerformStep();
                }
            }
            Console.WriteLine("done");
        }
    }
}
