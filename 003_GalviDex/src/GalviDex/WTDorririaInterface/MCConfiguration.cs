using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using GalviDex.WTCAMInterface;
using GalviDex.WTCAMInterface.Configuration;

namespace GalviDex.WTDorririaInterface
{
    /// <summary>
    /// Settings form for the Dorriria interface. Only the keys added to UsedWTCAMSettings survive
    /// InitSettings.
    /// </summary>
    public class MCConfiguration : ConfigurationForm
    {
        private IContainer components;

        public MCConfiguration(string CfgPath) : base(CfgPath)
        {
            InitializeComponent();

            // Each key here must be present in SettingsInWTCAM after both collection passes. A
            // duplicate key would make ToDictionary throw ArgumentException.
            UsedWTCAMSettings.AddRange(new string[] { "OutputPath", "UserModelsPath", "SelectCutData",
                                                    "Coolant0","Coolant1","Coolant2","Coolant3","Coolant4","Coolant5",
                                                    "Coolant6","Coolant7","Coolant8","Coolant9"});
        }

        public override void InitSettings()
        {
            GetSettingsVariables(typeof(WTCAMInterfaceApp));
            SettingsInWTCAM.Remove("ToolID");
            // dataGenerator must be set before this runs, since GetType on a null reference throws
            // NullReferenceException.
            GetSettingsVariables(WTCAMInterfaceApp.dataGenerator.GetType());

            // Narrows the collected settings to the listed keys. Every listed key must already be
            // in SettingsInWTCAM, or the lookup fails.
            SettingsInWTCAM = UsedWTCAMSettings.ToDictionary(key => key, val => SettingsInWTCAM[val]);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxExplanation.SuspendLayout();
            this.SuspendLayout();
            // 
            // MCConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.ClientSize = new System.Drawing.Size(845, 569);
            this.Name = "MCConfiguration";
            this.Text = "OBRETIX-Dorriria-Interface Configuration";
            this.gbxExplanation.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
    /// <summary>
    /// Custom Configuration Attribute that uses a Dorriria Resource
    /// </summary>
    public class DorririaConfigurationAttr : ConfigurationAttr
    {
        public DorririaConfigurationAttr(string VisibleName, string HelpText, object DefaultValue, ConfigMapping MapToControl) : base(VisibleName, HelpText, DefaultValue, MapToControl)
        {
        }

        public DorririaConfigurationAttr(string VisibleName, string HelpText, object DefaultValue, ConfigMapping MapToControl, Type Enumerator) : base(VisibleName, HelpText, DefaultValue, MapToControl, Enumerator)
        {
        }

        /// <summary>
        /// Points the base attribute's resource lookups at ConfigText, which holds Coolant0 to
        /// Coolant9 and ImportMillingCutDataRoughStep.
        /// </summary>
        protected override ResourceManager ResourceMan
        {
            get { return ConfigText.ResourceManager; }
        }
    }
}
