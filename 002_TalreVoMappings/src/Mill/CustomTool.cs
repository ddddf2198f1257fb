/*
 * Maps a custom tool onto a generic mill entity. It then rebuilds the cutting depth from the
 * cutting parts of mask 2, 5 or 6 by walking the parts list from its end. When a depth is found,
 * the overall length grows by the extra part heights, and both overall and shoulder length are
 * raised to at least the cutting depth.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill
{
    public class CustomTool : MCToolMillBase
    {
        public override string StyleId => $"{(int)MCToolType}";

        public override string ToolType => "Custom Tool";

        public override MCToolType MCToolType => MCToolType.MC_UNSPECIFIED;

        public override void CreateMCEntity()
        {
            MCToolEntity = GetMill<TlToolMill>();
        }

        public override void SetMCEntityData()
        {
            base.SetMCEntityData();
            SetMillingOpParams();

            double cuttingDepth = 0;
            double length = 0;
            int i = 0;
            // The walk starts at the last node. The counter i counts steps from that node and is
            // used to index PartsArray.
            var parts = toolData.Parts.Last;
            while (parts != null)
            {
                if (parts.Value.MaskNr is 2 or 5 or 6)
                {
                    // The first matching part sets the depth to its CLength. Each later one adds
                    // AdjZVal if present, else ZInfluence, to both depth and extra length. For
                    // example, CLength 10 and then ZInfluence 5 give depth 15 and extra length 5.
                    // A first CLength of 0 lets the next match count as first.
                    if (cuttingDepth == 0)
                        cuttingDepth = parts.Value.CLength;
                    else
                    {
                        cuttingDepth += toolData.PartsArray[i].AdjZVal ?? parts.Value.ZInfluence;
                        length += toolData.PartsArray[i].AdjZVal ?? parts.Value.ZInfluence;
                    }
                }
                parts = parts.Previous;
                i++;
            }

            // With no depth found, the entity keeps the lengths set by the base.
            if (cuttingDepth > 0)
            {
                MCToolEntity.CuttingDepth = cuttingDepth;
                MCToolEntity.OverallLength += length;

                if (MCToolEntity.OverallLength < MCToolEntity.CuttingDepth)
                    MCToolEntity.OverallLength = MCToolEntity.CuttingDepth;

                if (MCToolEntity.ShoulderLength < MCToolEntity.CuttingDepth)
                    MCToolEntity.ShoulderLength = MCToolEntity.CuttingDepth;
            }

            UseMeasurePoint();
        }
    }
}
