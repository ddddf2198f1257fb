/*
 * Builds the boring-bar holder and insert for lathe export from the part data. CreateTlHolder
 * fills the common holder fields, then picks the shape code and insert shapes by the part's mask
 * sub-number and, for some sub-numbers, by its arc angle. Parts outside mask 15, or with an
 * unlisted sub-number, go to ThrowMaskNotMappedException. CreateTlInsert reuses the base insert
 * and changes only its type code.
 */
using Cnc.Tool.Interop;
using System;
using WTToolbox.Data;

namespace TalreVo.Mappings.Lathe;

public class LatheBoringBar : LatheGeneralTurning
{

    public override string StyleId => "106";
    public override string ToolType => "Boring Bar";

    protected override TlHolderLathe CreateTlHolder()
    {
        // Shank width and height both take MatchSize1. Handedness defaults to false when the
        // bundle leaves it unset, and sub-numbers 132 and 196 replace it below.
        var holder = new TlHolderLatheBoring
        {
            IsMetric = isMetric,
            Name = toolData.PartNG.Descript,
            Type = LHolderToolTypes.ID_TOOL_TYPE_BORING,
            ShankWidth = toolData.PartNG.MatchSize1,
            ShankHeight = toolData.PartNG.MatchSize1,
            Length = GetWholeInfluence(false),
            Width = GetAjustXInfluence(toolData.PartNG),
            LeftHandTool = exchangeBundle.IsLeftHandTool ?? false,
            RoundShank = exchangeBundle.IsShankRound,
        };

        if (toolData.PartNG.MaskNr == 15)
        {
            switch (toolData.PartNG.MasksSubNr)
            {
                case 142:
                    // The free arc becomes an offset from 90 degrees and is compared exactly. For
                    // example, a CFreeArc of 93 gives 3, which picks SetT ('U', "TDV"), and 62.5
                    // gives -27.5, which picks SetD. Any other angle throws, listing the six
                    // accepted values.
                    var diff = toolData.PartNG.CFreeArc - 90;
                    if (diff == -27.5) SetD(ref holder);
                    else if (diff == -15) SetG(ref holder);
                    else if (diff == 0) SetC(ref holder);
                    else if (diff == 3) SetT(ref holder);
                    else if (diff == 5) SetL(ref holder);
                    else if (diff == 17.5) SetH(ref holder);
                    else throw new Exception(
                            $"{ToUseSubMask(toolData.PartNG)}({toolData.PartNG.Descript})`s " +
                            $"\nCFreeArc({toolData.PartNG.CFreeArc}) should be " +
                            $"62.5, 75, 90, 93, 95 or 107.5"
                        );
                    break;
                case 143:
                    SetX(ref holder);
                    break;
                case 139:
                    SetP(ref holder);
                    break;
                case 132:
                case 196:
                    // These two sub-numbers choose by the main arc instead, and accept only 90, 93
                    // or 95 degrees.
                    diff = toolData.PartNG.CMainArc - 90;
                    if (diff == 0) SetC(ref holder);
                    else if (diff == 3) SetT(ref holder);
                    else if (diff == 5) SetL(ref holder);
                    else throw new Exception(
                            $"{ToUseSubMask(toolData.PartNG)}({toolData.PartNG.Descript})`s " +
                            $"\nCMainArc({toolData.PartNG.CMainArc}) should be " +
                            $"90, 93 or 95"
                    );
                    // Handedness is set after the shape is chosen and overrides the bundle's
                    // value: 132 gives a left-hand holder and 196 a right-hand one.
                    holder.LeftHandTool = toolData.PartNG.MasksSubNr == 132;
                    break;
                default:
                    ThrowMaskNotMappedException(toolData.PartNG);
                    break;
            }

        }
        else
        {
            ThrowMaskNotMappedException(toolData.PartNG);
        }

        return holder;

        // Each local setter writes one pair of values onto the holder: the ANSI shape code and the
        // insert shape letters it accepts.
        void SetC(ref TlHolderLatheBoring holder)
        {
            holder.AnsiShapeCode = 'F';
            holder.InsertShapes = "TC";
        }
        void SetG(ref TlHolderLatheBoring holder)
        {
            holder.AnsiShapeCode = 'K';
            holder.InsertShapes = "CSABL";
        }
        void SetH(ref TlHolderLatheBoring holder)
        {
            holder.AnsiShapeCode = 'Q';
            holder.InsertShapes = "DVK";
        }
        void SetD(ref TlHolderLatheBoring holder)
        {
            holder.AnsiShapeCode = 'P';
            holder.InsertShapes = "D";
        }
        void SetL(ref TlHolderLatheBoring holder)
        {
            holder.AnsiShapeCode = 'L';
            holder.InsertShapes = "TCDVKWE";
        }
        void SetT(ref TlHolderLatheBoring holder)
        {
            holder.AnsiShapeCode = 'U';
            holder.InsertShapes = "TDV";
        }
        void SetX(ref TlHolderLatheBoring holder)
        {
            holder.AnsiShapeCode = 'X';
            holder.InsertShapes = "DK";
        }
        void SetP(ref TlHolderLatheBoring holder)
        {
            holder.AnsiShapeCode = 'G';
            holder.InsertShapes = "RHOP";
        }
    }


    protected override TlInsertTurningBoring CreateTlInsert()
    {
        var insert = base.CreateTlInsert();
        insert.TypeCode = 3;
        return insert;
    }
}
