/*
 * Extends TlOpParams with optional hole making values: a canned cycle type, two peck depths, peck
 * clearance, chip break and dwell.
 */
namespace Tooldb.V20
{
    using System;
    
    public class TlHolemakingOpParams : TlOpParams
    {
        public Nullable<int> CannedCycleType { get; set; }
        public Nullable<double> Peck1 { get; set; }
        public Nullable<double> Peck2 { get; set; }
        public Nullable<double> PeckClear { get; set; }
        public Nullable<double> ChipBreak { get; set; }
        public Nullable<double> Dwell { get; set; }
    }
}
