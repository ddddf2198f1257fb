/*
 * Describes one profile segment of an assembly item, keyed by the item Guid and a segment number.
 * It holds a type, a color, start and end points, a radius, and start and sweep angles.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlProfileData
    {
        public System.Guid ItemID { get; set; }
        public int Segment { get; set; }
        /// <summary>
        /// Type is a nullable long, which is wider than the other integer fields here.
        /// </summary>
        public Nullable<long> Type { get; set; }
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
