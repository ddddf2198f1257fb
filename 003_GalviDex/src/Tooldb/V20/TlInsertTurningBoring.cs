/*
 * Adds turning and boring insert data to TlInsert: a cross section code, a relief angle, rough and
 * finish depths of cut, rough overlap, and facing retract and overcut values.
 */
namespace Tooldb.V20
{
    using System;
    
    public class TlInsertTurningBoring : TlInsert
    {
        public string AnsiCrossSectionCode { get; set; }
        public Nullable<double> ReliefAngle { get; set; }
        public Nullable<double> RoughDepthOfCut { get; set; }
        public Nullable<double> FinishDepthOfCut { get; set; }
        public Nullable<double> RoughOverlap { get; set; }
        public Nullable<double> FacingRetract { get; set; }
        public Nullable<double> FacingXOvercut { get; set; }
    }
}
