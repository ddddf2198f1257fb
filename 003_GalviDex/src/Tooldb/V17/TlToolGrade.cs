/*
 * Entity Framework class for a tool grade. It holds a key, an optional manufacturer key, a name
 * and a description, and it navigates to its manufacturer and to the cutting parameters, inserts
 * and milling tools that use it.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class TlToolGrade
    {
        /// <summary>
        /// Starts the three collections as empty sets so that a new grade can take related items at
        /// once. Because they are virtual, Entity Framework can lazy-load them.
        /// </summary>
        public TlToolGrade()
        {
            this.TlCutParams = new HashSet<TlCutParam>();
            this.TlInserts = new HashSet<TlInsert>();
            this.TlToolMills = new HashSet<TlToolMill>();
        }
    
        public System.Guid ID { get; set; }
        public Nullable<System.Guid> ManufacturerID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<TlCutParam> TlCutParams { get; set; }
        public virtual ICollection<TlInsert> TlInserts { get; set; }
        public virtual TlManufacturer TlManufacturer { get; set; }
        public virtual ICollection<TlToolMill> TlToolMills { get; set; }
    }
}
