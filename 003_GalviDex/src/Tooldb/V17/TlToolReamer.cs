/*
 * Reamer entity extending the milling tool with a canned-cycle type and with peck clearance,
 * chip-break, tip angle, chamfer length, two peck depths and dwell. All of these are nullable, so
 * a reamer row can leave any of them empty.
 */
namespace Tooldb.V17
{
    using System;
    
    public class TlToolReamer : TlToolMill
    {
        public Nullable<int> CannedCycleType { get; set; }
        public Nullable<double> PeckClear { get; set; }
        public Nullable<double> ChipBreak { get; set; }
        public Nullable<double> TipAngle { get; set; }
        public Nullable<double> ChamferLength { get; set; }
        public Nullable<double> Peck1 { get; set; }
        public Nullable<double> Peck2 { get; set; }
        public Nullable<double> Dwell { get; set; }
    }
}
