/*
 * Base set of operation parameters: material speed and feed adjustments, feed, retract and plunge
 * rates, spindle speed and an optional coolant GUID. TlHolemakingOpParams and TlMillingOpParams
 * derive from it, and this class also holds one navigation of each of those types.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlOpParams
    {
        public System.Guid ID { get; set; }
        public Nullable<double> MaterialSFMAdjust { get; set; }
        public Nullable<double> MaterialFPTAdjust { get; set; }
        public Nullable<double> FeedRate { get; set; }
        public Nullable<double> RetractRate { get; set; }
        /// <summary>
        /// SpindleSpeed is an int while the rates are doubles, so a fractional speed such as 1200.5
        /// cannot be stored here.
        /// </summary>
        public Nullable<int> SpindleSpeed { get; set; }
        public Nullable<double> PlungeRate { get; set; }
        public Nullable<System.Guid> TlCoolantID { get; set; }

        public virtual ICollection<TlToolMill> TlToolMills { get; set; }
        public virtual TlCoolant TlCoolant { get; set; }
        public virtual TlHolemakingOpParams TlHolemakingOpParam { get; set; }
        public virtual TlMillingOpParams TlMillingOpParam { get; set; }
        public TlOpParams()
        {
            this.TlToolMills = new HashSet<TlToolMill>();
        }
    }
}
