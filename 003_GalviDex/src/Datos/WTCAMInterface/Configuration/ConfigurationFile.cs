namespace Datos.WTCAMInterface.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    using Datos.TALLANOR.Util;

    /// <summary>
    /// Classe per a gestionar l'agmacenatge i reccioperaciá de la configuració 
    /// guardada a l'arxiu .cfg
    /// </summary>
    public class ConfigurationFile
    {
        #region HELPER VARIABLES
        /// <summary>
        ///Contindrà els valor de configuració llegits i el que s vulgui escriure 
        /// </summary>
        private Dictionary<string, string> Settings;

        /// <summary>
        /// Nom de l´executable
        /// </summary>
        private string AppBaseName;

        /// <summary>
        /// .cfg a manipular
        /// </summary>
        private IniFile WTCAMCfg;

        /// <summary>
        /// Arxiu accedit
        /// </summary>
        private string CfgFile;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="CfgFile">Arxiu de configuració CFG</param>
        public ConfigurationFile(string CfgFile)
        {
            // Fails fast here, so every later read and write can assume the settings file exists.
            if (!File.Exists(CfgFile))
            {
                throw new FileNotFoundException("File " + CfgFile + " was not found", CfgFile);
            }

            this.CfgFile = CfgFile;
            // The section is the file's base name, as the exporter reads it.
            this.AppBaseName = Path.GetFileNameWithoutExtension(CfgFile);

            // The dictionary lives on the instance, so it grows with each read; a second
            // ReadAllSettings call replaces the values of the keys it finds again.
            this.Settings = new Dictionary<string, string>();
            this.WTCAMCfg = new IniFile(CfgFile);
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Llegir els valors de configuració desitjats
        /// </summary>
        /// <param name="SettingNames">Conjunt d'opcions de configuració a retornar</param>
        /// <returns>Valors llegits</returns>
        public Dictionary<string, string> ReadAllSettings(List<string> SettingNames)
        {
            foreach (string s in SettingNames)
            {
                // A null default lets a missing key be skipped, so the result holds only keys that
                // are present in the file.
                string value = WTCAMCfg.ReadValue(this.AppBaseName, s, null);
                if (value != null)
                {
                    Settings[s] = value;
                }
            }
            // The same dictionary object is returned, so the caller sees what it holds.
            return Settings;
        }

        /// <summary>
        /// Guardar els valors de configuració donats
        /// </summary>
        /// <param name="NewSettings">Valors a guardar</param>
        /// <returns>S s'ha pogut guardar els valors o no</returns>
        public bool WriteAllSettings(Dictionary<string, string> NewSettings)
        {
            // check if file is default, in that case this file is read-only now
            if (!this.CfgFile.EndsWith("default.cfg", StringComparison.InvariantCultureIgnoreCase))
            {
                // Settings are written one by one, so a Cancel part-way leaves the earlier keys
                // already saved.
                foreach (KeyValuePair<string, string> kv in NewSettings)
                {
                    bool bRepeat = true;
                    do
                    {
                        try
                        {
                            // A null value is written as an empty one.
                            if (!WTCAMCfg.WriteValue(this.AppBaseName, kv.Key, String.IsNullOrEmpty(kv.Value) ? String.Empty : kv.Value))
                            {
                                throw new Exception();
                            }
                            // finish this loop
                            bRepeat = false;
                        }
                        catch (Exception)
                        {
                            // Retry repeats only the current key, and Cancel ends the whole save
                            // with false.
                            if (DialogResult.Cancel == MessageBox.Show("Could not save configuration " + this.CfgFile + "\n\n" +
                            "Remove the write lock (correct file permissions or disable read-only flag) on the file and click Retry.\n" +
                            "Click Cancel to go back to the configuration.", "Configuration",
                                MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation))
                            {
                                return false;
                            }
                        }
                    }
                    while (bRepeat);
                }
            }
            else
            {
                // A file ending in default.cfg is never written and always reports false.
                return false;
            }
            return true;
        }
        #endregion
    }
}
