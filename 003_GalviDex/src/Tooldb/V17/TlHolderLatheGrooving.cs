namespace Tooldb.V17
{
    public partial class TlHolderLatheGrooving : TlHolderLathe
    {
    }
}
