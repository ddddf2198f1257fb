/*
 * Links a parent Guid to a child Guid and references one assembly item.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlRelation
    {
        public System.Guid ParentID { get; set; }
        public System.Guid ChildID { get; set; }
    
        public virtual TlAssemblyItem TlAssemblyItem { get; set; }
    }
}
