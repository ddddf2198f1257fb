/*
 * Thread types with two members: TopNotch (0) and LayDown (1).
 */
namespace Tooldb.V20
{
	public enum ThreadTypeList
	{
		TopNotch,
		LayDown
	}
}
