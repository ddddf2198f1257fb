/*
 * Holds an operation type with a Guid identity, a name and a description. It may belong to a group
 * through the nullable TlOpGroupID and its TlOpGroup reference, and it holds the TlCutParam
 * entries linked to it.
 */
using System;
using System.Collections.Generic;

namespace Tooldb.V20
{
    public class TlOpType
    {
        public TlOpType()
        {
            // The set starts empty, so callers can add cut parameters without a null check unless
            // the set is later replaced.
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
