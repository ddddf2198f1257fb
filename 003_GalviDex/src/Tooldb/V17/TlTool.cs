/*
 * Extends the assembly item with tool data: raw OpToolInfo bytes, a tool number, custom flags, the
 * assemblies that use the tool, and optional lathe and mill subtypes.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlTool : TlAssemblyItem
    {
        public TlTool()
        {
            // Starts as an empty set, so assemblies can be added without a null check.
            this.TlAssemblies = new HashSet<TlAssembly>();
        }
    
        public byte[] OpToolInfo { get; set; }
        public Nullable<int> ToolNumber { get; set; }
        public Nullable<bool> IsCustom { get; set; }
        public Nullable<int> CustomDisplayType { get; set; }
    
        public virtual ICollection<TlAssembly> TlAssemblies { get; set; }
        public virtual TlToolLathe TlToolLathe { get; set; }
        public virtual TlToolMill TlToolMill { get; set; }
    }
}
