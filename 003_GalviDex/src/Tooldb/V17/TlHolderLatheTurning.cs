namespace Tooldb.V17
{
    public partial class TlHolderLatheTurning : TlHolderLathe
    {
    }
}
