/*
 * Corner shapes of a cutter; NoCornerRadius is 0, so it is the default value.
 */
namespace Tooldb.V20
{
	public enum CornerTypeList
	{
		NoCornerRadius,
		CornerChamfer,
		CornerRadius,
		FullRadius,
		CornerRoundover,
	}
}
