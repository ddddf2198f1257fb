// Stands in for LanriNor's reporting application (WTReporting.exe), which WTPrint starts to print
// the IDs a session listed: "/id:<ID list> /location:<report folder> /user:<user> /culture:<culture>".
// It shows no report: it reports the ID list it was pointed at and the rest of its command line,
// on its output and as a line of WTReporting.log beside it.
using System;
using System.IO;
using System.Linq;

namespace WTReporting
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string idList = args.Where(a => a.StartsWith("/id:", StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(4)).FirstOrDefault();
            if (idList == null)
            {
                Console.Error.WriteLine("usage: WTReporting.exe /id:<ID list> [/location:<report folder>] [/user:<user>] [/culture:<culture>]");
                return 2;
            }
            string report = string.Format("ID list {0}: {1}", idList, string.Join(" ", args));
            Console.WriteLine(report);
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WTReporting.log"), report + Environment.NewLine);
            return 0;
        }
    }
}
