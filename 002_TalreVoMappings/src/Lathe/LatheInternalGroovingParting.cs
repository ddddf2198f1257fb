/*
 * Maps internal grooving and parting tools by running the external holder mapping and then
 * narrowing its result.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Lathe
{
    public class LatheInternalGroovingParting : LatheGroovingParting
    {
        public override string StyleId => "105";
        public override string ToolType => "Internal Grooving Parting";

        protected override TlHolderLatheGrooving CreateTlHolder()
        {
            // The base has already checked the masks. This second check rejects sub-mask 152,
            // which the base accepts, and for 144 and 146 it replaces the 'F' shape code with 'I'.
            var holder = base.CreateTlHolder();
            if (toolData.PartNG.MaskNr == 15)
            {
                var subMask = toolData.PartNG.MasksSubNr;
                switch (subMask)
                {
                    case 144:
                    case 146:
                        holder.AnsiShapeCode = 'I';
                        break;
                    default: ThrowMaskNotMappedException(toolData.PartNG); break;
                }
            }
            else ThrowMaskNotMappedException(toolData.PartNG);
            return holder;
        }
    }
}
