/*
 * Extends TlOpParams with optional rough and finish flags and with rough and finish stepover
 * values along XY and along Z for milling.
 */
namespace Tooldb.V20
{
    using System;
    
    public class TlMillingOpParams : TlOpParams
    {
        public Nullable<bool> IsRough { get; set; }
        public Nullable<bool> IsFinish { get; set; }
        public Nullable<double> StepoverRoughXY { get; set; }
        public Nullable<double> StepoverRoughZ { get; set; }
        public Nullable<double> StepoverFinishXY { get; set; }
        public Nullable<double> StepoverFinishZ { get; set; }
    }
}
