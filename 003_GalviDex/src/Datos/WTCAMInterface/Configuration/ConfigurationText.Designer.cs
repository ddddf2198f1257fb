namespace Datos.WTCAMInterface.Configuration
{
    /// <summary>
    /// Help texts of the configuration options (ConfigurationText.resx), keyed by the option's VisibleName.
    /// </summary>
    internal class ConfigurationText
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Datos.WTCAMInterface.Configuration.ConfigurationText", typeof(ConfigurationText).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
