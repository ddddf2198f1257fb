/*
 * Holds the static state shared by both halves of WTCAMInterfaceApp: the data generator and
 * provider, the run's return code, the parsed arguments, the export type and a registry key named
 * after the executable.
 */
using System.IO;

using Datos.TALLANOR.Util;
using GalviDex.Base;
using TalreVo.Mappings;
using System.Windows.Forms;
using Datos.WTCAMInterface.Configuration;

namespace Datos.WTCAMInterface
{
    public abstract partial class WTCAMInterfaceApp
    {
        public static IFDataGenerator dataGenerator;

        public static WTDataProvider wtDP;

        /// <summary>
        /// Starts as OK; CAMMain sets it to Error only on the quiet-mode license failure.
        /// </summary>
        public static ReturnCodeType ReturnCode = ReturnCodeType.OK;

        public static WTAppExceptionHandler WTExcHandler =
            new WTAppExceptionHandler("An error has occured. See log for details.");


        public static WTCAMInterfaceAppArguments parsedArgs;

        public static ExportType ExportAs;

        public static string myRegistryRoot = "HKEY_CURRENT_USER\\Software\\Datos\\" 
            + Path.GetFileNameWithoutExtension(Application.ExecutablePath);
    }
}
