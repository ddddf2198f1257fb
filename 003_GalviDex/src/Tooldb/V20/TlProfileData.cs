/*
 * Holds one numbered segment of geometry for the assembly item that ItemID names: two endpoints, a
 * radius, and a start and sweep angle. Every value except ItemID and Segment is nullable, so a
 * segment can leave any of them unset.
 */
using System;

namespace Tooldb.V20
{
    public class TlProfileData
    {
        public System.Guid ItemID { get; set; }
        public int Segment { get; set; }
        public Nullable<int> Type { get; set; }
        public Nullable<int> Color { get; set; }
        public Nullable<double> x0 { get; set; }
        public Nullable<double> y0 { get; set; }
        public Nullable<double> x1 { get; set; }
        public Nullable<double> y1 { get; set; }
        public Nullable<double> radius { get; set; }
        public Nullable<double> StartAngle { get; set; }
        public Nullable<double> SweepAngle { get; set; }
    
        public virtual TlAssemblyItem TlAssemblyItem { get; set; }
    }
}
