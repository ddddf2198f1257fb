/*
 * Maps a face mill onto an endmill entity. A ring groove mask switches every diameter, angle and
 * length override to an alternate formula. The shoulder length is raised when needed so the taper
 * fits between the overall and tip diameters.
 */
using Cnc.Tool.Interop;
using WTCommon;
using System;

namespace TalreVo.Mappings.Mill
{
    public class FaceMill : MCToolMillBase
    {
        private TlToolEndmill FaceMillTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Face Mill";

        public override MCToolType MCToolType => MCToolType.MC_FACE_MILL;

        /// <summary>
        /// Mask 1 with sub-mask 221 selects the ring groove formulas in each override below.
        /// </summary>
        private bool IsRingGrooveMill => toolData.PartNG.MaskNr == 1 && toolData.PartNG.MasksSubNr == 221;

        /// <summary>
        /// For ring groove mills a negative CWidth is an inward offset: DMC 50 and CWidth -5 give
        /// 40.
        /// </summary>
        public override double OverallDiameter => !IsRingGrooveMill ? toolData.DMC - 2 * toolData.PartCut.CRadius : toolData.PartNG.CWidth >= 0.0 ? toolData.PartNG.CWidth : toolData.PartNG.DMC - 2.0 * -toolData.PartNG.CWidth;

        /// <summary>
        /// A standard face mill uses DMNose as tip, or DMC when DMNose is zero. A ring groove mill
        /// always uses DMC.
        /// </summary>
        public override double TipDiameter => !IsRingGrooveMill ? (toolData.PartNG.DMNose != 0.0 ? toolData.PartNG.DMNose : toolData.PartNG.DMC) : toolData.PartNG.DMC;

        /// <summary>
        /// A standard face mill gets 90 minus CMainArc, with 0 kept as 0. A ring groove mill takes
        /// CArc directly.
        /// </summary>
        public override double TaperAngle => !IsRingGrooveMill ? (toolData.PartNG.CMainArc.Equals(0.0) ? 0.0 : 90.0 - toolData.PartNG.CMainArc) : toolData.CArc;

        /// <summary>
        /// A ring groove mill uses ZConflict when positive, otherwise UseLength.
        /// </summary>
        public override double OverallLength => !IsRingGrooveMill ? base.OverallLength : (toolData.PartNG.ZConflict > 0.0 ? toolData.PartNG.ZConflict : toolData.PartNG.UseLength);

        public override double ShoulderLength
        {
            get
            {
                var shoulderLength = IsRingGrooveMill ? toolData.PartNG.CLength : base.ShoulderLength;
                if (TaperAngle > 0)
                {
                    // The shoulder length needed for a positive taper is (tip − overall) / 2 /
                    // tan(angle). For example, tip 60, overall 40 and taper 45 give 10, so a
                    // shoulder length of 8 is raised to 10.
                    var dMLenCalc = (TipDiameter - OverallDiameter) / 2 / Math.Tan(TaperAngle * (Math.PI / 180.0));
                    if (shoulderLength < dMLenCalc)
                        return dMLenCalc;
                }
                return shoulderLength;
            }
        }

        public override void CreateMCEntity()
        {
            FaceMillTool = GetMill<TlToolEndmill>();
            MCToolEntity = FaceMillTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetCommonEndMillProperties();

            // The radius type is chosen by the same nonzero corner radius rule as the other
            // endmill mappings.
            FaceMillTool.SetRadiusType(Math.Abs(toolData.CRadius) > 0 ? TlRadiusType.TL_RADIUS_TYPE_ALONG : TlRadiusType.TL_RADIUS_TYPE_NO_RADIUS);
            FaceMillTool.SetCornerRadius(EndMillCornerRadius);
            FaceMillTool.TaperAngle = TaperAngle;
            FaceMillTool.TipDiameter = TipDiameter;
        }
    }
}
