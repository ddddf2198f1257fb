/*
 * Fills a slot mill entity from the common end mill data. One corner radius is used for the main,
 * primary and secondary corners, the secondary chamfer is cleared, and the measure point is
 * applied last.
 */
using Cnc.Tool.Interop;
using System;

namespace TalreVo.Mappings.Mill;


public class SlotMill : MCToolMillBase
{
    private TlToolSlotMill SlotMillTool;
    public override string StyleId => "14";
    public override string ToolType => "Slot Mill";
    public override MCToolType MCToolType => MCToolType.SlotMill;
    /// <summary>
    /// Any nonzero corner radius, including a negative one, gives a radiused corner; exactly 0
    /// gives a square one.
    /// </summary>
    public override TlRadiusType TlRadiusType => Math.Abs(toolData.CRadius) > 0 ? TlRadiusType.RAD_CORNER : TlRadiusType.SQUARE;

    public override void CreateMCEntity()
    {
        SlotMillTool = GetMill<TlToolSlotMill>();
        MCToolEntity = SlotMillTool;
    }
    public override void SetMCEntityData()
    {
        base.SetMCEntityData();
        SetCommonEndMillProperties();
        SlotMillTool.CornerType = TlRadiusType;
        SlotMillTool.SecondaryCornerType = TlRadiusType;
        SlotMillTool.SetCornerRadius(EndMillCornerRadius);
        SlotMillTool.SetPrimaryCornerRadius(EndMillCornerRadius, isMetric);
        SlotMillTool.SetSecondaryCornerRadius(EndMillCornerRadius, isMetric);
        SlotMillTool.SecondaryChamferDist = 0;
        SlotMillTool.SecondaryChamferAngle = 0;
        UseMeasurePoint();
    }
}
