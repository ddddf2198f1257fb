/*
 * Sets up and resolves the tree of named data paths stored through DataPaths. InitAll builds one
 * root entry, then four group entries, then their child entries, in that order, so that each
 * child's UpNr can take its parent's number; it then adds the per-workstation Local children and
 * copies default configuration files. Two tables map a path name to a folder: GetDefaultPath gives
 * real folders under the application data root, and GetDataPathDGVDefaultPath gives the same
 * folders prefixed with the FileServerPH placeholder. RealPath turns that placeholder back into
 * the file server path that DBFileServerPath looks up and caches in fsp.
 */
using System.Collections.Generic;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    public static class DataPathHelper
    {
        /// <summary>
        /// Used as four things at once: the DataPaths name of the file server entry, the language
        /// key for its caption, the registry key compared in DBFileServerPath, and a case label in
        /// both default tables. Renaming it changes all four lookups.
        /// </summary>
        public const string FSPDPName = "FileServerPath";
        /// <summary>
        /// Bracketed placeholder that GetDataPathDGVDefaultPath writes and RealPath replaces
        /// case-insensitively. It stays null until InitAll runs, so both methods need InitAll
        /// first. Example: a caption "Server" gives "[Server]", and RealPath("[server]JPG\") then
        /// yields DBFileServerPath followed by JPG\.
        /// </summary>
        public static string FileServerPH;
        /// <summary>
        /// Reads the file server path lazily. The cached fsp is reused only while it is non-empty
        /// and equal to the registry value stored under FSPDPName. Otherwise the DataPaths entry is
        /// read again from the default provider.
        /// </summary>
        public static string DBFileServerPath
        {
            get
            {
                if (string.IsNullOrEmpty(fsp) || fsp != WTDataPaths.GetRegistry(FSPDPName))
                {
                    // A null result means no entry with that name was found. The fallback is then
                    // the UserData folder under WTIO.ApplicationDataRootDirectory, as given by
                    // GetDefaultPath.
                    var ret = DataPaths.GetDataPathByName(WTDataProvider.GetDefaultInstance(), FSPDPName);
                    if (ret == null)
                        fsp = GetDefaultPath(FSPDPName);
                    else
                        fsp = ret.DataPath;
                }
                return fsp;
            }
        }
        /// <summary>
        /// Cache behind DBFileServerPath; a null or empty value forces a new lookup on the next
        /// read.
        /// </summary>
        private static string fsp;

        /// <summary>
        /// Order matters. The placeholder is set before any entry is initialized. The level 1 and
        /// level 2 entries are initialized before the level 3 array is built, because each child
        /// reads its parent's NrAsInt when it is constructed. The Local children and the config
        /// copy run last. workstationId only reaches the Local children created by SetupLocalPaths.
        /// </summary>
        public static void InitAll(int workstationId)
        {
            // Zuerst PH für FileServerPath setzen in Abhängigkeit von der Sprache!
            WTLanguageEntry entry = WTLanguage.GetDefaultInstance().GetEntry("DB", "DataPaths", FSPDPName);
            // Uses the localized caption of the FileServerPath entry when it is non-empty, else
            // the constant itself. Example: an empty caption yields "[FileServerPath]" once the
            // next line adds the brackets.
            FileServerPH = !string.IsNullOrEmpty(entry.Caption) ? entry.Caption : FSPDPName;
            FileServerPH = "[" + FileServerPH + "]";

            var wtdp = WTDataProvider.GetDefaultInstance();

            // Ebene 1
            var wtdpGeneral = new DataPaths() { WTDP = wtdp, Pos = 1, DPName = "General" }.Init();

            // Ebene 2 
            var wtdpParts = new DataPaths() { WTDP = wtdp, Pos = 2, DPName = "Parts" }.Init();
            var wtdpTools = new DataPaths() { WTDP = wtdp, Pos = 3, DPName = "Tools" }.Init();
            var wtdpLists = new DataPaths() { WTDP = wtdp, Pos = 4, DPName = "Lists" }.Init();
            var wtdpLocal = new DataPaths() { WTDP = wtdp, Pos = 5, DPName = "Local" }.Init(); // intern; muss nicht mehr gezeigt werden -> DataPathsView

            // Ebene 3
            DataPaths[] dplist = new DataPaths[]
            {
                // General
                new DataPaths() { WTDP = wtdp, UpNr = wtdpGeneral.NrAsInt, Pos = 1, DPName = FSPDPName }, // FileServerPath
                new DataPaths() { WTDP = wtdp, UpNr = wtdpGeneral.NrAsInt, Pos = 2, DPName = "DefUserReports", DontSetPathOnInit = true }, // <- wird SetupLocalPath initialisiert!!!
                new DataPaths() { WTDP = wtdp, UpNr = wtdpGeneral.NrAsInt, Pos = 3, DPName = "PresetDefs" }, // <- PFC-Files, die von der PC-Gruppe verwendet werden
                new DataPaths() { WTDP = wtdp, UpNr = wtdpGeneral.NrAsInt, Pos = 4, DPName = "Catalogs" },

                // Parts
                new DataPaths() { WTDP = wtdp, UpNr = wtdpParts.NrAsInt, Pos = 1, DPName = "PartsLink" },
                new DataPaths() { WTDP = wtdp, UpNr = wtdpParts.NrAsInt, Pos = 2, DPName = "PartsJPG" },
                new DataPaths() { WTDP = wtdp, UpNr = wtdpParts.NrAsInt, Pos = 3, DPName = "Parts3D" },

                // Tools
                new DataPaths() { WTDP = wtdp, UpNr = wtdpTools.NrAsInt, Pos = 1, DPName = "ToolsLink" },
                new DataPaths() { WTDP = wtdp, UpNr = wtdpTools.NrAsInt, Pos = 2, DPName = "ToolsJPG" },
                new DataPaths() { WTDP = wtdp, UpNr = wtdpTools.NrAsInt, Pos = 3, DPName = "Tools3D" },

                // Lists
                new DataPaths() { WTDP = wtdp, UpNr = wtdpLists.NrAsInt, Pos = 1, DPName = "ListsLink" }
            };

            // Pos restarts at 1 under each parent, and the entries are flagged and initialized in
            // array order.
            foreach (var dataPath in dplist)
            {
                dataPath.IsDataPath = true; // <-- Flag gesetzt (DataPaths mit/ohne Unterpfade) damit besondere Versorgung ab Datei WTDataPathsView.cs Methode GetDataPaths möglich ist.
                dataPath.Init();
            }

            // Setup DataPaths.Local per Workstation
            SetupLocalPaths(workstationId);

            // WTComp.xml, WTPresettingTool.cfg:
            // Dateien nach /Conf im MCAM-FileServerPath kopieren um volle Konfigurationsflexibilität zu haben.
            // Falls das Verzeichnis nicht beschreibbar ist, bitte manuelle Anpassung nach
            // der Installation durchführen.
            CheckAndCopyConfigFiles();
        }

        /// <summary>
        /// Creates the Conf folder under WTDataPaths.FileServerPath. It then copies each listed
        /// file from its .default variant in the application root into WTIO.GlobalConfigDirectory,
        /// skipping targets that already exist so that edited copies are never overwritten. An
        /// IOException from any step is replaced by a new one with a localized message (with an
        /// English fallback) that names the Conf folder and lists the file names one per line.
        /// </summary>
        public static void CheckAndCopyConfigFiles()
        {
            string[] filenames = new string[] { "WTComp.xml", "WTPresettingTool.cfg" }; // müssen im LanriNor-ApplicationRootDirectory liegen
            try
            {
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(WTDataPaths.FileServerPath, "Conf")))
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(WTDataPaths.FileServerPath, "Conf"));

                foreach (var file in filenames)
                {
                    // Example: WTComp.xml is copied from WTComp.default.xml, and
                    // WTPresettingTool.cfg from WTPresettingTool.default.cfg.
                    var fromPath = System.IO.Path.Combine(WTIO.WTApplicationRootDirectory, System.IO.Path.GetFileNameWithoutExtension(file) + ".default" + System.IO.Path.GetExtension(file));
                    var toPath = System.IO.Path.Combine(WTIO.GlobalConfigDirectory, file);
                    if (!System.IO.File.Exists(toPath))
                        System.IO.File.Copy(fromPath, toPath);
                }
            }
            catch (System.IO.IOException)
            {
                throw new System.IO.IOException(string.Format(WTLanguage.GetInstance("OBRETIX").GetMsgSafe(328, "The directory \n{0}\n isn't writeable and some configuration files are missing. Please copy following files manually from the LanriNor installation directory:\n{1}")
                      , System.IO.Path.Combine(WTDataPaths.FileServerPath, "Conf"), string.Join(System.Environment.NewLine, filenames)));
            }
        }

        /// <summary>
        /// Erstellt Einträge in DataPaths nach Workstation dem Type "Local"
        /// </summary>
        /// <param name="workstationId"></param>
        public static void SetupLocalPaths(int workstationId)
        {
            // Can also be called on its own, since it initializes the Local group entry itself
            // instead of using the one from InitAll. It then creates Export, Temp and
            // LocalUserReports under that group, each tagged with workstationId.
            WTDataProvider wtdp = WTDataProvider.GetDefaultInstance();
            var wtdpLocal = new DataPaths() { WTDP = wtdp, Pos = 5, DPName = "Local" }.Init();

            DataPaths[] dplist = new DataPaths[]
            {
                    new DataPaths() {WTDP = wtdp, UpNr = wtdpLocal.NrAsInt, Pos = 1, DPName = "Export", WorkstationId = workstationId },
                    new DataPaths() {WTDP = wtdp, UpNr = wtdpLocal.NrAsInt, Pos = 2, DPName = "Temp", WorkstationId = workstationId },
                    new DataPaths() {WTDP = wtdp, UpNr = wtdpLocal.NrAsInt, Pos = 3, DPName = "LocalUserReports", DontSetPathOnInit = true, WorkstationId = workstationId }, //<- wird nicht initialisiert und bleibt davon unberührt!!!
            };

            foreach (var dataPath in dplist)
            {
                dataPath.IsDataPath = true; // <-- Flag gesetzt (DataPaths mit/ohne Unterpfade) damit besondere Versorgung ab Datei WTDataPathsView.cs Methode GetDataPaths möglich ist.
                dataPath.Init();
            }
        }

        /// <summary>
        /// Returns the real default folder for a path name. Names not listed fall through to an
        /// empty string. DefUserReports also yields empty, and so does LocalUserReports, which
        /// delegates to it. Example: "Parts3D" gives
        /// &lt;ApplicationDataRootDirectory&gt;\UserData\3D\Parts\, while PartsLink, ToolsLink and
        /// ListsLink all share UserData\Docs\.
        /// </summary>
        public static string GetDefaultPath(string DPName)
        {
            string FileUserData = System.IO.Path.Combine(WTIO.ApplicationDataRootDirectory, @"UserData\");
            string path = "";
            switch (DPName)
            {
                // Ebene 3
                case FSPDPName:
                    path = FileUserData; break;
                case "DefUserReports":
                    path = string.Empty; break;
                case "PresetDefs":
                    path = System.IO.Path.Combine(FileUserData, @"Presetting\"); break;
                case "Catalogs":
                    path = FileUserData; break;

                // Parts
                case "PartsLink":
                    path = System.IO.Path.Combine(FileUserData, @"Docs\"); break;
                case "PartsJPG":
                    path = System.IO.Path.Combine(FileUserData, @"JPG\"); break;
                case "Parts3D":
                    path = System.IO.Path.Combine(FileUserData, @"3D\Parts\"); break;

                // Tools
                case "ToolsLink":
                    path = System.IO.Path.Combine(FileUserData, @"Docs\"); break;
                case "ToolsJPG":
                    path = System.IO.Path.Combine(FileUserData, @"JPG\"); break;
                case "Tools3D":
                    path = System.IO.Path.Combine(FileUserData, @"3D\Tools\"); break;

                // Lists
                case "ListsLink":
                    path = System.IO.Path.Combine(FileUserData, @"Docs\"); break;

                // Local
                case "Export":
                    path = System.IO.Path.Combine(WTIO.ApplicationDataRootDirectory, @"Export\"); break;
                case "Temp":
                    path = System.IO.Path.Combine(WTIO.ApplicationDataRootDirectory, @"Temp\"); break;
                case "LocalUserReports":
                    path = GetDefaultPath("DefUserReports"); break;
            }
            return path;
        }
        /// <summary>
        /// Same names as GetDefaultPath, but file server folders are written as FileServerPH plus a
        /// relative part, so they follow the server path once passed through RealPath.
        /// FileServerPath itself, Export and Temp stay absolute. Example: with FileServerPH
        /// "[FileServerPath]", "ToolsJPG" gives "[FileServerPath]JPG\".
        /// </summary>
        public static string GetDataPathDGVDefaultPath(string DPName)
        {
            string path = "";
            switch (DPName)
            {
                // Ebene 3
                case FSPDPName:
                    path = GetDefaultPath(FSPDPName); break;
                case "DefUserReports":
                    path = string.Empty; break;
                case "PresetDefs":
                    path = FileServerPH + @"Presetting\"; break;
                case "Catalogs":
                    path = FileServerPH; break;

                // Parts
                case "PartsLink":
                    path = FileServerPH + @"Docs\"; break;
                case "PartsJPG":
                    path = FileServerPH + @"JPG\"; break;
                case "Parts3D":
                    path = FileServerPH + @"3D\Parts\"; break;

                // Tools
                case "ToolsLink":
                    path = FileServerPH + @"Docs\"; break;
                case "ToolsJPG":
                    path = FileServerPH + @"JPG\"; break;
                case "Tools3D":
                    path = FileServerPH + @"3D\Tools\"; break;

                // Lists
                case "ListsLink":
                    path = FileServerPH + @"Docs\"; break;

                // Local
                case "Export":
                    path = System.IO.Path.Combine(WTIO.ApplicationDataRootDirectory, @"Export\"); break;
                case "Temp":
                    path = System.IO.Path.Combine(WTIO.ApplicationDataRootDirectory, @"Temp\"); break;
                case "LocalUserReports":
                    path = GetDataPathDGVDefaultPath("DefUserReports"); break; // s.o.
            }
            return path;
        }

        // Liste mit den erlaubten Pfadnamen für bearbeitungsfreundlichere Arbeit!!!
        public static List<string> LocalDataPathNames => new List<string> { "Export", "Temp", "LocalUserReports" };

        /// <summary>
        /// Ersetzt [FileServerPath] im path mit dem realen Pfad
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string RealPath(string path) => path.Replace(FileServerPH, DBFileServerPath, System.StringComparison.InvariantCultureIgnoreCase);
    }
}
