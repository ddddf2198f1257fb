/*
 * Extends the assembly item with holder data: a library name, segment count, holder type, and
 * upper and lower connection types and sizes. It also holds the assemblies that use the holder and
 * its segment rows.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlHolder : TlAssemblyItem
    {
        public TlHolder()
        {
            // Both sets start empty, so assemblies and segments can be added without null checks.
            this.TlAssemblies = new HashSet<TlAssembly>();
            this.TlHolderSegments = new HashSet<TlHolderSegment>();
        }
    
        public string LibraryName { get; set; }
        public Nullable<int> SegmentCount { get; set; }
        public Nullable<int> HolderType { get; set; }
        public Nullable<int> UpperConnectionType { get; set; }
        public Nullable<double> UpperConnectionSize { get; set; }
        public Nullable<int> LowerConnectionType { get; set; }
        public Nullable<double> LowerConnectionSize { get; set; }
    
        public virtual ICollection<TlAssembly> TlAssemblies { get; set; }
        public virtual ICollection<TlHolderSegment> TlHolderSegments { get; set; }
    }
}
