/*
 * Tool types; values run in order from 0 to 19, then EngravingBit is set to 21, so no member has
 * the value 20 and BarrelMill is 25.
 */
namespace Tooldb.V20
{
	public enum ToolTypeList
	{
		CustomTool,
		CenterDrill,
		SpotDrill,
		Standarddrill,
		RightHandedTap,
		LeftHandedTap,
		Reamer,
		FineBoringTool,
		CounterBore,
		CounterSink,
		FlatEndmill,
		SphericalBallNosedEndmill,
		EndmillChamfer,
		FaceMill,
		SlottingToolSaw,
		RoundoverTool,
		DovetailCutter,
		TaperedEndmill,
		LollipopCutter,
		BullNosedEndmill,
		EngravingBit = 21,
		BradPointDrill,
		HighFeedMill,
		ThreadMill,
		BarrelMill
	}
}
