/*
 * Maps a reamer by reusing the lathe drill holder and insert, changing only the shape codes, drill
 * type and chamfer height.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Lathe
{
    public class LatheReamerDrill : LatheDrill
    {
        public override MCToolType MCToolType => MCToolType.Lathe_ReamerDrill;

        public override string StyleId => "56";

        public override string ToolType => "Lathe Reamer Drill";

        protected override TlHolderLatheDrill CreateTlHolder()
        {
            var holder = base.CreateTlHolder();
            holder.InsertShapes = "M";
            return holder;
        }

        protected override TlInsertLatheDrill CreateTlInsert()
        {
            var insert = base.CreateTlInsert();

            insert.AnsiShapeCode = 'R';
            insert.DrillType = 6;
            // Chamfer height comes from the name-giving part's ZNose, not from a cutting-part
            // value.
            insert.ChamferHeight = toolData.PartNG.ZNose;

            return insert;
        }
    }
}
