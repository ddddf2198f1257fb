/*
 * Extends TlAssemblyItem with nullable tool number, station and custom-display fields, and raw
 * OpToolInfo bytes. It also links the tool to its TlAssembly records and its TlToolLathe and
 * TlToolMill data.
 */
using System;
using System.Collections.Generic;

namespace Tooldb.V20
{
    public class TlTool : TlAssemblyItem
    {
        public TlTool()
        {
            // The assemblies set starts empty, so it is not null after construction unless it is
            // replaced.
            this.TlAssemblies = new HashSet<TlAssembly>();
        }
    
        public byte[] OpToolInfo { get; set; }
        public Nullable<int> ToolNumber { get; set; }
        public Nullable<int> ToolStation { get; set; }
        public Nullable<bool> IsCustom { get; set; }
        public Nullable<int> CustomDisplayType { get; set; }
    
        public virtual ICollection<TlAssembly> TlAssemblies { get; set; }
        public virtual TlToolLathe TlToolLathe { get; set; }
        public virtual TlToolMill TlToolMill { get; set; }
    }
}
