/*
 * Source of cutting data: Manufacturer (0, the default) or User (1).
 */
namespace Tooldb.V20
{
	public enum CutSourceList
	{
		Manufacturer,
		User,
	}
}
