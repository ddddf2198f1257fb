/*
 * Fills a standard end mill entity from the common end mill data, then makes it a ball mill by
 * setting the ball radius type and the end mill corner radius.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill;


public class SphereMill : MCToolMillBase
{
    public override string StyleId => "11";
    public override string ToolType => "Ball Mill";
    public override MCToolType MCToolType => MCToolType.SphereMill;
    private TlToolEndmill SphereMillTool;

    public override void CreateMCEntity()
    {
        SphereMillTool = GetMill<TlToolEndmill>();
        MCToolEntity = SphereMillTool;
    }

    public override void SetMCEntityData()
    {
        base.SetMCEntityData();
        SetCommonEndMillProperties();
        SphereMillTool.SetRadiusType(TlCornerType.Ball);
        SphereMillTool.SetCornerRadius(EndMillCornerRadius);
    }
}
