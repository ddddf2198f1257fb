/*
 * Extends the mill tool with end mill data: corner radius, finish and rough flags, a radius type,
 * taper angle, tip diameter, rough and finish stepovers in XY and Z, helix angle and type, and
 * chamfer length.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlToolEndmill : TlToolMill
    {
        public Nullable<double> CornerRadius { get; set; }
        public Nullable<bool> IsFinish { get; set; }
        public Nullable<bool> IsRough { get; set; }
        public Nullable<int> TlRadiusType { get; set; }
        public Nullable<double> TaperAngle { get; set; }
        public Nullable<double> TipDiameter { get; set; }
        public Nullable<double> StepoverRoughXY { get; set; }
        public Nullable<double> StepoverRoughZ { get; set; }
        public Nullable<double> StepoverFinishXY { get; set; }
        public Nullable<double> StepoverFinishZ { get; set; }
        public Nullable<double> HelixAngle { get; set; }
        public Nullable<int> HelixType { get; set; }
        public Nullable<double> ChamferLength { get; set; }
    
        /// <summary>
        /// Holds an optional reference to a TlToolSlotMill row.
        /// </summary>
        public virtual TlToolSlotMill TlToolSlotMill { get; set; }
    }
}
