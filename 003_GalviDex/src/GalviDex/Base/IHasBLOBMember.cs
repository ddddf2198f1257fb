namespace GalviDex.Base
{
    /// <summary>
    /// Marks a data bound class that holds a BLOB (picture) column, whose size matters when its
    /// rows are copied between databases.
    /// </summary>
    public interface IHasBLOBMember
    {
    }
}
