/*
 * Adds a taper angle, a radius type code and a shift value to the drill tool data.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlToolBoring : TlToolDrill
    {
        public Nullable<double> TaperAngle { get; set; }
        public Nullable<int> TlRadiusType { get; set; }
        public Nullable<double> Shift { get; set; }
    }
}
