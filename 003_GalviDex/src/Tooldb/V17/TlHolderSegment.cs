/*
 * Describes one segment of a holder, keyed by the holder Guid and a segment number, with a height
 * and top and bottom widths.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlHolderSegment
    {
        public System.Guid TlHolderID { get; set; }
        public Nullable<double> Height { get; set; }
        public Nullable<double> TopWidth { get; set; }
        public Nullable<double> BottomWidth { get; set; }
        public int Segment { get; set; }
    
        public virtual TlHolder TlHolder { get; set; }
    }
}
