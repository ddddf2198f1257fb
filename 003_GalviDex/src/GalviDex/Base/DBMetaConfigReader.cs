namespace GalviDex.Base
{
    /// <summary>
    /// The reader of the database's meta configuration. The entity layer only hands an instance
    /// on (WTLanguageEntryFactory.Initialize) and reads nothing from it, so it has no members yet.
    /// </summary>
    public class DBMetaConfigReader
    {
    }
}
