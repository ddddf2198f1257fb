/*
 * Threading tool entity extending the milling tool. It adds thread geometry (pitch, thread and tip
 * angles, root and tip diameters, corner radius and radius type) and canned-cycle settings such as
 * peck clearance, chip-break, two peck depths and dwell. Every one of these values is nullable, so
 * a row may leave any of them unset.
 */
namespace Tooldb.V17
{
    using System;
    
    public class TlToolThreading : TlToolMill
    {
        public Nullable<double> TipAngle { get; set; }
        public Nullable<double> CornerRadius { get; set; }
        public Nullable<double> ThreadPitch { get; set; }
        public Nullable<short> TlRadiusType { get; set; }
        public Nullable<int> CannedCycleType { get; set; }
        public Nullable<double> PeckClear { get; set; }
        public Nullable<double> RootDiameter { get; set; }
        public Nullable<double> ThreadAngle { get; set; }
        public Nullable<double> TipDiameter { get; set; }
        public Nullable<double> ChipBreak { get; set; }
        public Nullable<double> Peck1 { get; set; }
        public Nullable<double> Peck2 { get; set; }
        public Nullable<double> Dwell { get; set; }
    }
}
