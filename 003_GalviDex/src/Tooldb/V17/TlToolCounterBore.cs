/*
 * Adds a pilot length and a pilot diameter to the drill tool data.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlToolCounterBore : TlToolDrill
    {
        public Nullable<double> PilotLength { get; set; }
        public Nullable<double> PilotDiameter { get; set; }
    }
}
