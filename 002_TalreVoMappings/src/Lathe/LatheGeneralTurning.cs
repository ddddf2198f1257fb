/*
 * Builds a lathe turning holder and its insert from a catalogue tool record, then fills the
 * insert's index fields from lookup lists. CreateTlHolder accepts only holder mask 15 and branches
 * on its sub-mask. Each branch picks the holder's shape code and allowed insert shapes from the
 * holder and insert angles, and throws on angles it cannot map. Sub-masks 131, 137 and 195 are
 * patched again after the switch, so those later writes replace values set inside it.
 * CreateTlInsert copies sizes through the virtual size properties, and AddCutData reads the same
 * properties to look up index entries.
 */
using Cnc.Tool.Interop;
using System;
using System.Linq;

namespace TalreVo.Mappings.Lathe
{
    /// <summary>
    /// Maps a general turning catalogue record to a Dorriria turning holder and insert, picking
    /// the holder's shape code from the catalogue angles.
    /// </summary>
    public class LatheGeneralTurning : MCToolLatheBase<TlHolderLathe, TlInsertTurningBoring>
    {
        public override MCToolType MCToolType => MCToolType.Lathe_GeneralTurning;
        public override string StyleId => "100";
        public override string ToolType => "General Turning";
        /// <summary>
        /// The insert sizes are virtual so a derived mapping can read them from other catalogue
        /// fields. CreateTlInsert and AddCutData both go through them, so an override changes both
        /// the stored size and the index looked up for it.
        /// </summary>
        protected virtual double ICDiameter => toolData.PartCut.ZNose;
        protected virtual double Width => toolData.PartCut.CLength;
        protected virtual double Length => toolData.PartCut.ZNose;
        protected virtual double Thickness => toolData.PartCut.NeckDia;
        protected virtual double CornerRadius => toolData.PartCut.CRadius;
        protected virtual double ReliefAngle => toolData.PartCut.CFreeArc;

