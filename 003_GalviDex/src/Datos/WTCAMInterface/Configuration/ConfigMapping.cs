namespace Datos.WTCAMInterface.Configuration
{
    /// <summary>
    /// Control that edits a configuration option in the configuration form
    /// </summary>
    public enum ConfigMapping
    {
        /// <summary>folder path, edited with a FolderSelector</summary>
        Folder,
        /// <summary>True/False, edited with a check box</summary>
        Bool,
        /// <summary>enum member name, picked from a list of the ConfigurationAttr.Enumerator members</summary>
        Enum
    }
}
