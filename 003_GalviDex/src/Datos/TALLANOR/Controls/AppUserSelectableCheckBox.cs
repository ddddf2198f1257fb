/*
 * A check box that stores its checked state in the shared AppUserSelections instance, under the
 * setting named by SelPropertyName, and can read it back. A click or a SetCheckedAndSave call
 * writes the state, and RestoreAppUserSelection reads the property of the same name by reflection.
 * Neither does anything while operations are disabled or the name is null or empty.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Datos.TALLANOR.Util;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Reflection;

namespace Datos.TALLANOR.Controls {
    public class AppUserSelectableCheckBox : CriterionCheckBox, IAppUserSelectable {
        private static readonly Logger log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public bool AppUserSelectionOperationsEnabled { get; set; }

        public AppUserSelectableCheckBox() {
            // Enabled by default; setting this to false stops both saving and restoring.
            AppUserSelectionOperationsEnabled = true;
            this.Click += new EventHandler(AppUserSelectableCheckBox_Click);
        }

        void AppUserSelectableCheckBox_Click(object sender, EventArgs e) {
            SaveAppUserSelection();
        }

        public virtual string SelPropertyName { get; set; }
        public void SetCheckedAndSave(bool _checked) {
            this.Checked = _checked;
            SaveAppUserSelection();
        }
        public void SaveAppUserSelection() {
            if (AppUserSelectionOperationsEnabled && !string.IsNullOrEmpty(SelPropertyName)) {
                log.Debug("Saving AppUserSelection value: {0}={1}", SelPropertyName, Checked);
                AppUserSelections.GetInstance().SetSetting(SelPropertyName, Checked);
            }
        }

        public void RestoreAppUserSelection() {
            if (AppUserSelectionOperationsEnabled && !string.IsNullOrEmpty(SelPropertyName)) {
                try {
                    bool prevChecked = this.Checked;
                    Object o = AppUserSelections.GetInstance();

                    // If no public property has this name, GetProperty returns null and GetValue
                    // throws; the catch below logs that and rethrows.
                    this.Checked = Convert.ToBoolean(
                        o.GetType()
                        .GetProperty(SelPropertyName)
                        .GetValue(o, null));

                    log.Debug("AppUserSelection value restored: {0}={1}", SelPropertyName, Checked);

                    // This raises CheckedChanged when the restored value matches the old one, so
                    // its handlers run after every restore, changed or not.
                    if (Checked == prevChecked) {
                        OnCheckedChanged(EventArgs.Empty);
                    }
                } catch (Exception ex) {
                    log.Debug("Error happened when restoring AppUserSelection for {0}, see exception details below:", Name);
                    WTDebug.Exception2Console(ex);
                    throw ex;
                }
            }
        }
    }
}
