using System.Collections.Generic;
using System.Windows.Forms;

namespace Datos.WTCAMInterface
{
    /// <summary>
    /// Lets the user pick the CAM tool type of a tool whose class names none (or an old style), and
    /// choose whether the pick is stored in the tool's class.
    /// </summary>
    public partial class StyleSelector : Form
    {
        public StyleSelector(List<IFDataGenerator.CAMTool> allTypes, toolDataContainer td, IFDataGenerator.CAMTool preselectedOldStyleOrNull)
        {
            InitializeComponent();
            AddToolInfo("Tool ID", td.ID);
            AddToolInfo("Description", td.Descript);
            AddToolInfo("Class", td.ClassesName);
            AddToolInfo("CAM style", td.ToolStyle);
            lblPrompt.Text = preselectedOldStyleOrNull == null
                ? "The tool's class names no known CAM tool type. Select one:"
                : "The tool's class names an old style. Confirm or change the CAM tool type:";
            lstToolTypes.Items.AddRange(allTypes.ToArray());
            // The preselected type is a copy, so it is found by its type.
            if (preselectedOldStyleOrNull != null)
            {
                lstToolTypes.SelectedIndex = allTypes.FindIndex(t => t.GetType() == preselectedOldStyleOrNull.GetType());
            }
            btnOK.Enabled = lstToolTypes.SelectedIndex >= 0;
            lstToolTypes.SelectedIndexChanged += delegate { btnOK.Enabled = lstToolTypes.SelectedIndex >= 0; };
        }

        /// <summary>
        /// Store the selected type in the tool's class
        /// </summary>
        public bool store
        {
            get { return chkStore.Checked; }
            set { chkStore.Checked = value; }
        }

        public IFDataGenerator.CAMTool SelectedToolType
        {
            get { return (IFDataGenerator.CAMTool)lstToolTypes.SelectedItem; }
        }

        private void AddToolInfo(string name, string value)
        {
            tlpTool.Controls.Add(new Label { Text = name + ":", AutoSize = true }, 0, tlpTool.RowCount);
            tlpTool.Controls.Add(new Label { Text = value, AutoSize = true }, 1, tlpTool.RowCount++);
        }
    }
}
