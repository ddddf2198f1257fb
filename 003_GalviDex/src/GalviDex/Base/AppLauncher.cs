using System.Diagnostics;

namespace GalviDex.Base
{
    /// <summary>
    /// Starts other programs.
    /// </summary>
    public static class AppLauncher
    {
        /// <summary>
        /// Starts the program with the arguments; with waitForExit returns once it has ended.
        /// </summary>
        public static void Launch(string fileName, string arguments, bool waitForExit, bool useShellExecute)
        {
            using (Process process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = useShellExecute }))
            {
                if (waitForExit)
                    process.WaitForExit();
            }
        }
    }

    /// <summary>
    /// Opens a file with the program the system associates with it.
    /// </summary>
    public class GenericAppLauncher
    {
        private readonly string fileName;

        public GenericAppLauncher(string fileName)
        {
            this.fileName = fileName;
        }

        public void LaunchApp()
        {
            AppLauncher.Launch(fileName, "", false, true);
        }
    }

    /// <summary>
    /// Starts LanriNor's reporting application, WTReporting.exe beside the application.
    /// </summary>
    public class WTReportingAppLauncher
    {
        /// <summary>
        /// Starts it with the arguments (e.g. " /id:IDList /location:root\Tools"), for the user,
        /// in the culture.
        /// </summary>
        public void LaunchWTApp(string arguments, string user, string culture)
        {
            AppLauncher.Launch(System.IO.Path.Combine(WTIO.WTApplicationRootDirectory, "WTReporting.exe"),
                string.Format("{0} /user:{1} /culture:{2}", arguments.Trim(), user, culture), false, false);
        }
    }
}
