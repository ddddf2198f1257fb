/*
 * Entity class for a tool group, with a name, a description, an image path and image bytes, and
 * the tool types that belong to it.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class TlToolGroup
    {
        /// <summary>
        /// Starts the type collection empty so that it is not null on a new group.
        /// </summary>
        public TlToolGroup()
        {
            this.TlToolTypes = new HashSet<TlToolType>();
        }
    
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
        public byte[] Image { get; set; }
    
        public virtual ICollection<TlToolType> TlToolTypes { get; set; }
    }
}
