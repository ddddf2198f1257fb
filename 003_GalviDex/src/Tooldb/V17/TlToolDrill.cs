/*
 * Extends the mill tool with drill data: shoulder and tip angles, corner radius, a canned cycle
 * type code, and peck, peck clearance, chip break and dwell values.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlToolDrill : TlToolMill
    {
        public Nullable<double> ShoulderAngle { get; set; }
        public Nullable<double> TipAngle { get; set; }
        public Nullable<double> CornerRadius { get; set; }
        public Nullable<int> CannedCycleType { get; set; }
        public Nullable<double> Peck1 { get; set; }
        public Nullable<double> Peck2 { get; set; }
        public Nullable<double> PeckClear { get; set; }
        public Nullable<double> ChipBreak { get; set; }
        public Nullable<double> Dwell { get; set; }
    
        /// <summary>
        /// These are optional references to the boring, counterbore and center drill subclasses,
        /// each of which derives from this class.
        /// </summary>
        public virtual TlToolBoring TlToolBoring { get; set; }
        public virtual TlToolCounterBore TlToolCounterBore { get; set; }
        public virtual TlToolCenterDrill TlToolCenterDrill { get; set; }
    }
}
