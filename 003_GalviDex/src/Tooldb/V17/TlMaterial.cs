/*
 * Names a material and holds optional references to one tool material row and one work material
 * row.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlMaterial
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual TlToolMaterial TlToolMaterial { get; set; }
        public virtual TlWorkMaterial TlWorkMaterial { get; set; }
    }
}
