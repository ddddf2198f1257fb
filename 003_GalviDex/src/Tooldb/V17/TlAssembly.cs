/*
 * Describes an assembly record: a Guid key, name and description, optional main holder and main
 * tool Guids, tool, machine group and offset numbers, a hierarchy string, a ramp limit, and
 * references to its tool, its holder and its component rows.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlAssembly
    {
        public TlAssembly()
        {
            // Starts as an empty set, so components can be added without a null check; adding an
            // element already in the set leaves it unchanged.
            this.TlAssemblyComponents = new HashSet<TlAssemblyComponent>();
        }
    
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Nullable<System.Guid> MainHolder { get; set; }
        public Nullable<System.Guid> MainTool { get; set; }
        public Nullable<int> ToolNumber { get; set; }
        public Nullable<int> MachineGroup { get; set; }
        public string RelationshipHierarchyXML { get; set; }
        public Nullable<int> DiameterOffsetNum { get; set; }
        public Nullable<int> LengthOffsetNum { get; set; }
        public Nullable<double> MaxRamp { get; set; }
    
        public virtual TlTool TlTool { get; set; }
        public virtual TlHolder TlHolder { get; set; }
        public virtual ICollection<TlAssemblyComponent> TlAssemblyComponents { get; set; }
    }
}
