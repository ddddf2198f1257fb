/*
 * Spindle directions: Clockwise is 0, CounterClockwise is 1 and Static is 2.
 */
namespace Tooldb.V20
{
	public enum SpindleDirectionList
	{
		Clockwise,
		CounterClockwise,
		Static,
	}
}
