using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.ZendaVia;
using GalviDex.ZendaVia.WTEntities;

namespace GalviDex.Examples
{
    /// <summary>
    /// Opens the library's dialog named by the first argument on a LanriNor database, as a LanriNor
    /// program does: it creates the database's provider and the application's language, shows the
    /// dialog and prints what the dialog gave back.
    /// Usage: Dialogs.exe &lt;dialog&gt; [&lt;database&gt;]; the database is WTData.mdb in the current
    /// folder unless given.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Dialogs.exe <dialog> [<database>]");
                return 2;
            }
            WTDataProvider wtdp = WTDataProvider.GetInstance(Path.GetFullPath(args.Length > 1 ? args[1] : "WTData.mdb"), null, "", "", true);
            WTLanguage wtl = WTLanguage.GetInstance(ZendaViaConst.ZENDAVIA_APP_CODE, false);
            WTApplication.WTDP = wtdp;
            WTApplication.WTLang = wtl;
            switch (args[0])
            {
                case "ClassSearch":
                    ClassSearch classSearch = ClassSearch.GetInstance(wtdp, wtl);
                    classSearch.DataCommitted += (sender, e) => Console.WriteLine("class " + e.Value);
                    classSearch.Cancelled += (sender, e) => Console.WriteLine("cancelled");
                    Console.WriteLine(classSearch.ShowDialog());
                    break;
                case "MaskSelectForm":
                    Console.WriteLine("mask " + new MaskSelectForm(wtdp).GetMaskNr());
                    break;
                case "RCSettingsForm":
                    RevisionControlSettings rcs = new RevisionControlSettings(wtdp);
                    Console.WriteLine(RCSettingsForm.GetInstance(wtdp, wtl, rcs).ShowDialog());
                    Console.WriteLine("{0} parts={1} tools={2} toollists={3}", rcs.TrackMode, rcs.TrackParts, rcs.TrackTools, rcs.TrackToolLists);
                    break;
                case "SOMessageBox":
                    SOMessageBox.GetSOldInstance().ShowDialog();
                    Console.WriteLine("don't show again: " + LocalSettings.GetInstance().NoDispSOld);
                    break;
                case "DBSizeCheckSOMessageBox":
                    new DBSizeCheckSOMessageBox("Access", 2, new[] { "SQL Server" }).ShowDialog();
                    Console.WriteLine("don't show again: " + LocalSettings.GetInstance().NoDispDBSize);
                    break;
                case "SetSentinelServer":
                    Console.WriteLine(new SetSentinelServer(wtdp).ShowDialog());
                    break;
                case "ProgressFormIndicator":
                    Progress(new ProgressFormIndicator(), null);
                    break;
                case "DetailedProgressFormIndicator":
                    DetailedProgressFormIndicator detailed = new DetailedProgressFormIndicator();
                    Progress(detailed, detailed.GetSecondProgressIndicator());
                    break;
                default:
                    Console.Error.WriteLine("unknown dialog " + args[0]);
                    return 2;
            }
            return 0;
        }

        /// <summary>
        /// Five steps of a second, each in four parts that the details show.
        /// </summary>
        private static void Progress(IProgressIndicator indicator, IProgressIndicator details)
        {
            details = details ?? new DummyProgressIndicator();
            using (indicator)
            {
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
