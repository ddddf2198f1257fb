/*
 * Declares SearchManager as an empty class with no members.
 */
namespace Dorriria.Support.Interop
{
    public class SearchManager
	{
    }
}
