/*
 * Maps a countersink as a lathe drill whose holder accepts only "S" inserts. Its insert is the
 * base drill insert with drill type 3, and every other value comes from the base unchanged.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Lathe;

public class LatheCountersinkDrill : LatheDrill
{
    public override MCToolType MCToolType => MCToolType.Countersink;
    public override string StyleId => "53";
    public override string ToolType => "Lathe Countersink";

    protected override TlHolderLatheDrill CreateTlHolder()
    {
        var Holder = base.CreateTlHolder();
        Holder.InsertShapes = "S";
        return Holder;
    }
    protected override TlInsertLatheDrill CreateTlInsert()
    {
        var insert = base.CreateTlInsert();
        insert.DrillType = 3;
        return insert;
    }
}
