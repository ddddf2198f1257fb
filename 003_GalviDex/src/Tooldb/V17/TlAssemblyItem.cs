/*
 * Holds the fields shared by the catalog parts that go into an assembly: a Guid key, catalog ID,
 * geometry and image file references, a units flag, and optional Guids for material, type,
 * manufacturer and source, plus quantity, coolant and gauge sizes. TlHolder, TlHolderLathe,
 * TlInsert and TlTool derive from this class, and it also carries one reference slot for each of
 * those kinds. Every Nullable field can be null, which is a separate state from zero or false.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlAssemblyItem
    {
        /// <summary>
        /// Fills all three collections with empty sets, so relations, child items and profile
        /// segments can be added to a new item without null checks.
        /// </summary>
        public TlAssemblyItem()
        {
            this.TlRelations = new HashSet<TlRelation>();
            this.TlAssemblyItem1 = new HashSet<TlAssemblyItem>();
            this.TlProfileDatas = new HashSet<TlProfileData>();
        }
    
        public System.Guid ID { get; set; }
        public string CatalogID { get; set; }
        public string GeometryFile { get; set; }
        public string ImageFile { get; set; }
        public Nullable<bool> IsMetric { get; set; }
        public string Location { get; set; }
        public Nullable<System.Guid> TlToolMaterialID { get; set; }
        public Nullable<System.Guid> TlToolTypeID { get; set; }
        public Nullable<System.Guid> TlManufacturerID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Nullable<int> Quantity { get; set; }
        public string ImagePath { get; set; }
        public Nullable<bool> ThruCoolant { get; set; }
        public Nullable<System.Guid> TlSourceID { get; set; }
        public Nullable<bool> IsCatalogItem { get; set; }
        public Nullable<double> GaugeLength { get; set; }
        public Nullable<double> GaugeDiameter { get; set; }
    
        public virtual TlManufacturer TlManufacturer { get; set; }
        public virtual TlToolType TlToolType { get; set; }
        public virtual TlHolder TlHolder { get; set; }
        public virtual TlHolderLathe TlHolderLathe { get; set; }
        public virtual TlInsert TlInsert { get; set; }
        public virtual ICollection<TlRelation> TlRelations { get; set; }
        public virtual TlTool TlTool { get; set; }
        /// <summary>
        /// TlAssemblyItem1 holds many items of this same type and TlAssemblyItem2 holds one, so
        /// items of this type can refer to each other.
        /// </summary>
        public virtual ICollection<TlAssemblyItem> TlAssemblyItem1 { get; set; }
        public virtual TlAssemblyItem TlAssemblyItem2 { get; set; }
        public virtual TlToolMaterial TlToolMaterial { get; set; }
        public virtual ICollection<TlProfileData> TlProfileDatas { get; set; }
    }
}
