/*
 * Maps a right-hand tap by reusing the lathe drill holder and insert, then overriding their shape
 * code, drill type and pitch.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Lathe
{
    public class LatheRHTap : LatheDrill
    {
        public override MCToolType MCToolType => MCToolType.Lathe_RHTap;

        public override string StyleId => "57";

        public override string ToolType => "Lathe RH Tap";

        protected override TlHolderLatheDrill CreateTlHolder()
        {
            var holder = base.CreateTlHolder();
            holder.InsertShapes = "M";
            return holder;
        }

        protected override TlInsertLatheDrill CreateTlInsert()
        {
            var insert = base.CreateTlInsert();

            insert.AnsiShapeCode = 'T';
            insert.DrillType = 7;
            // Pitch comes from the name-giving part's CWidth when ImportPitchValueFromComponent is
            // set, and from the assembly pitch p otherwise.
            insert.Pitch = ImportPitchValueFromComponent ? toolData.PartNG.CWidth : toolData.p;

            return insert;
        }
    }
}
