namespace Tooldb.V17
{
    public partial class TlHolderLatheDrill : TlHolderLathe
    {
    }
}
