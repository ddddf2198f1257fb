/*
 * Groups operation types under a name and description, with an image held both as a path string
 * and as raw bytes; the TlOpTypes set starts empty.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlOpGroup
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
        public byte[] Image { get; set; }
    
        public virtual ICollection<TlOpType> TlOpTypes { get; set; }

        public TlOpGroup()
        {
            this.TlOpTypes = new HashSet<TlOpType>();
        }
    }
}
