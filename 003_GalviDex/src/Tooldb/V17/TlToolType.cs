/*
 * Tool type entity with a name, a description, an image path and image bytes. It has an optional
 * key to its tool group and navigation properties to that group, to assembly items and to cutting
 * parameters.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class TlToolType
    {
        /// <summary>
        /// Starts both collections as empty sets, so that items can be added to a new type before
        /// it is saved.
        /// </summary>
        public TlToolType()
        {
            this.TlAssemblyItems = new HashSet<TlAssemblyItem>();
            this.TlCutParams = new HashSet<TlCutParam>();
        }
    
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
        public byte[] Image { get; set; }
        public Nullable<System.Guid> TlToolGroupID { get; set; }
    
        public virtual ICollection<TlAssemblyItem> TlAssemblyItems { get; set; }
        public virtual ICollection<TlCutParam> TlCutParams { get; set; }
        public virtual TlToolGroup TlToolGroup { get; set; }
    }
}
