using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Datos.WTCAMInterface.Configuration
{
    /// <summary>
    /// Edits the configuration options (static properties marked with ConfigurationAttr) that are
    /// named in UsedWTCAMSettings and saves them to the .cfg file.
    /// </summary>
    public partial class ConfigurationForm : Form
    {
        /// <summary>
        /// Names (ConfigurationAttr.VisibleName) of the options offered by this form
        /// </summary>
        protected List<string> UsedWTCAMSettings = new List<string>();

        /// <summary>
        /// Options found, keyed by ConfigurationAttr.VisibleName
        /// </summary>
        protected Dictionary<string, ConfigurationAttr> SettingsInWTCAM = new Dictionary<string, ConfigurationAttr>();

        /// <summary>
        /// Values read from the .cfg file; options missing there are not in it
        /// </summary>
        protected Dictionary<string, string> SettingsInFile = new Dictionary<string, string>();

        private string CfgPath;
        private ConfigurationFile CfgFile;
        private Dictionary<string, Control> SettingControls = new Dictionary<string, Control>();

        public ConfigurationForm(string cfgPath)
        {
            InitializeComponent();
            this.CfgPath = cfgPath;
        }

        public ConfigurationForm(string cfgPath, List<string> usedSettings) : this(cfgPath)
        {
            UsedWTCAMSettings.AddRange(usedSettings);
        }

        /// <summary>
        /// Collects the options of the application and of its data generator and keeps the used ones, in their order.
        /// </summary>
        public virtual void InitSettings()
        {
            GetSettingsVariables(typeof(WTCAMInterfaceApp));
            GetSettingsVariables(WTCAMInterfaceApp.dataGenerator.GetType());
            SettingsInWTCAM = UsedWTCAMSettings.Where(SettingsInWTCAM.ContainsKey).ToDictionary(key => key, key => SettingsInWTCAM[key]);
        }

        /// <summary>
        /// Adds the options declared by ConfigurationAttr on the static properties of type.
        /// </summary>
        protected void GetSettingsVariables(Type type)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy))
            {
                foreach (ConfigurationAttr attr in property.GetCustomAttributes(typeof(ConfigurationAttr), true))
                {
                    SettingsInWTCAM[attr.VisibleName] = attr;
                }
            }
        }

        /// <summary>
        /// Reads the values of the options from the .cfg file; throws FileNotFoundException when it is missing.
        /// </summary>
        public void ReadSettingsFromConfigFile()
        {
            CfgFile = new ConfigurationFile(CfgPath);
            SettingsInFile = CfgFile.ReadAllSettings(SettingsInWTCAM.Keys.ToList());
        }

        /// <summary>
        /// Shows one control per option with the value from the file, or else its default.
        /// </summary>
        public void LoadSettings()
        {
            tlpSettings.SuspendLayout();
            tlpSettings.Controls.Clear();
            SettingControls.Clear();
            foreach (ConfigurationAttr attr in SettingsInWTCAM.Values)
            {
                string value;
                if (!SettingsInFile.TryGetValue(attr.VisibleName, out value))
                {
                    value = attr.FormattedDefaultValue;
                }
                Control control = CreateControl(attr, value);
                control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                ConfigurationAttr focusedAttr = attr;
                control.Enter += delegate
                {
                    gbxExplanation.Text = focusedAttr.VisibleName;
                    lblExplanation.Text = focusedAttr.HelpText;
                };
                tlpSettings.Controls.Add(new Label { Text = attr.VisibleName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, SettingControls.Count);
                tlpSettings.Controls.Add(control, 1, SettingControls.Count);
                SettingControls.Add(attr.VisibleName, control);
            }
            tlpSettings.ResumeLayout(true);
            // Grows the form when the rows do not fit above the explanation.
            ClientSize = new System.Drawing.Size(ClientSize.Width, Math.Max(ClientSize.Height, tlpSettings.PreferredSize.Height + gbxExplanation.Height + pnlButtons.Height));
        }

        private Control CreateControl(ConfigurationAttr attr, string value)
        {
            switch (attr.MappedControl)
            {
                case ConfigMapping.Bool:
                    bool isChecked;
                    bool.TryParse(value, out isChecked);
                    return new CheckBox { Checked = isChecked, AutoSize = true };
                case ConfigMapping.Enum:
                    // The form's binding context fills the list at once, so the value can be selected here.
                    ComboBox cbx = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, BindingContext = BindingContext };
                    List<EnumHelper> members = EnumHelper.DataSourceFromEnum(attr.Enumerator).ToList();
                    cbx.DisplayMember = "Value";
                    cbx.ValueMember = "Key";
                    cbx.DataSource = members;
                    // Like the application, an unknown name falls back to the default.
                    int index = members.FindIndex(m => m.Value.Equals(value, StringComparison.InvariantCultureIgnoreCase));
                    cbx.SelectedIndex = index >= 0 ? index : members.FindIndex(m => m.Value == attr.FormattedDefaultValue);
                    return cbx;
                default:
                    return new FolderSelector { Value = value };
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (KeyValuePair<string, Control> kv in SettingControls)
            {
                if (kv.Value is CheckBox)
                    values.Add(kv.Key, ((CheckBox)kv.Value).Checked.ToString());
                else if (kv.Value is ComboBox)
                    values.Add(kv.Key, ((EnumHelper)((ComboBox)kv.Value).SelectedItem).Value);
                // An empty folder that is not in the file stays out of it, so the application keeps its default folder.
                else if (((FolderSelector)kv.Value).Value.Length > 0 || SettingsInFile.ContainsKey(kv.Key))
                    values.Add(kv.Key, ((FolderSelector)kv.Value).Value);
            }
            // A failed save keeps the form open.
            if (CfgFile.WriteAllSettings(values))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
