/*
 * Links a parent to a child by their Guids and holds a reference to one TlAssemblyItem.
 */
using System;

namespace Tooldb.V20
{
    public class TlRelation
    {
        public System.Guid ParentID { get; set; }
        public System.Guid ChildID { get; set; }
    
        public virtual TlAssemblyItem TlAssemblyItem { get; set; }
    }
}
