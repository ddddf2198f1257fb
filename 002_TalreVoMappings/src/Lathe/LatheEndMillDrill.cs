/*
 * Maps a lathe end mill as a drill whose holder accepts "E" inserts. The insert takes shape code
 * 'E', drill type 5 and the part's corner radius, with every other value from the base drill
 * insert.
 */
using Cnc.Tool.Interop;
using WTToolbox.Data;

namespace TalreVo.Mappings.Lathe;

public class LatheEndMillDrill : LatheDrill
{
    public override MCToolType MCToolType => MCToolType.EndMill;
    public override string StyleId => "55";
    public override string ToolType => "Lathe End mill";

    protected override TlHolderLatheDrill CreateTlHolder()
    {
        var Holder = base.CreateTlHolder();
        Holder.InsertShapes = "E";
        return Holder;
    }
    protected override TlInsertLatheDrill CreateTlInsert()
    {
        var insert = base.CreateTlInsert();
        insert.AnsiShapeCode = 'E';
        insert.DrillType = 5;
        insert.CornerRadius = toolData.PartNG.CRadius;
        return insert;
    }
}
