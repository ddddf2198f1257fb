/*
 * Maps a center drill onto the lathe drill base, and the holder accepts only "C" inserts. The
 * insert keeps the base values except for drill type 2, its diameters and its tip, which come from
 * the part's nose diameter and nose length.
 */
using Cnc.Tool.Interop;
using WTToolbox.Data;

namespace TalreVo.Mappings.Lathe;

public class LatheCenterDrill : LatheDrill
{
    public override MCToolType MCToolType => MCToolType.CenterDrill;
    public override string StyleId => "52";
    public override string ToolType => "Lathe Center Drill";

    protected override TlHolderLatheDrill CreateTlHolder()
    {
        var Holder = base.CreateTlHolder();
        Holder.InsertShapes = "C";
        return Holder;
    }
    protected override TlInsertLatheDrill CreateTlInsert()
    {
        var insert = base.CreateTlInsert();
        insert.DrillType = 2;
        insert.ShankDiameter = toolData.PartNG.DMNose;
        insert.Diameter = toolData.PartNG.DMNose;
        insert.TipDiameter = GetAjustDMC(toolData.PartNG);
        insert.TipLength = toolData.PartNG.ZNose;
        return insert;
    }
}
