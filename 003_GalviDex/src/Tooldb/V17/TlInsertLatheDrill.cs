/*
 * Adds drilling and tapping data to TlInsert: diameters, tip angle, flute values and lengths,
 * chamfer and shoulder sizes, a pitch and a tap type, then peck, peck clearance, retract, dwell
 * and cycle values.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlInsertLatheDrill : TlInsert
    {
        /// <summary>
        /// DrillType and TapType are nullable shorts, unlike the nullable ints used for FluteCount
        /// and Cycle, so any value stored in them must fit the 16-bit signed range.
        /// </summary>
        public Nullable<short> DrillType { get; set; }
        public Nullable<double> Diameter { get; set; }
        public Nullable<double> ShankDiameter { get; set; }
        public Nullable<double> TipAngle { get; set; }
        public Nullable<double> FluteLength { get; set; }
        public Nullable<double> CutLength { get; set; }
        public Nullable<double> FluteAngle { get; set; }
        public Nullable<int> FluteCount { get; set; }
        public Nullable<double> ChamferHeight { get; set; }
        public Nullable<double> TipDiameter { get; set; }
        public Nullable<double> TipLength { get; set; }
        public Nullable<double> ShoulderLength { get; set; }
        public Nullable<double> Pitch { get; set; }
        public Nullable<short> TapType { get; set; }
        public Nullable<double> Peck1 { get; set; }
        public Nullable<double> Peck2 { get; set; }
        public Nullable<double> PeckClr { get; set; }
        public Nullable<double> Retract { get; set; }
        public Nullable<double> DwellTime { get; set; }
        public Nullable<int> Cycle { get; set; }
    }
}
