/*
 * Maps a left-hand lathe tap from the drill mapping, changing the holder's insert shapes and the
 * insert's shape code, drill type and pitch.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Lathe
{
    public class LatheLHTap : LatheDrill
    {
        public override MCToolType MCToolType => MCToolType.Lathe_Drill;
        public override string StyleId => "58";
        public override string ToolType => "Lathe LH Tap";

        protected override TlHolderLatheDrill CreateTlHolder()
        {
            var holder = base.CreateTlHolder();
            holder.InsertShapes = "R";
            return holder;
        }

        protected override TlInsertLatheDrill CreateTlInsert()
        {
            var insert = base.CreateTlInsert();
            insert.AnsiShapeCode = 'L';
            insert.DrillType = 8;
            // When ImportPitchValueFromComponent is set, the pitch comes from the holder's CWidth
            // instead of toolData.p.
            insert.Pitch = ImportPitchValueFromComponent ? toolData.PartNG.CWidth : toolData.p;
            return insert;
        }
    }
}
