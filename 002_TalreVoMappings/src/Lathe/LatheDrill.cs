/*
 * Builds a lathe drill's holder from the holder part and its insert from the cutting part.
 * Subclasses call these methods and then override the shape letters, drill type and sizes.
 */
using Cnc.Tool.Interop;
using WTToolbox.Data;

namespace TalreVo.Mappings.Lathe;

public class LatheDrill : MCToolLatheBase<TlHolderLatheDrill, TlInsertLatheDrill>
{
    public override MCToolType MCToolType => MCToolType.Drill;
    public override string StyleId => "51";
    public override string ToolType => "Lathe Drill";

    /// <summary>
    /// Recomputed from GetWholeInfluence(true) on each read.
    /// </summary>
    private double Length => GetWholeInfluence(true);

    protected override TlHolderLatheDrill CreateTlHolder()
    {
        var Holder = new TlHolderLatheDrill
        {
            Type = LHolderToolTypes.ID_TOOL_TYPE_DRILL,
            AnsiShapeCode = '0',
            InsertShapes = "D",
            Name = toolData.PartHold.Descript,
            IsMetric = isMetric,
            Length = Length,
            HeadWidth = toolData.PartHold.DMConflict == 0.0
                        ? GetAjustDMC(toolData.PartHold)
                        : toolData.PartHold.DMConflict,
            HeadLength = 0,
            RoundShank = exchangeBundle.IsShankRound
        };
        // Head length is the gap between the two influence lengths; for example, 120 with true and
        // 80 with false gives a head of 40. The zero set in the initializer is replaced here.
        Holder.HeadLength = Length - GetWholeInfluence(false);
        return Holder;
    }
    protected override TlInsertLatheDrill CreateTlInsert()
    {
        // A zero in a part field is treated as unset. Cut length then falls back to the adjusted Z
        // influence, and shank diameter falls back to NeckDia and then to the adjusted diameter. A
        // zero tip angle becomes 180 degrees.
        var insert = new TlInsertLatheDrill
        {
            DrillType = 1,
            AnsiShapeCode = 'C',
            Name = toolData.PartNG.Descript,
            IsMetric = isMetric,
            Length = toolData.PartNG.Length,
            CutLength = toolData.PartNG.ZConflict == 0.0
                        ? GetAjustZInfluence(toolData.PartNG)
                        : toolData.PartNG.ZConflict,
            ShankDiameter = toolData.PartNG.DMConflict == 0.0
                            ? (toolData.PartNG.NeckDia == 0.0
                              ? GetAjustDMC(toolData.PartNG)
                              : toolData.PartNG.NeckDia)
                            : toolData.PartNG.DMConflict,
            Diameter = toolData.DMC,
            FluteCount = toolData.Teeth,
            FluteAngle = toolData.PartNG.SpinArc,
            FluteLength = toolData.PartNG.CLength,
            TipAngle = toolData.PartCut.CArc == 0.0 ? 180.0 : toolData.PartCut.CArc
        };
        return insert;
    }
}
