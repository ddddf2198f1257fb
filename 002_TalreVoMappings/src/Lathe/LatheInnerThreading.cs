/*
 * Reuses the external threading mapping unchanged, except that the insert it builds is marked as
 * an internal thread.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Lathe
{
    public class LatheInnerThreading : LatheOutThreading
    {
        public override string StyleId => "103";
        public override string ToolType => "Internal Threading";

        protected override TlInsertThreading CreateTlInsert()
        {
            var insert = base.CreateTlInsert();
            insert.IsExternalThread = false;
            return insert;
        }
    }
}
