/*
 * Saves a check box's state as a named user selection and restores it later. Clicking it, or
 * calling SetCheckedAndSave, writes Checked to the AppUserSelections instance under
 * SelPropertyName. RestoreAppUserSelection reads the property of that name back by reflection and
 * assigns it to Checked. Through the base class's CheckedChanged handler, that assignment updates
 * any attached Criterion. Both directions are skipped while operations are disabled or the name is
 * null or empty.
 */
using System;
using System.Reflection;
using GalviDex.Base;

namespace GalviDex.Controls
{
    public class AppUserSelectableCheckBox : CriterionCheckBox, IAppUserSelectable
    {
        /// <summary>
        /// When false, both SaveAppUserSelection and RestoreAppUserSelection return without
        /// touching stored selections; the constructor sets it to true.
        /// </summary>
        public Boolean AppUserSelectionOperationsEnabled { get; set; }

        public AppUserSelectableCheckBox(): base()
        {
            this.AppUserSelectionOperationsEnabled = true;
            this.Click += AppUserSelectableCheckBox_Click;
        }

        void AppUserSelectableCheckBox_Click(object sender, EventArgs e)
        {
            this.SaveAppUserSelection();
        }

        /// <summary>
        /// Key of the stored setting; restore looks it up as a public property of the settings
        /// object, so it must name one.
        /// </summary>
        public virtual string SelPropertyName { get; set; }

        public void SetCheckedAndSave(Boolean _checked)
        {
            this.Checked = _checked;
            this.SaveAppUserSelection();
        }

        public void SaveAppUserSelection()
        {
            // Guards the write: a disabled box or an unnamed setting stores nothing.
            if (this.AppUserSelectionOperationsEnabled && !string.IsNullOrEmpty(this.SelPropertyName))
            {
                log.Debug("Saving AppUserSelection value: {0}={1}", this.SelPropertyName, this.Checked);
                GalviDex.Base.AppUserSelections.GetInstance().SetSetting(this.SelPropertyName, this.Checked);
            }
        }

        public void RestoreAppUserSelection()
        {
            if (this.AppUserSelectionOperationsEnabled && !string.IsNullOrEmpty(this.SelPropertyName))
            {
                try
                {
                    Boolean valueBefore = this.Checked;

                    Object settings = GalviDex.Base.AppUserSelections.GetInstance();
                    // If no property has this name, GetProperty returns null and the call throws,
                    // which lands in the catch below.
                    this.Checked = System.Convert.ToBoolean(settings.GetType().GetProperty(this.SelPropertyName).GetValue(settings, null));

                    log.Debug("AppUserSelection value restored: {0}={1}", this.SelPropertyName, this.Checked);

                    // The event will not be fired when the checked value does not change, manually fire the event here.
                    if (this.Checked == valueBefore)
                        OnCheckedChanged(System.EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    log.Debug("Error happened when restoring AppUserSelection for {0}, see exception details below:", this.Name);
                    WTDebug.Exception2Console(ex, false);
                    // The failure is logged first, then rethrown unchanged so the caller still
                    // gets the original exception.
                    throw;
                }
            }
        }
                
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
