/*
 * Maps a chamfer mill record onto an endmill entity and derives its taper angle, tip diameter and
 * overall diameter from the record. The mask number and arc values decide whether inherited values
 * or computed ones are used. CreateMCEntity must run before SetMCEntityData, because the latter
 * writes to the entity that CreateMCEntity stores. The measure point is applied last, after all
 * geometry is set.
 */
using Cnc.Tool.Interop;
using WTCommon;
using System;

namespace TalreVo.Mappings.Mill
{
    public class ChamferMill : MCToolMillBase
    {
        private TlToolEndmill ChamferMillTool;

        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Chamfer Mill";

        public override MCToolType MCToolType => MCToolType.MC_CHAMFER_MILL;

        public override TlRadiusType TlRadiusType
        {
            // A corner radius of either sign selects the along radius type; only an exact zero
            // gives no radius.
            get => Math.Abs(toolData.CRadius) > 0 ? TlRadiusType.TL_RADIUS_TYPE_ALONG : TlRadiusType.TL_RADIUS_TYPE_NO_RADIUS;
        }

        public override void CreateMCEntity()
        {
            ChamferMillTool = GetMill<TlToolEndmill>();
            MCToolEntity = ChamferMillTool;
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetCommonEndMillProperties();
            ChamferMillTool.SetCornerRadius(EndMillCornerRadius);
            // Masks 5 or 6, and mask 2 with sub-mask 256, keep the inherited taper. Other masks
            // use 90 minus CMainArc, so 60 gives 30, and a CMainArc of 0 gives 0 rather than 90.
            ChamferMillTool.TaperAngle = toolData.MaskNr is 5 or 6 || (toolData.MaskNr == 2 && toolData.PartNG.MasksSubNr == 256) ? TaperAngle : (toolData.PartNG.CMainArc.Equals(0.0) ? 0.0 : 90.0 - toolData.PartNG.CMainArc);
            // For mask 4 with both arcs nonzero, each side of DMC shrinks by half of CLength times
            // tan(90 − CMainArc), converted to radians. For example, DMC 10, CLength 2 and
            // CMainArc 45 give 2·(5 − 1·1) = 8.
            if (toolData.MaskNr is 5 or 6)
                ChamferMillTool.TipDiameter = TipDiameter;
            else if (toolData.MaskNr == 4 && toolData.PartNG.CFreeArc != 0.0 && toolData.PartNG.CMainArc != 0.0)
                ChamferMillTool.TipDiameter = 2.0 * (toolData.PartNG.DMC / 2.0 - toolData.PartNG.CLength / 2.0 * Math.Tan((90.0 - toolData.PartNG.CMainArc) / (180.0 / Math.PI)));
            else
                ChamferMillTool.TipDiameter = toolData.PartNG.DMC;
            // The same mask cases that get an explicit tip diameter take the inherited overall
            // diameter. All other cases use DMNose.
            if (toolData.MaskNr == 4 && toolData.PartNG.CFreeArc != 0.0 && toolData.PartNG.CMainArc != 0.0 || toolData.MaskNr is 5 or 6)
                ChamferMillTool.OverallDiameter = OverallDiameter;
            else
                ChamferMillTool.OverallDiameter = toolData.PartNG.DMNose;
            UseMeasurePoint();
        }
    }
}
