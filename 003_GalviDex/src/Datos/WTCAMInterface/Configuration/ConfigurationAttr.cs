namespace Datos.WTCAMInterface.Configuration
{
    using System;
    using System.Resources;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Especificació de les característiques associades a una opció de configuració
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property)]
    public class ConfigurationAttr : System.Attribute
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Classe de tipus enumerador
        /// </summary>
        public Type Enumerator;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationAttr(string VisibleName, string HelpTextName, object DefaultValue, ConfigMapping MapToControl)
        {
            // Added option to use a HelpText that is different from the underlying resource name
            this.VisibleName = VisibleName;
            this.HelpTextName = HelpTextName;
            this.DefaultValue = DefaultValue;
            this.MappedControl = MapToControl;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationAttr(string VisibleName, string HelpTextName, object DefaultValue, ConfigMapping MapToControl, Type Enumerator) :
         this(VisibleName, HelpTextName, DefaultValue, MapToControl)
        {
            this.Enumerator = Enumerator;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Looks up the resource named HelpTextName when it is set, else the one named VisibleName.
        /// </summary>
        public string HelpText
        {
            get
            {
                try
                {
                    // Lookups ignore case, so "outputpath" finds an "OutputPath" resource.
                    ResourceMan.IgnoreCase = true;
                    string text = ResourceMan.GetString(string.IsNullOrEmpty(this.HelpTextName) ? this.VisibleName : this.HelpTextName);
                    // When no text is found, it tries again with the hyphens taken out, so
                    // "Ignore-Flag" looks up "IgnoreFlag".
                    return string.IsNullOrEmpty(text) ? this.TryWithoutForbiddenChars(this.VisibleName) : text;
                }
                catch (Exception)
                {
                    // Any lookup failure shows empty help text and is never raised.
                    return string.Empty;
                }
            }
        }

        private string TryWithoutForbiddenChars(string VisibleName)
        {
            try
            {
                ResourceMan.IgnoreCase = true;
                return ResourceMan.GetString(string.IsNullOrEmpty(this.HelpTextName)
                    ? (new Regex("[-]")).Replace(VisibleName, string.Empty)
                    : (new Regex("[-]")).Replace(this.HelpTextName, string.Empty));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public string FormattedDefaultValue
        {
            get
            {
                if (DefaultValue == null)
                {
                    return "";
                }
                return DefaultValue.ToString();
            }
        }

        /// <summary>
        /// Subclasses can override this to look up help text in another resource set.
        /// </summary>
        protected virtual global::System.Resources.ResourceManager ResourceMan
        {
            get
            {
                return ConfigurationText.ResourceManager;
            }
        }
        #endregion

        #region DATA MEMBERS
        public string VisibleName;

        /// <summary>
        /// Tipus d'element de control a gestionar
        /// </summary>
        public ConfigMapping MappedControl;

        /// <summary>
        /// Optional Resource to be displayed as HelpText
        /// </summary>
        public string HelpTextName;

        /// <summary>
        /// Optional Default Value as AttributeType
        /// </summary>
        public object DefaultValue;
        #endregion
    }
}
