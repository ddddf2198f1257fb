/*
 * Entity Framework context for the tool database. It takes the connection string named
 * ToolDatabaseEntities from application configuration, and each DbSet property exposes one entity
 * set for queries and saves. The model is not built from the classes by Code First, so it must
 * come from the mapping that the connection string names.
 */
namespace Tooldb.V17
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class ToolDatabaseEntities : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework look up only a configured connection string with
        /// this name, and it throws if none exists.
        /// </summary>
        public ToolDatabaseEntities()
            : base("name=ToolDatabaseEntities")
        {
        }
    
        /// <summary>
        /// Throws as soon as Entity Framework tries to build the model from the classes. The
        /// connection string must therefore carry the mapping metadata, or the first use of the
        /// context fails.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<C_Header> C_Header { get; set; }
        public DbSet<TlAssembly> TlAssemblies { get; set; }
        public DbSet<TlAssemblyItem> TlAssemblyItems { get; set; }
        public DbSet<TlAuxData> TlAuxDatas { get; set; }
        public DbSet<TlCutParam> TlCutParams { get; set; }
        public DbSet<TlCutParamCoolant> TlCutParamCoolants { get; set; }
        public DbSet<TlHolderSegment> TlHolderSegments { get; set; }
        public DbSet<TlManufacturer> TlManufacturers { get; set; }
        /// <summary>
        /// This set also returns the derived tool and work material entities; use
        /// OfType&lt;TlToolMaterial&gt;() or OfType&lt;TlWorkMaterial&gt;() to pick out one kind.
        /// </summary>
        public DbSet<TlMaterial> TlMaterials { get; set; }
        public DbSet<TlOpGroup> TlOpGroups { get; set; }
        public DbSet<TlOpType> TlOpTypes { get; set; }
        public DbSet<TlRelation> TlRelations { get; set; }
        public DbSet<TlToolGrade> TlToolGrades { get; set; }
        public DbSet<TlToolGroup> TlToolGroups { get; set; }
        public DbSet<TlToolType> TlToolTypes { get; set; }
        public DbSet<TlAssemblyComponent> TlAssemblyComponents { get; set; }
        public DbSet<TlMatrix4x4> TlMatrix4x4 { get; set; }
        public DbSet<TlCoolant> TlCoolants { get; set; }
        public DbSet<TlProfileData> TlProfileDatas { get; set; }
    }
}
