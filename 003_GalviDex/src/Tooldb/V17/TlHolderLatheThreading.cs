namespace Tooldb.V17
{
    public partial class TlHolderLatheThreading : TlHolderLathe
    {
    }
}
