/*
 * Ties a combo box's selected value to a Criterion and saves it in the AppUserSelections store
 * under SelPropertyName. A data source change turns saving off and then back on, hooks
 * SelectedValueChanged and, when nothing is stored yet, pushes the current value into the
 * Criterion. Each later selection sets or resets the Criterion and saves the value.
 * RestoreAppUserSelection reads the stored int back while IsRestoringAppUserSelection blocks
 * saving. An optional master check box is checked or unchecked on click and restore, and its state
 * drives the control's back colour.
 */
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Controls
{
    public class CriterionComboBox : WTComboBox, IAppUserSelectable
    {
        public Criterion Criterion;
        private CheckBox _MasterCheckBox;
        /// <summary>
        /// True only while RestoreAppUserSelection runs, so selection changes caused by the restore
        /// are not saved back.
        /// </summary>
        private bool IsRestoringAppUserSelection;
        /// <summary>
        /// A stored value equal to this means no selection. It matches only when it holds a boxed
        /// int equal to the stored setting.
        /// </summary>
        public object NullValue;

        public bool AppUserSelectionOperationsEnabled
        {
            get; set;
        }

        public CheckBox MasterCheckBox
        {
            get
            {
                return _MasterCheckBox;
            }

            set
            {
                // Assigning a box hooks its CheckedChanged and applies the colour at once, so the
                // control shows the box's current state.
                _MasterCheckBox = value;
                if (value != null)
                {
                    _MasterCheckBox.CheckedChanged += _MasterCheckBox_CheckedChanged;
                    _MasterCheckBox_CheckedChanged(_MasterCheckBox, new System.EventArgs());
                }
            }
        }

        private void _MasterCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // With MasterCheckBoxAsDisabler true, a checked box gives the disabled colour and an
            // unchecked one the default colour; false reverses this.
            BackColor = (sender as CheckBox).Checked ^ MasterCheckBoxAsDisabler ? DefaultBackColor : DefaultDisabledBackColor;
        }

        public bool MasterCheckBoxAsDisabler = true;

        public CriterionComboBox()
        {
            AppUserSelectionOperationsEnabled = false;
            Click += CriterionComboBox_Click;
            DataSourceChanging += CriterionComboBox_DataSourceChanging;
            DataSourceChanged += CriterionComboBox_DataSourceChanged;
        }

        private void SetMasterBoxChecked(bool _checked)
        {
            if (MasterCheckBox != null)
            {
                if (MasterCheckBox is AppUserSelectableCheckBox)
                {
                    (MasterCheckBox as AppUserSelectableCheckBox).SetCheckedAndSave(_checked);
                }
                else
                {
                    MasterCheckBox.Checked = _checked;
                }
            }

        }
        private void CriterionComboBox_Click(object sender, System.EventArgs e)
        {
            // Clicking the list puts the master box into its enabling state, which is unchecked by
            // default.
            SetMasterBoxChecked(!MasterCheckBoxAsDisabler);
        }

        private void CriterionComboBox_DataSourceChanging(object sender, System.EventArgs e)
        {
            // Saving stays off while the list is rebound, so values selected during binding are
            // not stored.
            AppUserSelectionOperationsEnabled = false;
        }

        private void CriterionComboBox_DataSourceChanged(object sender, System.EventArgs e)
        {
            AppUserSelectionOperationsEnabled = true;
            if (DataSource != null)
            {
                // Removing the handler before adding it keeps exactly one subscription, however
                // often the data source changes.
                SelectedValueChanged -= CriterionComboBox_SelectedValueChanged;
                SelectedValueChanged += CriterionComboBox_SelectedValueChanged;
                if ((SelPropertyName ?? "").Length > 0)
                {
                    // With no stored setting, the current selection is applied to the Criterion
                    // and the master box is put into its disabling state, which is checked by
                    // default.
                    if (!AppUserSelections.GetInstance().SettingExists(SelPropertyName))
                    {
                        CriterionComboBox_SelectedValueChanged(this, System.EventArgs.Empty);
                        SetMasterBoxChecked(MasterCheckBoxAsDisabler);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing here; derived combo boxes can override it.
        /// </summary>
        public virtual void LoadData(WTDataProvider wtdp)
        {
        }

        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private void CriterionComboBox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (this.Criterion != null)
            {
                // A cleared selection resets the Criterion and is not saved.
                if (SelectedValue == null)
                {
                    this.Criterion.Reset();
                }
                else
                {
                    this.Criterion.Set(SelectedValue);
                    SaveAppUserSelection();
                }
            }
        }

        public void Reset()
        {
            // Clears the selection. When the control then reports SelectedValueChanged with a null
            // value, the handler resets the Criterion.
            SelectedIndex = -1;
        }

        public string SelPropertyName { get; set; }

        public void SaveAppUserSelection()
        {
            // Saving needs operations enabled, a non-empty SelPropertyName and no restore in
            // progress.
            if (AppUserSelectionOperationsEnabled && SelPropertyName != null && SelPropertyName.Length > 0 & !IsRestoringAppUserSelection)
            {
                log.Debug("Saving AppUserSelection value: {0}={1}", SelPropertyName, SelectedValue);
                AppUserSelections.GetInstance().SetSetting(SelPropertyName, SelectedValue);
            }
        }

        public void RestoreAppUserSelection()
        {
            if (AppUserSelectionOperationsEnabled)
            {
                if ((SelPropertyName ?? "").Length > 0)
                {
                    IsRestoringAppUserSelection = true;
                    try
                    {
                        int? Selection = AppUserSelections.GetInstance().GetIntSetting(SelPropertyName);
                        // A missing setting, or one equal to NullValue, clears the selection.
                        if (Selection == null || Selection.Equals(NullValue))
                        {
                            Reset();
                            if (MasterCheckBox != null)
                            {
                                SetMasterBoxChecked(MasterCheckBoxAsDisabler);
                            }
                        }
                        else
                        {
                            // When the stored value is already selected, assigning it again would
                            // raise no change, so the event is raised directly to push the value
                            // into the Criterion.
                            if (SelectedValue != null && Selection == System.Convert.ToInt32(SelectedValue))
                            {
                                OnSelectedValueChanged(System.EventArgs.Empty);
                                // This is a force to update
                            }
                            else
                            {
                                SelectedValue = Selection;
                            }
                        }
                        log.Debug("AppUserSelection value restored: {0}={1}", SelPropertyName, SelectedValue);
                    }
                    finally
                    {
                        // Cleared in finally so that an exception during the restore does not
                        // leave saving blocked.
                        IsRestoringAppUserSelection = false;
                    }
                }
            }
        }
    }
}
