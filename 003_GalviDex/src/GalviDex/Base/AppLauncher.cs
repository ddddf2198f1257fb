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
}
