/*
 * Runs a CAM export. CAMMain reads the section named after the executable from the .cfg file
 * beside it, opens the data provider and checks the license. It then requires exactly one
 * command-line option, loads the remaining settings into the static properties and creates and
 * records the output folders. Finally it hands the request to the static dataGenerator and closes
 * the connection. The ConfigurationAttr marks tie properties to config keys, defaults and control
 * types, and OpenConfigurationGUI drives a configuration form through its load steps in a fixed
 * order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;

using Datos.TALLANOR.Util;
using CommandLineParser = Datos.TALLANOR.Util.CommandLineParser;
using GalviDex.Base;
using TalreVo.Mappings;
using Datos.WTCAMInterface.Configuration;

namespace Datos.WTCAMInterface
{
    public abstract partial class WTCAMInterfaceApp
    {
        #region CONFIG VARIABLES
        /// <summary>
        /// Backing fields for the static properties below; CAMMain fills them through the private
        /// setters.
        /// </summary>
        private static string m_OutputPath;

        private static string m_UserModelsPath;

        private static string m_LanriNorAppPath;

        private static string m_appBaseName;

        private static ToolIDType m_TIDType;

        private static bool m_SelectCutData;

        private static bool m_Ignore_TransferredFlag;

        private static bool m_Quiet;
        #endregion

        /// <summary>
        /// Config key OutputPath, no separate help resource, no default in the attribute, and a
        /// folder control.
        /// </summary>
        [ConfigurationAttr("OutputPath", null, null, ConfigMapping.Folder)]
        public static string OutputPath
        {
            get { return m_OutputPath; }
            private set { m_OutputPath = value; }
        }

        [ConfigurationAttr("UserModelsPath", null, null, ConfigMapping.Folder)]
        public static string UserModelsPath
        {
            get { return m_UserModelsPath; }
            private set { m_UserModelsPath = value; }
        }

        public static string LanriNorAppPath
        {
            get { return m_LanriNorAppPath; }
            private set { m_LanriNorAppPath = value; }
        }

        public static string AppBaseName
        {
            get { return m_appBaseName; }
            private set { m_appBaseName = value; }
        }

        /// <summary>
        /// The default is ToolIDType.ID, and the enum type goes to the attribute's Enumerator field
        /// for the Enum mapping.
        /// </summary>
        [ConfigurationAttr("ToolID", null, ToolIDType.ID, ConfigMapping.Enum, typeof(ToolIDType))]
        public static ToolIDType TIDType
        {
            get { return m_TIDType; }
            private set { m_TIDType = value; }
        }

        /// <summary>
        /// The default is the string "false", the same text CAMMain passes as its fallback to
        /// Convert.ToBoolean.
        /// </summary>
        [ConfigurationAttr("SelectCutData", null, "false", ConfigMapping.Bool)]
        public static bool SelectCutData
        {
            get { return m_SelectCutData; }
            private set { m_SelectCutData = value; }
        }

        [ConfigurationAttr("Ignore_TransferredFlag", null, "false", ConfigMapping.Bool)]
        public static bool Ignore_TransferredFlag
        {
            get { return m_Ignore_TransferredFlag; }
            private set { m_Ignore_TransferredFlag = value; }
        }

        [ConfigurationAttr("Quiet", null, "false", ConfigMapping.Bool)]
        public static bool Quiet
        {
            get { return m_Quiet; }
            private set { m_Quiet = value; }
        }

        public static int ReturnCodeInt { get { return (int)ReturnCode; } }

        public static void CAMMain(string[] cmdLine)
        {
            #region configuration read...
            Application.EnableVisualStyles();
            // The file sits beside the executable with the same name, e.g. C:\App\Tool.exe gives
            // C:\App\Tool.cfg and section "Tool".
            string CfgFile = Path.ChangeExtension(Application.ExecutablePath, ".cfg");
            AppBaseName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);

            IniFile WTCAMCfg = new IniFile(CfgFile);
            // With no LanriNorAppPath key, the path comes from the registry WTAppPath value with
            // LanriNor.mde appended, so that value has to end with a separator.
            LanriNorAppPath = WTCAMCfg.ReadValue(
                AppBaseName,
                "LanriNorAppPath",
                Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Datos\\LanriNor", "WTAppPath", "").ToString() + "LanriNor.mde");

            // set our own default into SynWin
            wtDP = WTDataProvider.GetInstance(LanriNorAppPath, null, "", "", false).GetInstanceForLink("WTData", null);

            #region quiet mode
            // Quiet is read before the license check because that check uses it to choose between
            // throwing and exiting; a value Convert.ToBoolean rejects counts as false.
            try
            {
                Quiet = Convert.ToBoolean(WTCAMCfg.ReadValue(AppBaseName, "Quiet", "false"));
            }
            catch (Exception)
            {
                Quiet = false;
            }
            #endregion quiet mode

            // skip here on missing LanriNor License
            if (wtDP.IsWT2010AndAbove && WTRegistryProtection.GetInstance().GetLicense() != WTKeyLicense.Professional)
            {
                if (!Quiet)
                {
                    throw new WTException("LanriNor must be started and you must have a professional license to use the interface.");
                }
                else
                {
                    // In quiet mode nothing is shown: ReturnCode becomes Error and CAMMain returns
                    // before the arguments are parsed.
                    Application.Exit();
                    ReturnCode = ReturnCodeType.Error;
                    return;
                }
            }


            // commandLine parser: check for only one argument
            parsedArgs = new WTCAMInterfaceAppArguments();
            // Parsing starts from a fresh object, so any option not given leaves its field null.
            if (!CommandLineParser.Parser.ParseArguments_withSpaces(cmdLine, parsedArgs))
            {
                throw new WTException(CommandLineParser.Parser.ArgumentsUsage(parsedArgs.GetType()));
            }

            // Counts the non-null public fields: "/T abc" sets only tool and gives 1, while "/T a
            // /L b" gives 2 and no option gives 0, both rejected below.
            int count = 0;
            foreach (FieldInfo fieldInfo in parsedArgs.GetType().GetFields())
            {
                if (fieldInfo.GetValue(parsedArgs) != null)
                {
                    count++;
                }
            }

            if (count != 1)
            {
                throw new WTException(CommandLineParser.Parser.ArgumentsUsage(parsedArgs.GetType()));
            }
            #endregion

            // some extra settings which are not in pgm windows up to now
            OutputPath = WTCAMCfg.ReadValue(AppBaseName, "OutputPath", Application.StartupPath + Path.DirectorySeparatorChar + "Exchange");
            UserModelsPath = WTCAMCfg.ReadValue(AppBaseName, "UserModelsPath", Application.StartupPath + Path.DirectorySeparatorChar + "UserModels");
            try
            {
                SelectCutData = Convert.ToBoolean(WTCAMCfg.ReadValue(AppBaseName, "SelectCutData", "false"));
            }
            catch (Exception)
            {
                SelectCutData = false;
            }
            // Quiet overrides the configured value, so a quiet run never has SelectCutData set.
            if (Quiet)
            {
                SelectCutData = false;
            }
            try
            {
                Ignore_TransferredFlag = Convert.ToBoolean(WTCAMCfg.ReadValue(AppBaseName, "Ignore_TransferredFlag", "false"));
            }
            catch (Exception)
            {
                Ignore_TransferredFlag = false;
            }
            try
            {
                // The name match ignores case, so "id" gives ToolIDType.ID; a name ToolIDType
                // lacks throws ArgumentException and falls back to ID.
                TIDType = (ToolIDType)Enum.Parse(typeof(ToolIDType), WTCAMCfg.ReadValue(AppBaseName, "ToolID", "ToolID"), true);
            }
            catch (ArgumentException)
            {
                TIDType = ToolIDType.ID;
            }

            // A missing folder is created first, then its path is written under myRegistryRoot on
            // every run.
            if (!Directory.Exists(OutputPath))
            {
                Directory.CreateDirectory(OutputPath);
            }
            Microsoft.Win32.Registry.SetValue(myRegistryRoot, "OutputPath", OutputPath);
            if (!Directory.Exists(UserModelsPath))

            {
                Directory.CreateDirectory(UserModelsPath);
            }
            Microsoft.Win32.Registry.SetValue(myRegistryRoot, "UserModelsPath", UserModelsPath);

            // configure data generator
            dataGenerator.SetEnvironment(wtDP, OutputPath, UserModelsPath, LanriNorAppPath);

            // decide which data should be exported to CAM
            switch (cmdLine[0].Substring(0, 2).ToUpper())
            {
                // The case is chosen from the first two characters of cmdLine[0], upper-cased,
                // e.g. "/t123" gives "/T"; the count check above has already required that exactly
                // one option is set.
                case "/T":
                    ExportAs = ExportType.Tool;
                    dataGenerator.generateTool(parsedArgs.tool);
                    break;
                case "/L":
                    ExportAs = ExportType.List;
                    dataGenerator.generateList(parsedArgs.list);
                    break;
                // Lookup by ident still sets ExportAs to List, the same as /L.
                case "/I":
                    ExportAs = ExportType.List;
                    dataGenerator.generateListByIdent(parsedArgs.listIdent);
                    break;
                case "/M":
                    ExportAs = ExportType.Machine;
                    dataGenerator.generateMachine(parsedArgs.machine);
                    break;
                // Any other prefix throws with the usage text.
                default:
                    throw new Exception(CommandLineParser.Parser.ArgumentsUsage(parsedArgs.GetType()));
            }

            // Runs only after one of the generate calls in the switch, because every other path
            // has already thrown.
            dataGenerator.generateExchangeFiles();

            // close connections
            wtDP.CloseConnection();
        }

        /// <summary>
        /// A null form does nothing; otherwise the settings are initialised, read from the config
        /// file and loaded before the dialog opens. A FileNotFoundException from any step becomes a
        /// WTException carrying its message.
        /// </summary>
        protected static void OpenConfigurationGUI(ConfigurationForm ConfigForm)
        {
            try
            {
                if (ConfigForm != null)
                {
                    Application.EnableVisualStyles();
                    ConfigForm.InitSettings();
                    ConfigForm.ReadSettingsFromConfigFile();
                    ConfigForm.LoadSettings();
                    ConfigForm.ShowDialog();
                }
            }
            catch (FileNotFoundException e)
            {
                throw new WTException("Error while opening configuration:\n" + e.Message);
            }
        }
    }
}
