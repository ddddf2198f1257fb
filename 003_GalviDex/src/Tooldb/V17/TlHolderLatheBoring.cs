namespace Tooldb.V17
{
    public partial class TlHolderLatheBoring : TlHolderLathe
    {
    }
}
