/*
 * Maps a dovetail mill onto an endmill entity. It sets the corner radius and taper, and overrides
 * the taper angle and arbor diameter that the base setup reads.
 */
using Cnc.Tool.Interop;
using System;

namespace TalreVo.Mappings.Mill
{
    public class DoveMill : MCToolMillBase
    {
        private TlToolEndmill DoveMillTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Dove Mill";

        public override MCToolType MCToolType => MCToolType.MC_DOVETAIL_MILL;

        public override TlRadiusType TlRadiusType
        {
            // Any nonzero corner radius, positive or negative, gives the along radius type.
            get => Math.Abs(toolData.CRadius) > 0 ? TlRadiusType.TL_RADIUS_TYPE_ALONG : TlRadiusType.TL_RADIUS_TYPE_NO_RADIUS;
        }

        /// <summary>
        /// The taper is CMainArc minus 90, so 45 gives −45 and 120 gives 30.
        /// </summary>
        public override double TaperAngle => toolData.PartNG.CMainArc - 90;

        /// <summary>
        /// A positive neck diameter serves as the arbor. Without one, DMNose is used.
        /// </summary>
        protected override double ArborDiameter => toolData.PartNG.NeckDia > 0 ? toolData.PartNG.NeckDia : toolData.PartNG.DMNose;


        public override void CreateMCEntity()
        {
            DoveMillTool = GetMill<TlToolEndmill>();
            MCToolEntity = DoveMillTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetCommonEndMillProperties();
            DoveMillTool.SetCornerRadius(EndMillCornerRadius);
            DoveMillTool.TaperAngle = TaperAngle;
        }
    }
}
