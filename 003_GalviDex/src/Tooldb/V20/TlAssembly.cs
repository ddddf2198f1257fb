/*
 * Describes a tool assembly: its identity and name, optional GUIDs for a main holder and main
 * tool, tool numbering, offset numbers and a ramp limit, plus navigations to the related tool,
 * holder and component rows.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlAssembly
    {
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

        /// <summary>
        /// HashSet uses the default reference equality of TlAssemblyComponent, so the same instance
        /// added twice is kept once, while two separate instances with equal keys are both kept.
        /// </summary>
        public TlAssembly()
        {
            this.TlAssemblyComponents = new HashSet<TlAssemblyComponent>();
        }

    }
}
