/*
 * Maps a high feed mill onto a feed mill entity with milling parameters and a fixed style
 * identifier. The OverallDiameter override widens DMC along the main arc, and the shoulder length
 * depends on the shank type. SetMCEntityData writes the profile of lower radius, upper radius,
 * taper and relief angles directly from the nose and cutting parts.
 */
using Cnc.Tool.Interop;
using WTCommon;
using System;

namespace TalreVo.Mappings.Mill
{
    public class HighFeedMill : MCToolMillBase
    {
        private TlToolFeedMill HighFeedMillTool;

        public override string StyleId => "26";

        public override string ToolType => "High Feed Mill";

        public override MCToolType MCToolType => MCToolType.MC_HIGH_FEED_MILL;


        public override double OverallDiameter
        {
            get
            {
                double dMCalc = 0;
                try
                {
                    // The chamfer widens DMC by CLength / tan(CMainArc) on each side. For example,
                    // DMC 20, CLength 1 and CMainArc 45 give 22.
                    dMCalc = toolData.PartNG.DMC + toolData.PartNG.CLength / Math.Tan(toolData.PartNG.CMainArc * Math.PI / 180.0) * 2;
                }
                catch (Exception)
                {
                    // If the calculation throws, plain DMC is used.
                    dMCalc = toolData.PartNG.DMC;
                }


                // The larger of neck diameter and computed diameter wins, so a neck of 25 beats
                // 22.
                return toolData.PartNG.NeckDia >= dMCalc ? toolData.PartNG.NeckDia : dMCalc;
            }
        }

        public override double ShoulderLength
        {
            get
            {
                // Slot, cutting-diameter and thread shanks prefer a positive UseLength and
                // otherwise use ZInfluence. Every other shank type uses ZInfluence.
                switch (GetShankType())
                {
                    case ShankType.None:
                        return toolData.PartNG.ZInfluence;
                    case ShankType.Slot:
                    case ShankType.CuttingDiameter:
                    case ShankType.Tread:
                        return toolData.PartNG.UseLength > 0 ? toolData.PartNG.UseLength : toolData.PartNG.ZInfluence;
                    default:
                        return toolData.PartNG.ZInfluence;
                }
            }
        }


        public override void CreateMCEntity()
        {
            HighFeedMillTool = GetMill<TlToolFeedMill>();
            MCToolEntity = HighFeedMillTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetMillingOpParams();

            // The entity's overall diameter is taken from DMNose here, not from the
            // OverallDiameter property.
            HighFeedMillTool.OverallDiameter = toolData.PartNG.DMNose;
            // Upper and lower radius share the cutting part's corner radius. The relief angle is
            // CMainArc and the upper taper is its complement, so 15 gives relief 15 and upper 75.
            HighFeedMillTool.LowerRadius = toolData.PartCut.CRadius;
            HighFeedMillTool.UpperRadius = toolData.PartCut.CRadius;
            HighFeedMillTool.LowerTaperAngle = 90.0;
            HighFeedMillTool.ReliefTaperAngle = toolData.PartNG.CMainArc;
            HighFeedMillTool.TipDiameter = toolData.PartNG.DMC;
            HighFeedMillTool.UpperTaperAngle = 90.0 - toolData.PartNG.CMainArc;
        }
    }
}
