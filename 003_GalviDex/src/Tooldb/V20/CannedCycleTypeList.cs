/*
 * Canned cycle kinds with zero-based values, so the number in a name is one more than its value:
 * Custom9 is 8 and Custom20 is 19.
 */
namespace Tooldb.V20
{
	public enum CannedCycleTypeList
	{
		DrillCounterbore,
		PeckDrill,
		ChipBreak,
		Tap,
		BoreFeedOut,
		BoreRapidOut,
		FineBore,
		RigidTapping,
		Custom9,
		Custom10,
		Custom11,
		Custom12,
		Custom13,
		Custom14,
		Custom15,
		Custom16,
		Custom17,
		Custom18,
		Custom19,
		Custom20,
	}
}
