/*
 * Adds a drill length and a drill diameter to the drill tool data.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlToolCenterDrill : TlToolDrill
    {
        public Nullable<double> DrillLength { get; set; }
        public Nullable<double> DrillDiameter { get; set; }
    }
}
