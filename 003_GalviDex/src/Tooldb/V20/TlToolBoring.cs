/*
 * Extends TlToolDrill with a nullable radius type, taper angle and shift.
 */
using System;

namespace Tooldb.V20
{
    public class TlToolBoring : TlToolDrill
    {
        public Nullable<int> TlRadiusType { get; set; }
        public Nullable<double> TaperAngle { get; set; }
        public Nullable<double> Shift { get; set; }
    }
}
