using System;
using System.Diagnostics;
using System.IO;
using GalviDex.Base;
using Xunit;

// The exporter keeps its state in statics and shows forms: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalviDex.Tests
{
    /// <summary>
    /// A fresh copy of the sample LanriNor database (stubs/JetStandIn/sample) in a folder of its own,
    /// with the shape module's stand-in beside the front end, where the exporter looks for it.
    /// </summary>
    public class SampleDatabase
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "galvidex-tests", Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Tests start from a clean store of the settings that LanriNor keeps across program starts.
        /// Under Mono the machine's registry is a folder: the tests' own, so that they need no rights;
        /// it is set before the first use of the registry, which fixes the folder for the process.
        /// </summary>
        static SampleDatabase()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "galvidex-tests", "registry"));
            foreach (string settings in new[] { "AppUserSelections", "AppSettings", "LocalSettings" })
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Stored + settings, false);
        }

        /// <summary>
        /// Where LanriNor keeps its settings, one subkey per settings class.
        /// </summary>
        public const string Stored = @"Software\Datos\LanriNor\";

        public SampleDatabase()
        {
            Process make = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}\" \"{1}\"",
                Path.Combine(RepoRoot, "stubs", "JetStandIn", "sample", "make-sample.sh"), Folder)) { UseShellExecute = false });
            make.WaitForExit();
            Assert.Equal(0, make.ExitCode);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WTxTShape.exe"), Path.Combine(Folder, "WTxTShape.exe"));
        }

        public static string RepoRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "GalviDex.sln")))
                    dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public string FrontEnd { get { return Path.Combine(Folder, "LanriNor.mde"); } }

        /// <summary>
        /// The back end, found as the exporter finds it: through the front end's link of WTData.
        /// </summary>
        public WTDataProvider Open()
        {
            return WTDataProvider.GetInstance(FrontEnd, null, "", "", false).GetInstanceForLink("WTData", null);
        }

        /// <summary>
        /// The back end as the application's default database, as the library's example opens it.
        /// </summary>
        public WTDataProvider OpenDefault()
        {
            return WTDataProvider.GetInstance(Path.Combine(Folder, "WTData.mdb"), null, "", "", true);
        }

        public void Execute(string sql)
        {
            Open().ExecuteNonQuery(sql);
        }
    }
}
