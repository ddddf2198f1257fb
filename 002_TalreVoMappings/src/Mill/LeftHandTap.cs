/*
 * Maps a left-hand tap onto a threading entity. TapTipLength is added to the overall, shoulder,
 * cutting and adjustment lengths, so all measurements include the tap tip.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill
{
    public class LeftHandTap : MCToolMillBase
    {
        private TlToolThreading ThreadingTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Left Hand Tap";

        public override MCToolType MCToolType => MCToolType.MC_LEFTHAND_TAP;

        /// <summary>
        /// With base 50 and TapTipLength 3, the result is 53. Shoulder, cutting depth and
        /// adjustment length each gain the same 3.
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
            // The common tapping properties come first, then the drill corner radius and tip
            // angle.
            SetCommonTappingProperties();
            ThreadingTool.SetCornerRadius(DrillCornerRadius);
            ThreadingTool.TipAngle = TipAngle;
        }
    }
}
