/*
 * Slot mill entity extending the end mill with a secondary corner radius and radius type and a
 * secondary chamfer distance and angle, all nullable.
 */
namespace Tooldb.V17
{
    using System;
    
    public class TlToolSlotMill : TlToolEndmill
    {
        public Nullable<double> SecondaryCornerRadius { get; set; }
        public Nullable<int> SecondaryRadiusType { get; set; }
        public Nullable<double> SecondaryChamferDistance { get; set; }
        public Nullable<double> SecondaryChamferAngle { get; set; }
    }
}
