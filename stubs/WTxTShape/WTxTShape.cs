// Stands in for LanriNor's shape module WTxTShape.exe, which the CAM interface runs to draw the tool
// shapes (IFDataGenerator.GenerateShapes). The real module reads the tool from the LanriNor database;
// this one cannot, so for "/T <Nr> /DXF|/GEO /P <folder>" it writes <folder>/<Nr>.dxf (a minimal DXF
// whose header comment names the tool, with an empty ENTITIES section) or <folder>/<Nr>.geo.
// Its file version 2.9.0 (below 3.0.1) makes the interface call it once per tool. The list and machine
// form (/L, /M, /SHOWPROGRESS, /ITF, /CAMID) is accepted but writes nothing, as the tools of a list
// or machine are only known from the database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

[assembly: AssemblyTitle("WTxTShape")]
[assembly: AssemblyVersion("2.9.0.0")]
[assembly: AssemblyFileVersion("2.9.0")]

static class WTxTShape
{
    static int Main(string[] args)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        string format = "dxf";
        for (int i = 0; i < args.Length; i++)
        {
            string arg = args[i].ToUpperInvariant();
            switch (arg)
            {
                case "/DXF":
                case "/GEO":
                    format = arg.Substring(1).ToLowerInvariant();
                    break;
                case "/SHOWPROGRESS":
                case "/ITF":
                    break;
                case "/T":
                case "/L":
                case "/M":
                case "/P":
                case "/CAMID":
                    if (i + 1 >= args.Length)
                        return Fail("Missing value after " + args[i]);
                    values[arg] = args[++i];
                    break;
                default:
                    return Fail("Unknown argument " + args[i]);
            }
        }
        if (!values.ContainsKey("/T"))
        {
            Console.WriteLine("No tool given (/T); lists and machines need the tool database, no shape written.");
            return 0;
        }
        long nr;
        if (!long.TryParse(values["/T"], out nr))
            return Fail("Tool number expected after /T: " + values["/T"]);
        string folder = values.ContainsKey("/P") ? values["/P"] : Environment.CurrentDirectory;
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, nr + "." + format);
        string comment = "Tool " + nr + " shape, written by the WTxTShape stand-in";
        if (format == "dxf")
            File.WriteAllText(file, string.Join("\r\n", new string[] {
                "999", comment,
                "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", "AC1009", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES", "0", "ENDSEC",
                "0", "EOF" }) + "\r\n");
        else
            File.WriteAllText(file, "; " + comment + "\r\n");
        Console.WriteLine(file);
        return 0;
    }

    static int Fail(string message)
    {
        Console.Error.WriteLine("WTxTShape: " + message);
        return 1;
    }
}
