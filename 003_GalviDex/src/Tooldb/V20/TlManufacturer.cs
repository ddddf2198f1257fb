/*
 * Names a manufacturer and holds three collections of rows tied to it: assembly items, cutting
 * parameters and tool grades. The constructor sets all three to empty sets, so none of them is
 * null after construction.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlManufacturer
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public virtual ICollection<TlAssemblyItem> TlAssemblyItems { get; set; }
        public virtual ICollection<TlCutParam> TlCutParams { get; set; }
        public virtual ICollection<TlToolGrade> TlToolGrades { get; set; }

        public TlManufacturer()
        {
            this.TlAssemblyItems = new HashSet<TlAssemblyItem>();
            this.TlCutParams = new HashSet<TlCutParam>();
            this.TlToolGrades = new HashSet<TlToolGrade>();
        }
    }
}