        protected override TlHolderLathe CreateTlHolder()
        {
            // The shank is treated as square: MatchSize1 when it is positive, otherwise
            // DMConflict. For example, MatchSize1 0 and DMConflict 20 gives a 20 by 20 shank.
            var shankWH = toolData.PartNG.MatchSize1 > 0 ? toolData.PartNG.MatchSize1 : toolData.PartNG.DMConflict;
            // Length and Width both start from the whole influence. The branches for every
            // sub-mask except 140 and 141 replace Width below.
            var holder = new TlHolderLatheTurning
            {
                IsMetric = isMetric,
                Name = toolData.PartNG.Descript,
                Type = LHolderToolTypes.Right,
                ShankWidth = shankWH,
                ShankHeight = shankWH,
                Length = GetWholeInfluence(false),
                Width = GetWholeInfluence(false),
                HeadLength = toolData.PartNG.UseLength,
                LeftHandTool = exchangeBundle.IsLeftHandTool ?? false,
                RoundShank = exchangeBundle.IsShankRound,
            };
            // Only holder mask 15 is mapped here; any other mask, and any sub-mask not listed
            // below, is passed to ThrowMaskNotMappedException.
            if (toolData.PartNG.MaskNr == 15)
            {
                var subMask = toolData.PartNG.MasksSubNr;
                switch (subMask)
                {
                    case 140:
                        // Without a stated main angle, the end cutting edge angle is half of what
                        // the holder's CArc leaves of 180, e.g. CArc 80 gives (180 - 80) / 2 = 50.
                        // The shape chosen below depends on the insert's CArc, which is a separate
                        // field.
                        holder.EndCuttingEdgeAngle = toolData.PartNG.CMainArc == 0 ? (180 - toolData.PartNG.CArc) / 2 : toolData.PartNG.CMainArc;
                        if (toolData.PartCut.CArc == 80)
                        {
                            holder.AnsiShapeCode = 'M';
                            holder.InsertShapes = "C";
                        }
                        else if (toolData.PartCut.CArc == 90)
                        {
                            holder.AnsiShapeCode = 'D';
                            holder.InsertShapes = "TS";
                        }
                        else if (toolData.PartCut.CArc == 60)
                        {
                            holder.AnsiShapeCode = 'E';
                            holder.InsertShapes = "T";
                        }
                        else if (toolData.PartCut.CArc == 55)
                        {
                            holder.AnsiShapeCode = 'N';
                            holder.InsertShapes = "DK";
                        }
                        else if (toolData.PartCut.CArc == 35)
                        {
                            holder.AnsiShapeCode = 'V';
                            holder.InsertShapes = "V";
                        }
                        else throw new Exception($"{ToUseSubMask(toolData.PartNG)}insert({toolData.PartCut.Descript})`s angle ({toolData.PartCut.CArc}) is not supported in DorriRia.");
                        break;
                    case 132:
                    case 196:
                        // Width is the adjusted X influence plus half the shank size, e.g. 20 + 24
                        // / 2 = 32.
                        holder.Width = GetAjustXInfluence(toolData.PartNG) + toolData.PartNG.MatchSize1 / 2;
                        if (toolData.PartNG.CMainArc == 0)
                        {
                            holder.ChamferWidth = toolData.PartNG.MatchSize1 / 2;
                            holder.ChamferHeight = holder.HeadLength / 2;
                            // A holder whose width is within 0.5 of its shank width gets 'C'. For
                            // example, width 32 against shank 24 differs by 8 and picks 'F'.
                            if (holder.Width - holder.ShankWidth < 0.5)
                            {
                                holder.AnsiShapeCode = 'C';
                                holder.InsertShapes = "T";
                            }
                            else
                            {
                                holder.AnsiShapeCode = 'F';
                                holder.InsertShapes = "CTM";
                            }
                        }
                        else if (toolData.PartNG.CMainArc == 90)
                        {
                            // With a main angle of 90, an insert CArc of 60 leaves 30 and picks
                            // 'W' without setting the end angle. Any other CArc, e.g. 80, sets the
                            // end angle to 10 and picks 'G'.
                            if (90 - toolData.PartCut.CArc == 30)
                            {
                                holder.AnsiShapeCode = 'W';
                                holder.InsertShapes = "T";
                            }
                            else
                            {
                                holder.EndCuttingEdgeAngle = 90 - toolData.PartCut.CArc;
                                holder.AnsiShapeCode = 'G';
                                holder.InsertShapes = "CTRM";
                            }
                        }
                        else throw new Exception($"{ToUseSubMask(toolData.PartNG)}part({toolData.PartNG.Descript})`s CMainArc({toolData.PartNG.CMainArc}) should be 0 or 90.");
                        break;
                    case 130:
                    case 131:
                    case 133:
                    case 136:
                    case 137:
                    case 194:
                    case 195:
                    case 197:
                        holder.Width = GetAjustXInfluence(toolData.PartNG) + toolData.PartNG.MatchSize1 / 2;
                        holder.ChamferWidth = toolData.PartNG.MatchSize1 / 2;
                        holder.ChamferHeight = holder.HeadLength / 2;
                        // The end angle is what remains of 180 after the holder's main angle and
                        // the insert's CArc, e.g. 93 and 55 leave 32.
                        holder.EndCuttingEdgeAngle = 180 - toolData.PartNG.CMainArc - toolData.PartCut.CArc;
                        // The checks run in order and the first match wins. Main angles 75, 85 and
                        // 87 give 15, 5 and 3, and a free angle of 95 gives -5. The free-angle
                        // test comes before the test for main angle 93, so a holder with both
                        // values gets 'L'. Only after these tests is the end angle compared, by
                        // exact equality, with 17.5 and then 15.
                        var cMainArc = 90 - toolData.PartNG.CMainArc;
                        var cFreeArc = 90 - toolData.PartNG.CFreeArc;
                        if (cMainArc == 15)
                        {
                            holder.AnsiShapeCode = 'K';
                            holder.InsertShapes = "CS";
                        }
                        else if (cMainArc == 5)
                        {
                            holder.AnsiShapeCode = 'Y';
                            holder.InsertShapes = "CS";
                        }
                        else if (cMainArc == 3)
                        {
                            holder.AnsiShapeCode = 'U';
                            holder.InsertShapes = "DV";
                        }
                        else if (cFreeArc == -5)
                        {
                            holder.AnsiShapeCode = 'L';
                            holder.InsertShapes = "TCDVABKW";
                        }
                        else if (cMainArc == -3)
                        {
                            holder.AnsiShapeCode = 'J';
                            holder.InsertShapes = "TDV";
                        }
                        else if (holder.EndCuttingEdgeAngle == 17.5)
                        {
                            holder.AnsiShapeCode = 'Q';
                            holder.InsertShapes = "DK";
                        }
                        else if (holder.EndCuttingEdgeAngle == 15)
                        {
                            holder.AnsiShapeCode = 'R';
                            holder.InsertShapes = "TCES";
                        }
                        else throw new Exception($"{ToUseSubMask(toolData.PartNG)}holder`s CMainArc({toolData.PartNG.CMainArc})[should be 75 or 85 or 87 or 93] or CFreeArc({toolData.PartNG.CFreeArc})[should be 95] or EndCuttingEdgeAngle({holder.EndCuttingEdgeAngle})[should be 17.5 or 15].");
                        break;
                    case 134:
                    case 198:
                        holder.Width = GetAjustXInfluence(toolData.PartNG) + toolData.PartNG.MatchSize1 / 2;
                        // In this branch both angles come from the holder record, unlike the group
                        // above, which uses the insert's CArc.
                        holder.EndCuttingEdgeAngle = 180 - toolData.PartNG.CMainArc - toolData.PartNG.CArc;
                        // Half the holder's CArc is subtracted from 90: CArc 120 gives 30 and
                        // picks 'T', while CArc 90 gives 45 and picks 'S'.
                        var insertArc = 90 - toolData.PartNG.CArc / 2;
                        if (insertArc == 30)
                        {
                            holder.AnsiShapeCode = 'T';
                            holder.InsertShapes = "T";
                        }
                        else if (insertArc == 45)
                        {
                            holder.AnsiShapeCode = 'S';
                            holder.InsertShapes = "S";
                        }
                        else throw new Exception($"{ToUseSubMask(toolData.PartNG)}part({toolData.PartNG.Descript})`s CArc({toolData.PartNG.CArc}) should be 120 or 90.");

                        break;
                    case 138:
                        holder.HeadLength = toolData.PartNG.ZNose;
                        holder.HeadWidth = toolData.PartNG.NeckDia;
                        // The insert's corner radius is added on top of the usual width sum.
                        holder.Width = GetAjustXInfluence(toolData.PartNG) + toolData.PartNG.MatchSize1 / 2 + toolData.PartCut.CRadius;
                        holder.AnsiShapeCode = 'T';
                        holder.InsertShapes = "T";
                        break;
                    case 139:
                        // This branch takes length, head length and width directly from holder
                        // fields instead of the influence-based values.
                        holder.Length = toolData.PartNG.ZInfluence;
                        holder.HeadLength = toolData.PartNG.UseLength;
                        holder.Width = toolData.PartNG.DMNose;
                        holder.EndCuttingEdgeAngle = 180 - toolData.PartNG.CMainArc - toolData.PartNG.CArc;
                        holder.AnsiShapeCode = 'G';
                        holder.InsertShapes = "CTRM";
                        break;
                    case 141:
                        // No width or end angle is set here, so Width keeps the whole-influence
                        // value from the initializer.
                        holder.HeadLength = toolData.PartNG.ZNose;
                        holder.HeadWidth = toolData.PartNG.NeckDia;
                        holder.AnsiShapeCode = 'b';
                        holder.InsertShapes = "RLPHO";
                        break;
                    default: ThrowMaskNotMappedException(toolData.PartNG); break;
                }
            }
            else ThrowMaskNotMappedException(toolData.PartNG);
            // This runs after the switch. For sub-masks 131 and 195 it overwrites the shank,
            // length, width and both chamfer values set there, and it forces a round shank
            // whatever the exchange bundle says.
            if (toolData.PartNG.MasksSubNr == 195 || toolData.PartNG.MasksSubNr == 131)
            {
                holder.RoundShank = true;
                holder.ShankWidth = toolData.PartNG.DMConflict;
                holder.ShankHeight = toolData.PartNG.DMConflict;
                holder.Length = toolData.PartNG.ZInfluence;
                holder.Width = toolData.PartNG.DMNose;
                // The angle left after the free angle and toolData.CArc is converted to radians
                // with 3.14 / 180, and its tangent scales the head length. For example, 180 - 95 -
                // 80 = 5 degrees and a head length of 100 give about 0.087 * 100 = 8.7. A negative
                // tangent is clamped to 0.
                holder.ChamferWidth = Math.Max(Math.Tan((180 - toolData.PartNG.CFreeArc - toolData.CArc) * 3.14 / 180) * toolData.PartNG.UseLength, 0);
                holder.ChamferHeight = Math.Max(Math.Tan((180 - toolData.PartNG.CFreeArc - toolData.CArc) * 3.14 / 180) * toolData.PartNG.DMNose, 0);
            }
            else if (toolData.PartNG.MasksSubNr == 137)
            {
                // Sub-mask 137 keeps the width and chamfers set in the switch but takes its head
                // length from ZConflict instead of UseLength.
                holder.HeadLength = toolData.PartNG.ZConflict;
            }
            return holder;
        }

