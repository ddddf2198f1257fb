/*
 * Names an operation type, which can be linked to a group through TlOpGroupID, and lists the cut
 * parameter rows that use it.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlOpType
    {
        public TlOpType()
        {
            // Starts as an empty set, so cut parameters can be added without a null check.
            this.TlCutParams = new HashSet<TlCutParam>();
        }
    
        public System.Guid ID { get; set; }
        public Nullable<System.Guid> TlOpGroupID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<TlCutParam> TlCutParams { get; set; }
        public virtual TlOpGroup TlOpGroup { get; set; }
    }
}
