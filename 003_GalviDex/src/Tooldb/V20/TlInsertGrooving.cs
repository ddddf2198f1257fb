/*
 * Adds grooving insert values to TlInsert: cut, shank and end lengths, notch point location, end
 * angle, rough and finish depths of cut, stock clearance and a backoff percent.
 */
namespace Tooldb.V20
{
    using System;
    
    public class TlInsertGrooving : TlInsert
    {
        public Nullable<double> CutLength { get; set; }
        public Nullable<double> ShankWidth { get; set; }
        public Nullable<double> EndLength { get; set; }
        public Nullable<double> NotchPointLocation { get; set; }
        public Nullable<double> EndAngle { get; set; }
        public Nullable<double> RoughDepthOfCut { get; set; }
        public Nullable<double> FinishDepthOfCut { get; set; }
        public Nullable<double> StockClearance { get; set; }
        public Nullable<double> BackoffPercent { get; set; }
    }
}
