/*
 * Builds an external grooving and parting holder and insert from a catalogue record.
 * CreateTlHolder fills defaults from the holder part, then accepts only mask 15 with sub-mask 144,
 * 146 or 152. CreateTlInsert accepts only cutting-part mask 14 with sub-mask 119, 121 or 125. Any
 * other mask goes to ThrowMaskNotMappedException.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Lathe
{
    public class LatheGroovingParting : MCToolLatheBase<TlHolderLatheGrooving, TlInsertGrooving>
    {
        public override MCToolType MCToolType => MCToolType.Lathe_GeneralTurning;
        public override string StyleId => "104";
        public override string ToolType => "External Grooving Parting";

        protected override TlHolderLatheGrooving CreateTlHolder()
        {
            // The head width follows the insert's CWidth, and the side cutting edge angle is the
            // free angle less 90, e.g. CFreeArc 95 gives 5.
            var holder = new TlHolderLatheGrooving
            {
                IsMetric = this.isMetric,
                Name = toolData.PartNG.Descript,
                Type = LHolderToolTypes.GroovingOut,
                ShankWidth = toolData.PartNG.MatchSize1,
                ShankHeight = toolData.PartNG.MatchSize1,
                Width = toolData.PartNG.MatchSize1,
                Length = GetWholeInfluence(false),
                HeadLength = toolData.PartNG.UseLength,
                HeadWidth = toolData.PartCut.CWidth,
                SideCuttingEdgeAngle = toolData.PartNG.CFreeArc - 90,
                LeftHandTool = exchangeBundle.IsLeftHandTool ?? false,
                RoundShank = exchangeBundle.IsShankRound,
            };
            if (toolData.PartNG.MaskNr == 15)
            {
                var subMask = toolData.PartNG.MasksSubNr;
                switch (subMask)
                {
                    case 144:
                    case 146:
                        holder.ShankWidth = toolData.PartNG.MatchSize1;
                        holder.ShankHeight = toolData.PartNG.MatchSize1;
                        // For sub-masks 144 and 146, Width comes from toolData.Width instead of
                        // the shank size used in the initializer.
                        holder.Width = toolData.Width;
                        holder.AnsiShapeCode = 'F';
                        break;
                    case 152:
                        holder.HeadLength = toolData.PartNG.ZNose;
                        // A zero adjusted X influence picks 'S'; any other value picks 'O'.
                        if (GetAjustXInfluence(toolData.PartNG) == 0)
                            holder.AnsiShapeCode = 'S';
                        else holder.AnsiShapeCode = 'O';
                        break;
                    default: ThrowMaskNotMappedException(toolData.PartNG); break;
                }
            }
            else ThrowMaskNotMappedException(toolData.PartNG);
            return holder;
        }

        protected override TlInsertGrooving CreateTlInsert()
        {
            // Both ShankWidth and Width take the insert's CWidth, and EndAngle comes from the
            // insert's main angle.
            var insert = new TlInsertGrooving
            {
                IsMetric = isMetric,
                Name = toolData.PartCut.Descript,
                ShankWidth = toolData.PartCut.CWidth,
                CutLength = toolData.PartCut.CLength,
                EndAngle = toolData.PartCut.CMainArc,
                CornerRadius = toolData.PartCut.CRadius,
                Width = toolData.PartCut.CWidth,
                Length = toolData.PartCut.Length,
                Thickness = toolData.PartCut.NeckDia
            };
            // The lower-case shape code depends on the sub-mask alone.
            if (toolData.PartCut.MaskNr == 14)
            {
                var subMask = toolData.PartCut.MasksSubNr;
                switch (subMask)
                {
                    case 119: insert.AnsiShapeCode = 'n'; break;
                    case 121: insert.AnsiShapeCode = 'r'; break;
                    case 125: insert.AnsiShapeCode = 'p'; break;
                    default: ThrowMaskNotMappedException(toolData.PartCut); break;
                }
            }
            else ThrowMaskNotMappedException(toolData.PartCut);
            return insert;
        }
    }
}
