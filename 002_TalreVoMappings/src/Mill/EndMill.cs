/*
 * Maps an end mill onto an endmill entity using the common endmill properties and the inherited
 * radius type. For one mask case it overrides the tip and overall diameters.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill
{
    public class EndMill : MCToolMillBase
    {
        private TlToolEndmill EndMillTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "End Mill";

        public override MCToolType MCToolType => MCToolType.MC_END_MILL;


        public override void CreateMCEntity()
        {
            EndMillTool = GetMill<TlToolEndmill>();
            MCToolEntity = EndMillTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetCommonEndMillProperties();

            EndMillTool.SetRadiusType(TlRadiusType);

            // Mask 2 with sub-mask 20 or 256 takes DMC as tip and DMNose as overall diameter.
            // Every other case keeps the values written earlier in this method.
            if (toolData.PartNG.MaskNr == 2)
                if (toolData.PartNG.MasksSubNr == 20 || toolData.PartNG.MasksSubNr == 256)
                {
                    EndMillTool.TipDiameter = toolData.PartNG.DMC;
                    EndMillTool.OverallDiameter = toolData.PartNG.DMNose;
                }
        }
    }
}
