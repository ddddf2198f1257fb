/*
 * Adds turning and boring insert data to TlInsert: an ANSI cross-section code, relief angle, rough
 * and finish depths of cut, rough overlap, and facing retract and X overcut.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlInsertTurningBoring : TlInsert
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
