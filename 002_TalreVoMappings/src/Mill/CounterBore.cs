/*
 * Maps a counterbore onto a counterbore entity with hole-making parameters. The nose offset ZNose
 * is taken off all three lengths and also becomes the pilot length.
 */
using Cnc.Tool.Interop;
using System;

namespace TalreVo.Mappings.Mill
{
    public class CounterBore : MCToolMillBase
    {
        private TlToolCounterBore CounterBoreTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Counterbore";

        public override MCToolType MCToolType => MCToolType.MC_COUNTERBORE;

        /// <summary>
        /// ZNose is subtracted as signed, so base 80 with ZNose 5 gives 75, while ZNose −5 gives
        /// 85. Shoulder length and cutting depth follow the same rule.
        /// </summary>
        public override double OverallLength => base.OverallLength - toolData.PartNG.ZNose;

        public override double ShoulderLength => base.ShoulderLength - toolData.PartNG.ZNose;

        public override double CuttingDepth => base.CuttingDepth - toolData.PartNG.ZNose;


        public override void CreateMCEntity()
        {
            CounterBoreTool = GetMill<TlToolCounterBore>();
            MCToolEntity = CounterBoreTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetHolemakingOpParams();

            // The absolute value keeps the pilot length non-negative whatever the sign of ZNose.
            CounterBoreTool.PilotLength = Math.Abs(toolData.PartNG.ZNose);
            CounterBoreTool.PilotDiameter = toolData.PartNG.CWidth;
        }
    }
}
