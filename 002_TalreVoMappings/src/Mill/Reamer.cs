/*
 * Creates a reamer entity and fills it from the common mill data and the hole-making parameters.
 * CreateMCEntity must run first, because it sets the field used here. Tip angle and chamfer length
 * are zeroed last.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill;

public class Reamer : MCToolMillBase
{
    public override string StyleId => "6";
    public override string ToolType => "Reamer";
    public override MCToolType MCToolType => MCToolType.Reamer;

    private TlToolReamer ReamerTool;

    public override void CreateMCEntity()
    {
        ReamerTool = GetMill<TlToolReamer>();
        MCToolEntity = ReamerTool;
    }
    public override void SetMCEntityData()
    {
        base.SetMCEntityData();
        SetHolemakingOpParams();
        ReamerTool.TipAngle = 0;
        ReamerTool.ChamferLength = 0;
    }
}