        protected override TlInsertTurningBoring CreateTlInsert()
        {
            // Sizes come from the virtual properties that AddCutData indexes later, so each stored
            // size and its index derive from the same field.
            var insert = new TlInsertTurningBoring
            {
                IsMetric = isMetric,
                Name = toolData.PartCut.Descript,
                AnsiShapeCode = GetInsertAnsiShapeCode(toolData.PartCut),
                AnsiCrossSectionCode = 'G',
                ICDiameter = ICDiameter,
                Length = Length,
                Width = Width,
                Thickness = Thickness,
                CornerRadius = CornerRadius,
                ReliefAngle = ReliefAngle,
            };
            return insert;
        }

        /// <summary>
        /// These read the inherited insert member, so they reflect the shape code it holds when
        /// AddCutData runs.
        /// </summary>
        private bool InsertTypeABKL => insert.AnsiShapeCode == 'A' || insert.AnsiShapeCode == 'B' || insert.AnsiShapeCode == 'K' || insert.AnsiShapeCode == 'L';
        private bool InsertTypeR => insert.AnsiShapeCode == 'R';
        protected override void AddCutData(string unused)
        {
            base.AddCutData(unused);
            // Each index is a lookup of the size in either the metric list or the inch list,
            // chosen by the insert's IsMetric flag. IC diameter and width use the same list.
            insert.IndexICDiameter = AuxDataMappingFromList(insert.IsMetric ? InsertDiameterLengthWidthList_mm : InsertDiameterLengthWidthList_inch, ICDiameter);
            insert.IndexThickness = AuxDataMappingFromList(insert.IsMetric ? InsertThicknessList_mm : InsertThicknessList_inch, Thickness);
            // Width is only indexed for shape codes A, B, K and L.
            if (InsertTypeABKL)
                insert.IndexWidth = AuxDataMappingFromList(insert.IsMetric ? InsertDiameterLengthWidthList_mm : InsertDiameterLengthWidthList_inch, Width);
            // Corner radius is indexed for every shape code except 'R'.
            if (!InsertTypeR)
                insert.IndexCornerRadius = AuxDataMappingFromList(insert.IsMetric ? InsertCornerRadiusList_mm : InsertCornerRadiusList_inch, CornerRadius);
            // The cast gives access to IndexReliefAngle on the turning insert type. The relief
            // angle is truncated to an int before the lookup, e.g. 7.9 becomes 7.
            var general = (TlInsertTurningBoring)insert;
            general.IndexReliefAngle = AuxDataMappingFromList(InsertReliefAngleList, (int)general.ReliefAngle);
        }
    }
}
