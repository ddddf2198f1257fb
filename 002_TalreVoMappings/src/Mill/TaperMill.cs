/*
 * Fills an end mill entity as a taper mill with the common end mill data, a corner type chosen
 * from the corner radius, and the taper angle.
 */
using Cnc.Tool.Interop;
using System;

namespace TalreVo.Mappings.Mill;

public class TaperMill : MCToolMillBase
{
    private TlToolEndmill TaperMillTool;
    public override string StyleId => "17";
    public override string ToolType => "Taper Mill";
    public override MCToolType MCToolType => MCToolType.TaperMill;
    /// <summary>
    /// A zero free arc falls back to the main arc; for example, a CFreeArc of 0 and a CMainArc of 5
    /// give 5 degrees.
    /// </summary>
    public override double TaperAngle => toolData.PartNG.CFreeArc == 0 ? toolData.PartNG.CMainArc : toolData.PartNG.CFreeArc;

    public override void CreateMCEntity()
    {
        TaperMillTool = GetMill<TlToolEndmill>();
        MCToolEntity = TaperMillTool;
    }
    public override void SetMCEntityData()
    {
        base.SetMCEntityData();
        SetCommonEndMillProperties();
        TaperMillTool.CornerType = Math.Abs(toolData.CRadius) > 0 ? TlCornerType.RAD_CORNER : TlCornerType.SQUARE;
        TaperMillTool.SetCornerRadius(EndMillCornerRadius);
        TaperMillTool.TaperAngle = TaperAngle;
    }
}
