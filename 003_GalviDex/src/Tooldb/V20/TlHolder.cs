/*
 * Extends TlAssemblyItem with holder data: a library name, a holder type code, a type and a size
 * for both the upper and lower connection, and a display type. TlAssemblies starts as an empty set
 * once the base constructor has set up the inherited collections.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlHolder : TlAssemblyItem
    {
        public string LibraryName { get; set; }
        public Nullable<int> HolderType { get; set; }
        public Nullable<int> UpperConnectionType { get; set; }
        public string UpperConnectionSize { get; set; }
        public Nullable<int> LowerConnectionType { get; set; }
        public string LowerConnectionSize { get; set; }
        public Nullable<int> CustomDisplayType { get; set; }

        public virtual ICollection<TlAssembly> TlAssemblies { get; set; }

        public TlHolder()
        {
            this.TlAssemblies = new HashSet<TlAssembly>();
        }
    }
}
