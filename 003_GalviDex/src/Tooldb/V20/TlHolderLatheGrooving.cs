/*
 * Adds no members to TlHolderLathe; construction runs only the base constructors.
 */
namespace Tooldb.V20
{
    public class TlHolderLatheGrooving : TlHolderLathe
    {
        public TlHolderLatheGrooving() { }
    }
}
