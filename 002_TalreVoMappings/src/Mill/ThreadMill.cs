/*
 * Fills a threading entity for a thread mill with the milling parameters, pitch, cutting depth and
 * thread shape. The shape is metric or national depending on the unit system.
 */
using Cnc.Tool.Interop;

namespace TalreVo.Mappings.Mill;

public class ThreadMill : MCToolMillBase
{
    private TlToolThreading ThreadingTool;
    public override string StyleId => "24";
    public override string ToolType => "Thread Mill";
    public override MCToolType MCToolType => MCToolType.ThreadMill;

    public override void CreateMCEntity()
    {
        ThreadingTool = GetMill<TlToolThreading>();
        MCToolEntity = ThreadingTool;
    }
    public override void SetMCEntityData()
    {
        base.SetMCEntityData();
        SetMillingOpParams();

        ThreadingTool.ThreadPitch = ImportPitchValueFromComponent
            ? toolData.PartCut.DMMin
            : toolData.p;

        // Cutting depth is copied from DMMin except for sub-numbers 201 and 25, which keep the
        // value the entity already has.
        if (toolData.PartCut.MasksSubNr != 201 && toolData.PartCut.MasksSubNr != 25)
        {
            ThreadingTool.CuttingDepth = toolData.PartCut.DMMin;
        }

        ThreadingTool.ThreadShape = isMetric
            ? TlThreadShape.METRIC
            : TlThreadShape.NATIONAL;
    }
}
