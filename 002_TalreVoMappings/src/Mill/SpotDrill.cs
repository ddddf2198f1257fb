/*
 * Fills a drill entity with the common mill data and the hole-making parameters, then sets its tip
 * angle. CreateMCEntity must run first, because it assigns the entity field.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill;

public class SpotDrill : MCToolMillBase
{
    private TlToolDrill SpotDrillTool;
    public override string StyleId => "2";
    public override string ToolType => "Spot Drill";
    public override MCToolType MCToolType => MCToolType.SpotDrill;

    public override void CreateMCEntity()
    {
        SpotDrillTool = GetMill<TlToolDrill>();
        MCToolEntity = SpotDrillTool;
    }
    public override void SetMCEntityData()
    {
        base.SetMCEntityData();
        SetHolemakingOpParams();
        SpotDrillTool.TipAngle = TipAngle;
    }

}
