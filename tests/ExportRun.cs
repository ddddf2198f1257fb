using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Datos.WTCAMInterface;
using Datos.WTDorririaInterface;
using GalviDex.Base;
using TalreVo.Mappings;

namespace GalviDex.Tests
{
    /// <summary>
    /// One export on a sample database: what CAMMain does after the licence check (which always
    /// refuses here), with the cfg settings given as fields. Exports run on one STA thread that
    /// owns the exporter's forms, as the program's main thread does.
    /// </summary>
    public class ExportRun
    {
        public readonly SampleDatabase Db = new SampleDatabase();
        public bool Quiet = true;
        public bool SelectCutData;
        public bool IgnoreTransferredFlag;
        public ToolIDType ToolID = ToolIDType.ID;

        /// <summary>
        /// A run starts as the program does: nothing selected yet.
        /// </summary>
        public ExportRun()
        {
            OnUiThread(() =>
            {
                foreach (string selection in new[] { "_MatNr", "_MatClassNr", "store" })
                {
                    FieldInfo field = typeof(IFDataGenerator).GetField(selection, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            });
            AppUserSelections.GetInstance().SelMaterialNr = AppUserSelections.GetInstance().SelMatClassNr = 0;
            TempSettings.GetInstance().ActiveCutDataNrT = null;
        }

        public string OutputPath { get { return Path.Combine(Db.Folder, "Exchange"); } }
        public string UserModelsFolder = "UserModels";
        public string UserModelsPath { get { return Path.Combine(Db.Folder, UserModelsFolder); } }

        /// <summary>
        /// Exports as "/T 1" would and returns the exchange file's lines; the header is line 0.
        /// </summary>
        public string[] Export(string exportSwitch, string value)
        {
            OnUiThread(() =>
            {
                SetSetting("AppBaseName", "WTCAMInterface");
                SetSetting("LanriNorAppPath", Db.FrontEnd);
                SetSetting("OutputPath", OutputPath);
                SetSetting("UserModelsPath", UserModelsPath);
                SetSetting("Quiet", Quiet);
                SetSetting("SelectCutData", SelectCutData);
                SetSetting("Ignore_TransferredFlag", IgnoreTransferredFlag);
                SetSetting("TIDType", ToolID);
                WTCAMInterfaceApp.parsedArgs = new WTCAMInterfaceAppArguments();
                WTCAMInterfaceApp.dataGenerator = new CAMDataGenerator();
                WTCAMInterfaceApp.wtDP = Db.Open();
                Directory.CreateDirectory(OutputPath);
                Directory.CreateDirectory(UserModelsPath);
                WTCAMInterfaceApp.dataGenerator.SetEnvironment(WTCAMInterfaceApp.wtDP, OutputPath, UserModelsPath, Db.FrontEnd);
                switch (exportSwitch)
                {
                    case "/T":
                        WTCAMInterfaceApp.parsedArgs.tool = value;
                        WTCAMInterfaceApp.ExportAs = ExportType.Tool;
                        WTCAMInterfaceApp.dataGenerator.generateTool(value);
                        break;
                    case "/L":
                        WTCAMInterfaceApp.parsedArgs.list = value;
                        WTCAMInterfaceApp.ExportAs = ExportType.List;
                        WTCAMInterfaceApp.dataGenerator.generateList(value);
                        break;
                    case "/I":
                        WTCAMInterfaceApp.parsedArgs.listIdent = value;
                        WTCAMInterfaceApp.ExportAs = ExportType.List;
                        WTCAMInterfaceApp.dataGenerator.generateListByIdent(value);
                        break;
                    case "/M":
                        WTCAMInterfaceApp.parsedArgs.machine = value;
                        WTCAMInterfaceApp.ExportAs = ExportType.Machine;
                        WTCAMInterfaceApp.dataGenerator.generateMachine(value);
                        break;
                }
                WTCAMInterfaceApp.dataGenerator.generateExchangeFiles();
                WTCAMInterfaceApp.wtDP.CloseConnection();
            });
            return File.ReadAllLines(Path.Combine(OutputPath, "WTCAMInterface.csv"));
        }

        /// <summary>
        /// The value of the named column in the row of the tool (toolid column).
        /// </summary>
        public static string Field(string[] lines, string toolId, string column)
        {
            int index = Array.IndexOf(lines[0].Split(';'), column);
            return lines.Skip(1).Select(l => l.Split(';')).First(f => f[0] == toolId)[index].Trim();
        }

        private static void SetSetting(string name, object value)
        {
            typeof(WTCAMInterfaceApp).GetProperty(name, BindingFlags.Public | BindingFlags.Static).SetValue(null, value, null);
        }

        private static readonly BlockingCollection<Action> uiWork = new BlockingCollection<Action>();

        static ExportRun()
        {
            Thread ui = new Thread(() =>
            {
                // What the program's main thread gets with its first form.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in uiWork.GetConsumingEnumerable())
                    action();
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        public static void OnUiThread(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                uiWork.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// The form's controls of type T, nested ones included.
        /// </summary>
        public static IEnumerable<T> Controls<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T nested in Controls<T>(child))
                    yield return nested;
            }
        }

        /// <summary>
        /// The form's control of type T with that name.
        /// </summary>
        public static T Control<T>(Control parent, string name) where T : Control
        {
            return Controls<T>(parent).Single(c => c.Name == name);
        }

        /// <summary>
        /// A click on the control, as the mouse gives it.
        /// </summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Answers the next form of type T that shows, on the form's own thread, when its message
        /// loop is idle.
        /// </summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            EventHandler onIdle = null;
            onIdle = delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                Application.Idle -= onIdle;
                answer(form);
            };
            Application.Idle += onIdle;
        }
    }
}
