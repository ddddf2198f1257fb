/*
 * Base record for assembly parts; TlHolder, TlHolderLathe and TlInsert derive from it and inherit
 * its identity, catalog, file, classification and gauge fields. Optional GUIDs name a material, a
 * tool type, a manufacturer and a source, and the class also carries navigations of the material,
 * tool type and manufacturer types. The constructor gives each of the five collection navigations
 * an empty set.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlAssemblyItem
    {
        public System.Guid ID { get; set; }
        public string CatalogID { get; set; }
        public string GeometryFile { get; set; }
        public string ImageFile { get; set; }
        /// <summary>
        /// IsMetric is nullable, so null leaves the unit system unstated rather than meaning false.
        /// </summary>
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

        public virtual ICollection<TlAssemblyComponent> TlAssemblyComponents { get; set; }
        public virtual ICollection<TlAssemblyComponent> TlAssemblyComponents1 { get; set; }
        /// <summary>
        /// TlAssemblyItem1 and TlAssemblyItem2 both have this same type, one as a collection and
        /// one as a single object, so items can refer to other items.
        /// </summary>
        public virtual ICollection<TlAssemblyItem> TlAssemblyItem1 { get; set; }
        public virtual TlAssemblyItem TlAssemblyItem2 { get; set; }
        public virtual TlManufacturer TlManufacturer { get; set; }
        public virtual TlToolType TlToolType { get; set; }
        public virtual TlToolMaterial TlToolMaterial { get; set; }
        public virtual ICollection<TlProfileData> TlProfileDatas { get; set; }
        public virtual ICollection<TlRelation> TlRelations { get; set; }

        /// <summary>
        /// A derived constructor runs after this one, so a TlHolder or TlInsert gets these five
        /// empty sets as well as its own.
        /// </summary>
        public TlAssemblyItem()
        {
            this.TlAssemblyComponents = new HashSet<TlAssemblyComponent>();
            this.TlAssemblyComponents1 = new HashSet<TlAssemblyComponent>();
            this.TlAssemblyItem1 = new HashSet<TlAssemblyItem>();
            this.TlProfileDatas = new HashSet<TlProfileData>();
            this.TlRelations = new HashSet<TlRelation>();
        }
    }
}
