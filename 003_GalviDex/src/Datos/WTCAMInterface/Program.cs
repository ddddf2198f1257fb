/*
 * Starts the CAM interface and turns any failure into an error exit code. The data generator is
 * assigned before the command line is read, so both paths below use it. A first argument
 * containing "/config" opens a settings form for a .cfg file next to the executable; that form is
 * limited to three keys. Any other command line runs the export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Datos.WTCAMInterface.Configuration;

namespace Datos.WTCAMInterface
{
    public class WTCAMInterface : WTCAMInterfaceApp
    {
        [STAThread]
        static int Main(string[] cmdLine)
        {
            try
            {
                WTCAMInterfaceApp.dataGenerator = new Datos.WTDorririaInterface.CAMDataGenerator();
                // The argument is lower-cased and searched with Contains, so "/CONFIG" and
                // "/configure" also open the form.
                if (cmdLine.Length > 0 && cmdLine[0].ToLower().Contains("/config"))                        // Configure CAM Interface
                {
                    ConfigurationForm ConfForm = new ConfigurationForm(Path.ChangeExtension(Application.ExecutablePath, ".cfg"),
                                                                       new List<string>(new string[] { "OutputPath", "UserModelsPath", "SelectCutData" }));
                    ConfForm.Text = Path.GetFileNameWithoutExtension(Application.ExecutablePath) + " Configuration";
                    WTCAMInterfaceApp.OpenConfigurationGUI(ConfForm);
    
                }
                else
                    WTCAMInterfaceApp.CAMMain(cmdLine);
            }
            catch (WTException e)
            {
                // WTException messages are shown to the user as a warning, while any other
                // exception goes to the shared handler; both set the Error code.
                MessageBox.Show(e.Message, Path.GetFileNameWithoutExtension(Application.ExecutablePath), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                WTCAMInterfaceApp.ReturnCode = ReturnCodeType.Error;
            }
            catch (Exception e)
            {
                WTCAMInterfaceApp.WTExcHandler.ProcessException(e);
                WTCAMInterfaceApp.ReturnCode = ReturnCodeType.Error;
            }
            // The exit code is read after either path, including after a catch block has set
            // ReturnCode to Error.
            return WTCAMInterfaceApp.ReturnCodeInt;
        }
    }
}
