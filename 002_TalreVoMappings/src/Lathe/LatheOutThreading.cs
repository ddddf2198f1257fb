/*
 * Builds an external threading lathe tool from the tool assembly data. The holder's sizes and
 * shape come from the name-giving part (PartNG), and the insert's come from the cutting part
 * (PartCut). The base class AddToolAssembly calls CreateTlHolder and then CreateTlInsert, and
 * links both into one lathe tool. Each method first fills size fields from the part, then picks
 * shape codes by mask number and sub-mask number. Any mask combination not listed ends the mapping
 * through ThrowMaskNotMappedException, which always throws.
 */
using System;
using System.Windows;
using Cnc.Tool.Interop;
using WTAnalyse;
using WTBase;
using TalreVo.Form;
using WTNewDrill;
using WTLanriNor;
using WTLanriNorClass;
using WTLanriNorCoreClass;

namespace TalreVo.Mappings.Lathe
{
    public class LatheOutThreading : MCToolLatheBase<TlHolderLatheThreading, TlInsertThreading>
    {
        public override MCToolType MCToolType => MCToolType.Lathe_OutThreading;

        /// <summary>
        /// The style id is a string constant and is reported as it stands.
        /// </summary>
        public override string StyleId => "102";

        public override string ToolType => "External Threading";

        protected override TlHolderLatheThreading CreateTlHolder()
        {
            // The shank is square: width, shank width and shank height all take MatchSize1. Length
            // sums the Z contribution of every non-adapter part. A null IsLeftHandTool is treated
            // as a right-hand tool.
            var holder = new TlHolderLatheThreading
            {
                IsMetric = isMetric,
                Name = toolData.PartNG.Descript,
                Type = LHolderToolTypes.ltOutsideThreading,
                Width = toolData.PartNG.MatchSize1,
                ShankWidth = toolData.PartNG.MatchSize1,
                ShankHeight = toolData.PartNG.MatchSize1,
                Length = GetWholeInfluence(),
                HeadLength = toolData.PartNG.UseLength,
                LeftHandTool = exchangeBundle.IsLeftHandTool ?? false,
                RoundShank = exchangeBundle.IsShankRound
            };

            // Only mask 15 is accepted for the holder. Every other mask throws, so the holder is
            // never returned with its shape fields unset.
            switch (toolData.PartNG.MaskNr)
            {
                case 15:
                    switch (toolData.PartNG.MasksSubNr)
                    {
                        case 150:
                            // Sub-mask 150 replaces the head length with the adjusted X reach,
                            // which is AdjXVal if set or else the absolute XInfluence. It then
                            // requires a zero main arc and throws otherwise, with the selected
                            // mask in the message.
                            holder.HeadLength = GetAjustXInfluence(toolData.PartNG);
                            if (toolData.PartNG.CMainArc == 0)
                            {
                                holder.AnsiShapeCode = 'c';
                                holder.InsertShapes = "cf";
                            }
                            else
                                throw new Exception(String.Format("{0}part({1})`s CMainArc({2}) should be 0.",
                                    ToUseSubMask(toolData.PartNG), toolData.PartNG.Descript, toolData.PartNG.CMainArc));
                            break;
                        case 151:
                            // Width adds half the shank to the X reach. For example, an X reach of
                            // 15 and MatchSize1 of 20 give 15 + 10 = 25.
                            holder.Width = GetAjustXInfluence(toolData.PartNG) + toolData.PartNG.MatchSize1 / 2;
                            holder.ChamferWidth = toolData.PartNG.MatchSize1 / 2;
                            // HeadLength here is still UseLength from the initializer, because
                            // only sub-mask 150 overwrites it.
                            holder.ChamferHeight = holder.HeadLength / 2;
                            holder.AnsiShapeCode = 'f';
                            holder.InsertShapes = "cf";
                            break;
                        case 144:
                        // Sub-masks 144 and 146 share one mapping. Head width gets the same X
                        // reach plus half the shank that sub-mask 151 uses for width.
                        case 146:
                            holder.AnsiShapeCode = 'I';
                            holder.InsertShapes = "l";
                            holder.HeadWidth = GetAjustXInfluence(toolData.PartNG) + toolData.PartNG.MatchSize1 / 2;
                            break;
                        default:
                            ThrowMaskNotMappedException(toolData.PartNG);
                            break;
                    }
                    break;
                default:
                    ThrowMaskNotMappedException(toolData.PartNG);
                    break;
            }

            return holder;
        }

        protected override TlInsertThreading CreateTlInsert()
        {
            // ICDiameter, thickness and laydown height are taken from the cutting part's ZNose,
            // NeckDia and CLength. When ImportPitchValueFromComponent is set, the pitch limits
            // come from DMMax and DMMin. Otherwise both limits equal the assembly pitch p, which
            // gives a single-pitch insert.
            var insert = new TlInsertThreading
            {
                IsMetric = isMetric,
                Name = toolData.PartCut.Descript,
                ICDiameter = toolData.PartCut.ZNose,
                Thickness = toolData.PartCut.NeckDia,
                CornerRadius = toolData.PartCut.CRadius,
                LaydownHeight = toolData.PartCut.CLength,
                MaxThreadPitch = ImportPitchValueFromComponent ? toolData.PartCut.DMMax : toolData.p,
                MinThreadPitch = ImportPitchValueFromComponent ? toolData.PartCut.DMMin : toolData.p,
                IsExternalThread = true,
                InsertStyle = 2
            };

            // Only mask 14 with sub-mask 126 or 127 is accepted for the insert. The part's DINNorm
            // text then selects the shape code and the thread type.
            switch (toolData.PartCut.MaskNr)
            {
                case 14:
                    switch (toolData.PartCut.MasksSubNr)
                    {
                        case 126:
                        case 127:
                            // Norm names are compared case-insensitively, so "acme stub" selects
                            // the third branch. A norm that matches none of the names, including
                            // null, falls through to shape 'F' and thread type 3.
                            if ("UN/NPT 60 deg.".Equals(toolData.PartCut.DINNorm, StringComparison.OrdinalIgnoreCase))
                            {
                                insert.AnsiShapeCode = 'C';
                                insert.ThreadType = 1;
                            }
                            else if ("Acme".Equals(toolData.PartCut.DINNorm, StringComparison.OrdinalIgnoreCase))
                            {
                                // For both Acme forms, the corner radius is overwritten with
                                // CWidth instead of CRadius.
                                insert.CornerRadius = toolData.PartCut.CWidth;
                                insert.AnsiShapeCode = 'I';
                                insert.ThreadType = 5;
                            }
                            else if ("Acme Stub".Equals(toolData.PartCut.DINNorm, StringComparison.OrdinalIgnoreCase))
                            {
                                insert.CornerRadius = toolData.PartCut.CWidth;
                                insert.AnsiShapeCode = 'A';
                                insert.ThreadType = 6;
                            }
                            else
                            {
                                insert.AnsiShapeCode = 'F';
                                insert.ThreadType = 3;
                            }
                            break;
                        default:
                            ThrowMaskNotMappedException(toolData.PartCut);
                            break;
                    }
                    break;
                default:
                    ThrowMaskNotMappedException(toolData.PartCut);
                    break;
            }

            return insert;
        }
    }
}
