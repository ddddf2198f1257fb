/*
 * Tool material entity built on the shared material type. It links to assembly items through a
 * collection that the constructor starts as an empty set.
 */
namespace Tooldb.V17
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class TlToolMaterial : TlMaterial
    {
        public TlToolMaterial()
        {
            this.TlAssemblyItems_1 = new HashSet<TlAssemblyItem>();
        }
    
        public virtual ICollection<TlAssemblyItem> TlAssemblyItems_1 { get; set; }
    }
}
