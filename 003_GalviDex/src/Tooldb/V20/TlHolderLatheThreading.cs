/*
 * Adds no members to TlHolderLathe; construction runs only the base constructors.
 */
namespace Tooldb.V20
{
    public class TlHolderLatheThreading : TlHolderLathe
    {
        public TlHolderLatheThreading() { }
    }
}
