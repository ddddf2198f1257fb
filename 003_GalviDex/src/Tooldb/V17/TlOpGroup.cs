/*
 * Groups operation types under a name and description, with an image stored both as a path and as
 * raw bytes.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlOpGroup
    {
        public TlOpGroup()
        {
            // Starts as an empty set, so operation types can be added without a null check.
            this.TlOpTypes = new HashSet<TlOpType>();
        }
    
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
        public byte[] Image { get; set; }
    
        public virtual ICollection<TlOpType> TlOpTypes { get; set; }
    }
}
