/*
 * Holds a material's name and description, with navigations to a tool material and a work
 * material.
 */
namespace Tooldb.V20
{
    using System;
    
    public class TlMaterial
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual TlToolMaterial TlToolMaterial { get; set; }
        public virtual TlWorkMaterial TlWorkMaterial { get; set; }
    }
}
