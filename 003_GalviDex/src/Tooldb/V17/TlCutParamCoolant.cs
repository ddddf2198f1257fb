/*
 * Attaches one integer coolant option to a cut parameter row; the row is keyed by TlCutParamID and
 * its own ID.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlCutParamCoolant
    {
        public System.Guid TlCutParamID { get; set; }
        public System.Guid ID { get; set; }
        public Nullable<int> CoolantOption { get; set; }
    
        public virtual TlCutParam TlCutParam { get; set; }
    }
}
