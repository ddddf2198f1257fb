/*
 * Maps a countersink onto a drill entity. After the base and hole-making setup, it sets the tip
 * angle and the drill corner radius from inherited values.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill
{
    public class CounterSink : MCToolMillBase
    {
        private TlToolDrill CounterSinkTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Countersink";

        public override MCToolType MCToolType => MCToolType.MC_COUNTERSINK;


        public override void CreateMCEntity()
        {
            CounterSinkTool = GetMill<TlToolDrill>();
            MCToolEntity = CounterSinkTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetHolemakingOpParams();

            CounterSinkTool.TipAngle = TipAngle;
            // The drill corner radius is used here, not the endmill one, because the entity is a
            // drill.
            CounterSinkTool.SetCornerRadius(DrillCornerRadius);
        }

    }
}
