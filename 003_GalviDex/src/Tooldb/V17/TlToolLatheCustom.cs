/*
 * Custom lathe tool subtype; it adds no members to its lathe base.
 */
namespace Tooldb.V17
{
    public class TlToolLatheCustom : TlToolLathe
    {
    }
}
