/*
 * Names a manufacturer and lists the assembly items, cut parameter rows and tool grades tied to
 * it.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlManufacturer
    {
        public TlManufacturer()
        {
            // All three sets start empty, so related rows can be added without null checks.
            this.TlAssemblyItems = new HashSet<TlAssemblyItem>();
            this.TlCutParams = new HashSet<TlCutParam>();
            this.TlToolGrades = new HashSet<TlToolGrade>();
        }
    
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<TlAssemblyItem> TlAssemblyItems { get; set; }
        public virtual ICollection<TlCutParam> TlCutParams { get; set; }
        public virtual ICollection<TlToolGrade> TlToolGrades { get; set; }
    }
}
