/*
 * Maps an engraving tool onto an endmill entity. The tip and overall diameters are chosen by
 * whether a nose diameter exists, and the tip diameter is written explicitly after the common
 * properties.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill
{
    public class EngraveTool : MCToolMillBase
    {
        private TlToolEndmill EngraveMillTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Engrave Tool";

        public override MCToolType MCToolType => MCToolType.MC_ENGRAVE_TOOL;

        /// <summary>
        /// With a nonzero DMNose, the overall diameter is DMC and the tip is DMNose. With DMNose 0,
        /// DMC 6 gives an overall diameter of 0.6 and a tip of 6.
        /// </summary>
        public override double OverallDiameter => toolData.PartNG.DMNose != 0.0 ? toolData.DMC : toolData.DMC / 10.0;

        public override double TipDiameter => toolData.PartNG.DMNose != 0.0 ? toolData.PartNG.DMNose : toolData.DMC;


        public override void CreateMCEntity()
        {
            EngraveMillTool = GetMill<TlToolEndmill>();
            MCToolEntity = EngraveMillTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetCommonEndMillProperties();
            EngraveMillTool.SetCornerRadius(EndMillCornerRadius);
            EngraveMillTool.TaperAngle = TaperAngle;
            EngraveMillTool.TipDiameter = TipDiameter;
        }
    }
}
