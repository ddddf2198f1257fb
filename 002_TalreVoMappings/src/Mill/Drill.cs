/*
 * Maps a drill onto a drill entity with hole-making parameters and the inherited tip angle. The
 * shoulder length can come directly from the usable length.
 */
using Cnc.Tool.Interop;
using WTCommon;

namespace TalreVo.Mappings.Mill
{
    public class Drill : MCToolMillBase
    {
        private TlToolDrill DrillTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Drill";

        public override MCToolType MCToolType => MCToolType.MC_DRILL;

        public override double ShoulderLength
        {
            get
            {
                // The usable length serves as the shoulder only when it is positive and there is
                // no neck. A neck diameter of any nonzero value falls back to the base shoulder
                // length.
                if (toolData.PartNG.UseLength > 0 && toolData.PartNG.NeckDia == 0.0)
                    return toolData.PartNG.UseLength;
                else
                    return base.ShoulderLength;
            }
        }

        public override void CreateMCEntity()
        {
            DrillTool = GetMill<TlToolDrill>();
            MCToolEntity = DrillTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetHolemakingOpParams();

            DrillTool.TipAngle = TipAngle;
        }
    }
}
