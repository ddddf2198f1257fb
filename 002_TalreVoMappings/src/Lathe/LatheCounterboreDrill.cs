/*
 * Maps a counterbore onto the lathe drill base, limiting the holder to "B" inserts and setting
 * drill type 4.
 */
using Cnc.Tool.Interop;
using WTToolbox.Data;

namespace TalreVo.Mappings.Lathe;

public class LatheCounterboreDrill : LatheDrill
{
    public override MCToolType MCToolType => MCToolType.Counterbore;
    public override string StyleId => "54";
    public override string ToolType => "Lathe Counterbore";

    protected override TlHolderLatheDrill CreateTlHolder()
    {
        var Holder = base.CreateTlHolder();
        Holder.InsertShapes = "B";
        return Holder;
    }
    protected override TlInsertLatheDrill CreateTlInsert()
    {
        var insert = base.CreateTlInsert();
        insert.DrillType = 4;
        // Diameter and shank both take DMConflict directly, replacing the base's fallback chain,
        // so a zero DMConflict gives a zero diameter here.
        insert.Diameter = toolData.PartNG.DMConflict;
        insert.ShankDiameter = toolData.PartNG.DMConflict;
        insert.ChamferHeight = toolData.PartNG.CLength;
        insert.TipDiameter = GetAjustDMC(toolData.PartNG);
        insert.TipLength = toolData.PartNG.ZConflict;
        return insert;
    }
}
