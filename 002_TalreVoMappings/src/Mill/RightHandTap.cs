/*
 * Maps a right-hand tap onto a threading entity, applying the common tapping properties, the drill
 * corner radius and the tip angle.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill;

public class RightHandTap : MCToolMillBase
{
    private TlToolThreading ThreadingTool;
    public override string StyleId => "4";
    public override string ToolType => "Right Hand Tap";
    public override MCToolType MCToolType => MCToolType.RightHandTap;

    /// <summary>
    /// Each length gains TapTipLength, so the reported overall, shoulder, cutting and adjustment
    /// lengths all include the tap tip. For example, a base length of 60 with a tip of 2 gives 62.
    /// </summary>
    public override double OverallLength => base.OverallLength + TapTipLength;
    public override double ShoulderLength => base.ShoulderLength + TapTipLength;
    public override double CuttingDepth => base.CuttingDepth + TapTipLength;
    public override double AdjustmentLength() => base.AdjustmentLength() + TapTipLength;
    public override void CreateMCEntity()
    {
        ThreadingTool = GetMill<TlToolThreading>();
        MCToolEntity = ThreadingTool;
    }
    public override void SetMCEntityData()
    {
        base.SetMCEntityData();
        SetCommonTappingProperties();
        ThreadingTool.SetCornerRadius(DrillCornerRadius);
        ThreadingTool.TipAngle = TipAngle;
    }

}
