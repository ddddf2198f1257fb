/*
 * Shank forms; Straight is 0, so it is the default value.
 */
namespace Tooldb.V20
{
	public enum ShankTypeList
	{
		Straight,
		Tapered,
		ReducedNeck,
	}
}
