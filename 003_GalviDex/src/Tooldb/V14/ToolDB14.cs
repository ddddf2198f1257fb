/*
 * Defines Entity Framework 6 database-first entity classes and a context for a tool database.
 * Catalog items such as lathe holders, inserts and tools form an inheritance tree rooted at
 * TlAssemblyItem. Assemblies are built from components that each carry 4x4 matrices, and the model
 * also covers manufacturers, grades, materials and operation types, plus enums whose Description
 * attributes supply display text. ToolDatabaseEntities opens the connection named
 * ToolDatabaseEntities and refuses to build a code-first model, so table and association mapping
 * comes from model metadata outside these classes. Entities refer to each other through nullable
 * Guid properties beside virtual navigation properties, and constructors seed collections with
 * empty HashSets.
 */
namespace TOOLDB.V14
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class TlAssemblyItem
    {
        /// <summary>
        /// TlHolderLathe, TlInsert and TlTool derive from this class, and TlToolLathe and
        /// TlToolMill derive from TlTool. Every one of them is therefore stored through the single
        /// TlAssemblyItems set and picked out with OfType&lt;T&gt;(). The constructor gives the
        /// three collections empty HashSets, so a freshly built item can take Add calls at once.
        /// Removing these assignments would make those calls throw NullReferenceException.
        /// </summary>
        public TlAssemblyItem()
        {
            this.TlRelations = new HashSet<TlRelation>();
            this.TlToolProfileDatas = new HashSet<TlToolProfileData>();
            this.TlAssemblyItem1 = new HashSet<TlAssemblyItem>();
        }
    
        /// <summary>
        /// ID is the only non-nullable scalar on the item. Every other column can be null, so
        /// readers must check HasValue or null before using values such as Quantity or IsMetric.
        /// </summary>
        public System.Guid ID { get; set; }
        public string CatalogID { get; set; }
        public string GeometryFile { get; set; }
        public string ImageFile { get; set; }
        /// <summary>
        /// IsMetric is a nullable short rather than a bool like ThruCoolant and IsCatalogItem, so
        /// code reading it has to compare numbers instead of testing true or false.
        /// </summary>
        public Nullable<short> IsMetric { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// These nullable Guid columns sit beside the TlToolMaterial, TlToolType and TlManufacturer
        /// navigation properties below. A null here means the item has no value stored for that
        /// column.
        /// </summary>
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
    
        /// <summary>
        /// Navigation properties are virtual so EF can override them in proxies for lazy loading.
        /// Touching an unloaded one after its context is disposed throws rather than returning
        /// null.
        /// </summary>
        public virtual TlManufacturer TlManufacturer { get; set; }
        public virtual TlToolType TlToolType { get; set; }
        /// <summary>
        /// TlHolderLathe, TlInsert and TlTool are declared in this namespace as subclasses of
        /// TlAssemblyItem, so these references point from the base type to types derived from it.
        /// </summary>
        public virtual TlHolder TlHolder { get; set; }
        public virtual TlHolderLathe TlHolderLathe { get; set; }
        public virtual TlInsert TlInsert { get; set; }
        /// <summary>
        /// TlRelation carries both a ParentID and a ChildID but exposes only one TlAssemblyItem
        /// reference. Only one end of each relation is reachable as an object from here.
        /// </summary>
        public virtual ICollection<TlRelation> TlRelations { get; set; }
        public virtual TlTool TlTool { get; set; }
        public virtual ICollection<TlToolProfileData> TlToolProfileDatas { get; set; }
        /// <summary>
        /// TlAssemblyItem1 and TlAssemblyItem2 are both typed as TlAssemblyItem, which gives each
        /// item a collection and a single reference to other items of its own type.
        /// </summary>
        public virtual ICollection<TlAssemblyItem> TlAssemblyItem1 { get; set; }
        public virtual TlAssemblyItem TlAssemblyItem2 { get; set; }
        public virtual TlToolMaterial TlToolMaterial { get; set; }
    }
    
    public partial class TlHolderLathe : TlAssemblyItem
    {
        /// <summary>
        /// The base TlAssemblyItem constructor runs before this one. A new holder therefore has its
        /// inherited three collections as well as TlToolLathes initialised.
        /// </summary>
        public TlHolderLathe()
        {
            this.TlToolLathes = new HashSet<TlToolLathe>();
        }
    
        /// <summary>
        /// Class, Version and Tag also appear on TlAuxData, but they are separate columns with no
        /// link between the two classes in this code.
        /// </summary>
        public string Class { get; set; }
        public Nullable<int> Version { get; set; }
        public string Tag { get; set; }
        /// <summary>
        /// AnsiShapeCode is also declared on TlInsert. The two are independent properties, and
        /// setting one never changes the other.
        /// </summary>
        public string AnsiShapeCode { get; set; }
        public Nullable<int> Type { get; set; }
        public string InsertShapes { get; set; }
        public Nullable<double> Length { get; set; }
        public Nullable<double> Width { get; set; }
        public Nullable<double> ShankWidth { get; set; }
        public Nullable<double> ShankHeight { get; set; }
        public Nullable<double> HeadLength { get; set; }
        public Nullable<double> HeadWidth { get; set; }
        public Nullable<double> ChamferWidth { get; set; }
        public Nullable<double> ChamferHeight { get; set; }
        public Nullable<double> EndCuttingEdgeAngle { get; set; }
        public Nullable<double> SideCuttingEdgeAngle { get; set; }
        public Nullable<bool> RoundShank { get; set; }
        public Nullable<bool> LeftHandTool { get; set; }
        public Nullable<bool> IsCustom { get; set; }
    
        /// <summary>
        /// TlHolderLatheBoring and TlHolderLatheTurning, declared in this namespace, derive from
        /// TlHolderLathe, so these references lead from a holder to subclasses of its own type.
        /// </summary>
        public virtual TlHolderLatheBoring TlHolderLatheBoring { get; set; }
        public virtual TlHolderLatheDrill TlHolderLatheDrill { get; set; }
        public virtual TlHolderLatheGrooving TlHolderLatheGrooving { get; set; }
        public virtual TlHolderLatheThreading TlHolderLatheThreading { get; set; }
        public virtual TlHolderLatheTurning TlHolderLatheTurning { get; set; }
        /// <summary>
        /// TlToolLathe has a HolderID column, and this collection is the holder-side set of lathe
        /// tools.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<TlToolLathe> TlToolLathes { get; set; }
    }
    
    public partial class TlHolderLatheTurning : TlHolderLathe
    {
        /// <summary>
        /// Adds no columns. The runtime type alone marks a holder as turning, and the empty
        /// constructor still runs the base constructors that create the inherited collections.
        /// </summary>
        public TlHolderLatheTurning()
        {
        }
    
    }
    
    public partial class TlMaterial
    {
        /// <summary>
        /// TlToolMaterial derives from TlMaterial, and this class also references TlToolMaterial
        /// and TlWorkMaterial. A material row is read through the TlMaterials set and narrowed with
        /// OfType&lt;T&gt;().
        /// </summary>
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual TlToolMaterial TlToolMaterial { get; set; }
        public virtual TlWorkMaterial TlWorkMaterial { get; set; }
    }
    
    public partial class TlInsert : TlAssemblyItem
    {
        /// <summary>
        /// After the base constructor has set up the inherited collections, this constructor adds
        /// the insert-side set of lathe tools. TlToolLathe refers to an insert through its InsertID
        /// column.
        /// </summary>
        public TlInsert()
        {
            this.TlToolLathes = new System.Collections.Generic.HashSet<TlToolLathe>();
        }
    
        public string AnsiShapeCode { get; set; }
        public Nullable<double> ICDiameter { get; set; }
        public Nullable<double> Length { get; set; }
        public Nullable<double> Width { get; set; }
        public Nullable<double> CornerRadius { get; set; }
        public Nullable<double> Thickness { get; set; }
        /// <summary>
        /// TlGradeID sits beside the TlToolGrade reference. TlToolGrade keeps the reverse TlInserts
        /// collection.
        /// </summary>
        public Nullable<System.Guid> TlGradeID { get; set; }
        public Nullable<bool> IsCustom { get; set; }
    
        public virtual TlToolGrade TlToolGrade { get; set; }
        public virtual TlInsertLatheDrill TlInsertLatheDrill { get; set; }
        public virtual TlInsertThreading TlInsertThreading { get; set; }
        public virtual TlInsertTurningBoring TlInsertTurningBoring { get; set; }
        public virtual System.Collections.Generic.ICollection<TlToolLathe> TlToolLathes { get; set; }
        public virtual TlInsertGrooving TlInsertGrooving { get; set; }
    }
    
    public partial class TlInsertLatheDrill : TlInsert
    {
        /// <summary>
        /// Derives from TlInsert, so a lathe-drill insert also has every insert and catalog-item
        /// column. TlInsert reaches it through its TlInsertLatheDrill reference.
        /// </summary>
        public Nullable<short> DrillType { get; set; }
        public Nullable<double> Diameter { get; set; }
        public Nullable<double> ShankDiameter { get; set; }
        public Nullable<double> TipAngle { get; set; }
        public Nullable<double> FluteLength { get; set; }
        public Nullable<double> CutLength { get; set; }
        public Nullable<double> FluteAngle { get; set; }
        public Nullable<int> FluteCount { get; set; }
        public Nullable<double> ChamferHeight { get; set; }
        public Nullable<double> TipDiameter { get; set; }
        public Nullable<double> TipLength { get; set; }
        public Nullable<double> ShoulderLength { get; set; }
        public Nullable<double> Pitch { get; set; }
        public Nullable<short> TapType { get; set; }
        /// <summary>
        /// Peck1, Peck2, PeckClr, Retract and DwellTime are plain nullable doubles. Nothing in this
        /// class checks their range or their order relative to each other.
        /// </summary>
        public Nullable<double> Peck1 { get; set; }
        public Nullable<double> Peck2 { get; set; }
        public Nullable<double> PeckClr { get; set; }
        public Nullable<double> Retract { get; set; }
        public Nullable<double> DwellTime { get; set; }
        public Nullable<int> Cycle { get; set; }
    }
    
    public partial class TlHolderSegment
    {
        /// <summary>
        /// Has no ID of its own. A row belongs to one holder through TlHolderID and is told apart
        /// from its siblings by Segment.
        /// </summary>
        public System.Guid TlHolderID { get; set; }
        public Nullable<double> Height { get; set; }
        public Nullable<double> TopWidth { get; set; }
        public Nullable<double> BottomWidth { get; set; }
        /// <summary>
        /// Segment is a non-nullable int, so every row carries an index even when all of its
        /// dimensions are null.
        /// </summary>
        public int Segment { get; set; }
    
        public virtual TlHolder TlHolder { get; set; }
    }
    
    public partial class TlOpGroup
    {
        /// <summary>
        /// TlOpTypes and TlOpTypes1 are two independent associations to TlOpType, and both start
        /// empty on a new group. Adding a type to one leaves the other unchanged.
        /// </summary>
        public TlOpGroup()
        {
            this.TlOpTypes = new HashSet<TlOpType>();
            this.TlOpTypes1 = new HashSet<TlOpType>();
        }
    
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// The group can hold raw image bytes in Image as well as a path in ImagePath. Nothing here
        /// keeps the two consistent.
        /// </summary>
        public byte[] Image { get; set; }
    
        public virtual ICollection<TlOpType> TlOpTypes { get; set; }
        public virtual ICollection<TlOpType> TlOpTypes1 { get; set; }
    }
    
    public partial class TlCutParamCoolant
    {
        /// <summary>
        /// Each coolant row belongs to one TlCutParam through TlCutParamID and has its own ID. A
        /// cut parameter can therefore have several coolant options.
        /// </summary>
        public System.Guid TlCutParamID { get; set; }
        public System.Guid ID { get; set; }
        public Nullable<int> CoolantOption { get; set; }
    
        public virtual TlCutParam TlCutParam { get; set; }
    }
    
    public partial class TlToolGrade
    {
        /// <summary>
        /// The grade is reachable from cut parameters, inserts and mill tools. All three reverse
        /// collections start empty so they can be added to directly.
        /// </summary>
        public TlToolGrade()
        {
            this.TlCutParams = new HashSet<TlCutParam>();
            this.TlInserts = new HashSet<TlInsert>();
            this.TlToolMills = new HashSet<TlToolMill>();
        }
    
        public System.Guid ID { get; set; }
        /// <summary>
        /// ManufacturerID sits beside the TlManufacturer reference. TlManufacturer keeps the
        /// reverse TlToolGrades collection.
        /// </summary>
        public Nullable<System.Guid> ManufacturerID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<TlCutParam> TlCutParams { get; set; }
        public virtual ICollection<TlInsert> TlInserts { get; set; }
        public virtual TlManufacturer TlManufacturer { get; set; }
        public virtual ICollection<TlToolMill> TlToolMills { get; set; }
    }
    
    public partial class TlAuxData
    {
        /// <summary>
        /// Has no navigation properties. It is reached through the TlAuxDatas set rather than from
        /// other entities, and Data is an opaque byte array that is not interpreted here.
        /// </summary>
        public System.Guid ID { get; set; }
        public string Class { get; set; }
        public Nullable<int> Version { get; set; }
        public string Tag { get; set; }
        public byte[] Data { get; set; }
    }
    
    public partial class TlManufacturer
    {
        /// <summary>
        /// A manufacturer links to catalog items, cut parameters and grades. All three collections
        /// start empty.
        /// </summary>
        public TlManufacturer()
        {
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
    
    public partial class TlTool : TlAssemblyItem
    {
        /// <summary>
        /// The base TlAssemblyItem constructor runs first, and this one adds the set of assemblies
        /// that reference the tool.
        /// </summary>
        public TlTool()
        {
            this.TlAssemblies = new HashSet<TlAssembly>();
        }
    
        /// <summary>
        /// OpToolInfo is stored as a raw byte array and is not interpreted in this class.
        /// </summary>
        public byte[] OpToolInfo { get; set; }
        /// <summary>
        /// TlAssembly also has a ToolNumber column. The two are stored separately, so changing one
        /// does not update the other.
        /// </summary>
        public Nullable<int> ToolNumber { get; set; }
    
        public virtual ICollection<TlAssembly> TlAssemblies { get; set; }
        /// <summary>
        /// TlToolLathe and TlToolMill derive from TlTool, so these references lead from a tool to
        /// its own subclasses.
        /// </summary>
        public virtual TlToolLathe TlToolLathe { get; set; }
        public virtual TlToolMill TlToolMill { get; set; }
    }
    
    public partial class TlToolLathe : TlTool
    {
        /// <summary>
        /// Derives from TlTool, so it holds tool, catalog-item and the lathe columns below.
        /// TlToolLatheISO and TlToolLatheCustom further subdivide it.
        /// </summary>
        public Nullable<double> ToolClearanceAngle { get; set; }
        public Nullable<double> ToolRakeAngle { get; set; }
        public Nullable<double> ToolWidth { get; set; }
        public Nullable<double> ToolHeight { get; set; }
        /// <summary>
        /// HolderID and InsertID have no navigation property in this class. The matching objects
        /// are reached from the other side through TlHolderLathe.TlToolLathes and
        /// TlInsert.TlToolLathes.
        /// </summary>
        public Nullable<System.Guid> HolderID { get; set; }
        public Nullable<System.Guid> InsertID { get; set; }
    
        public virtual TlToolLatheISO TlToolLatheISO { get; set; }
        public virtual TlToolLatheCustom TlToolLatheCustom { get; set; }
    }
    
    public partial class TlToolLatheISO : TlToolLathe
    {
        /// <summary>
        /// Adds no columns. Being this type is what marks a lathe tool as ISO, and the base
        /// constructors still create the inherited collections.
        /// </summary>
        public TlToolLatheISO()
        {
        }
    
    }
    
    public partial class TlOpType
    {
        /// <summary>
        /// TlOpType points at groups in two ways: one group through TlOpGroupID and the TlOpGroup
        /// reference, and any number through the TlOpGroups collection.
        /// </summary>
        public TlOpType()
        {
            this.TlCutParams = new HashSet<TlCutParam>();
            this.TlOpGroups = new HashSet<TlOpGroup>();
        }
    
        public System.Guid ID { get; set; }
        public Nullable<System.Guid> TlOpGroupID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<TlCutParam> TlCutParams { get; set; }
        public virtual TlOpGroup TlOpGroup { get; set; }
        public virtual ICollection<TlOpGroup> TlOpGroups { get; set; }
    }
    
    public partial class TlAssemblyComponent
    {
        /// <summary>
        /// Has no ID of its own. It joins one TlAssembly to one TlAssemblyItem by their Guids, and
        /// it is the only class here that places an item inside an assembly.
        /// </summary>
        public System.Guid TlAssemblyID { get; set; }
        public System.Guid TlAssemblyItemID { get; set; }
        /// <summary>
        /// ParentID is nullable and sits beside the ParentItem reference. Components with no parent
        /// have null here.
        /// </summary>
        public Nullable<System.Guid> ParentID { get; set; }
        /// <summary>
        /// Three nullable Guid columns and three TlMatrix4x4 references are stored per component.
        /// Any of them can be missing, so readers must handle null matrices.
        /// </summary>
        public Nullable<System.Guid> MTransformID { get; set; }
        public Nullable<System.Guid> UTransformID { get; set; }
        public Nullable<System.Guid> CTransformID { get; set; }
        /// <summary>
        /// CScalar is a nullable double stored beside the matrices and is not applied to them in
        /// this class.
        /// </summary>
        public Nullable<double> CScalar { get; set; }
    
        public virtual TlAssembly TlAssembly { get; set; }
        public virtual TlMatrix4x4 ModelingTransform { get; set; }
        public virtual TlMatrix4x4 UserTransform { get; set; }
        public virtual TlMatrix4x4 ComponentTransform { get; set; }
        public virtual TlAssemblyItem TlAssemblyItem { get; set; }
        public virtual TlAssemblyItem ParentItem { get; set; }
    }
    
    public partial class TlHolderLatheBoring : TlHolderLathe
    {
        public TlHolderLatheBoring()
        {
        }
    
    }
    
    public partial class TlAssembly
    {
        /// <summary>
        /// The component collection starts empty. Components are added to the assembly before
        /// saving.
        /// </summary>
        public TlAssembly()
        {
            this.TlAssemblyComponents = new HashSet<TlAssemblyComponent>();
        }
    
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// MainHolder and MainTool are nullable Guids next to the TlHolder and TlTool references,
        /// so an assembly can have neither.
        /// </summary>
        public Nullable<System.Guid> MainHolder { get; set; }
        public Nullable<System.Guid> MainTool { get; set; }
        public Nullable<int> ToolNumber { get; set; }
        public Nullable<int> MachineGroup { get; set; }
        /// <summary>
        /// The hierarchy is stored as an XML string, and nothing in this class parses or validates
        /// it.
        /// </summary>
        public string RelationshipHierarchyXML { get; set; }
        /// <summary>
        /// DiameterOffsetNum and LengthOffsetNum also exist on TlToolMill as separate columns.
        /// Setting them here leaves the tool's values unchanged.
        /// </summary>
        public Nullable<int> DiameterOffsetNum { get; set; }
        public Nullable<int> LengthOffsetNum { get; set; }
    
        public virtual TlTool TlTool { get; set; }
        public virtual TlHolder TlHolder { get; set; }
        public virtual ICollection<TlAssemblyComponent> TlAssemblyComponents { get; set; }
    }
    
    public partial class ToolDatabaseEntities : DbContext
    {
        /// <summary>
        /// The "name=" form makes EF look up a connection string with this name in the application
        /// configuration. If that entry is missing, EF throws when the context is first used.
        /// </summary>
        public ToolDatabaseEntities()
            : base("name=ToolDatabaseEntities")
        {
        }
    
        /// <summary>
        /// EF calls OnModelCreating only when it would build the model by code-first conventions.
        /// Throwing here stops a silently wrong model from being used when the connection string
        /// lacks the model metadata.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// Sets exist for root types and a few others. Derived types such as TlTool, TlInsert or
        /// TlToolMaterial have no set and are queried as, for example,
        /// TlAssemblyItems.OfType&lt;TlToolMill&gt;().
        /// </summary>
        public DbSet<C_Header> C_Header { get; set; }
        public DbSet<TlAssembly> TlAssemblies { get; set; }
        public DbSet<TlAssemblyItem> TlAssemblyItems { get; set; }
        public DbSet<TlAuxData> TlAuxDatas { get; set; }
        public DbSet<TlCutParam> TlCutParams { get; set; }
        public DbSet<TlCutParamCoolant> TlCutParamCoolants { get; set; }
        public DbSet<TlHolderSegment> TlHolderSegments { get; set; }
        public DbSet<TlManufacturer> TlManufacturers { get; set; }
        public DbSet<TlMaterial> TlMaterials { get; set; }
        public DbSet<TlOpGroup> TlOpGroups { get; set; }
        public DbSet<TlOpType> TlOpTypes { get; set; }
        public DbSet<TlRelation> TlRelations { get; set; }
        public DbSet<TlToolGrade> TlToolGrades { get; set; }
        public DbSet<TlToolGroup> TlToolGroups { get; set; }
        public DbSet<TlToolProfileData> TlToolProfileDatas { get; set; }
        public DbSet<TlToolType> TlToolTypes { get; set; }
        public DbSet<TlAssemblyComponent> TlAssemblyComponents { get; set; }
        public DbSet<TlMatrix4x4> TlMatrix4x4 { get; set; }
    }
}

namespace TOOLDB.V14
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    public partial class TlToolMaterial : TlMaterial
    {
        /// <summary>
        /// The tool-material side of the link to catalog items. It starts empty and is separate
        /// from the TlToolMaterial reference on each TlAssemblyItem.
        /// </summary>
        public TlToolMaterial()
        {
            this.TlAssemblyItems_1 = new HashSet<TlAssemblyItem>();
        }
    
        public virtual ICollection<TlAssemblyItem> TlAssemblyItems_1 { get; set; }
    }
    
    public partial class TlRelation
    {
        public System.Guid ParentID { get; set; }
        public System.Guid ChildID { get; set; }
    
        public virtual TlAssemblyItem TlAssemblyItem { get; set; }
    }

    public partial class C_Header
    {
        /// <summary>
        /// The header uses lowercase property names, so queries on it write id and version in that
        /// case.
        /// </summary>
        public System.Guid id { get; set; }
        public Nullable<int> version { get; set; }
    }

    public partial class TlToolLatheCustom : TlToolLathe
    {
        /// <summary>
        /// Adds no columns. Being this type is what marks a lathe tool as custom, and the base
        /// constructors still initialise the inherited collections.
        /// </summary>
        public TlToolLatheCustom() {

        }
    }

    public partial class TlToolMill : TlTool
    {
        /// <summary>
        /// Derives from TlTool, so a mill tool carries catalog-item and tool columns plus these.
        /// Every dimension and rate is nullable and is not range-checked here.
        /// </summary>
        public Nullable<double> OverallLength { get; set; }
        public Nullable<double> ShoulderLength { get; set; }
        public Nullable<double> CuttingDepth { get; set; }
        public Nullable<double> OverallDiameter { get; set; }
        public Nullable<double> ArborDiameter { get; set; }
        /// <summary>
        /// MCToolType and SpindleDir are nullable shorts, and IsVariablePitch is a nullable int.
        /// None of them is typed as one of the enums below, so any conversion is done by the
        /// caller.
        /// </summary>
        public Nullable<short> MCToolType { get; set; }
        public Nullable<double> PilotDiameter { get; set; }
        public Nullable<short> SpindleDir { get; set; }
        public Nullable<double> MaterialSFMAdjust { get; set; }
        public Nullable<double> MaterialFPTAdjust { get; set; }
        public string MfgToolCode { get; set; }
        public string Chuck { get; set; }
        public Nullable<int> DiameterOffsetNum { get; set; }
        public Nullable<int> LengthOffsetNum { get; set; }
        public Nullable<double> FeedRate { get; set; }
        public Nullable<double> RetractRate { get; set; }
        public Nullable<double> SpindleSpeed { get; set; }
        public Nullable<short> FluteCount { get; set; }
        public string ToolFileName { get; set; }
        public string ToolName { get; set; }
        public Nullable<System.Guid> TlGradeID { get; set; }
        public Nullable<double> PlungeRate { get; set; }
        public Nullable<int> IsVariablePitch { get; set; }
        public Nullable<double> ShoulderDiameter { get; set; }
        public Nullable<double> TaperLength { get; set; }
        public Nullable<bool> IsScalable { get; set; }

        /// <summary>
        /// TlToolEndmill, declared here, derives from this class. The other references name further
        /// tool kinds stored alongside it.
        /// </summary>
        public virtual TlToolDrill TlToolDrill { get; set; }
        public virtual TlToolEndmill TlToolEndmill { get; set; }
        public virtual TlToolGrade TlToolGrade { get; set; }
        public virtual TlToolReamer TlToolReamer { get; set; }
        public virtual TlToolThreading TlToolThreading { get; set; }
    }
    
    public partial class TlToolEndmill : TlToolMill
    {
        /// <summary>
        /// Derives from TlToolMill. An endmill row therefore also has every mill, tool and
        /// catalog-item column.
        /// </summary>
        public Nullable<double> CornerRadius { get; set; }
        public Nullable<bool> IsFinish { get; set; }
        public Nullable<bool> IsRough { get; set; }
        public Nullable<short> TlRadiusType { get; set; }
        public Nullable<double> TaperAngle { get; set; }
        public Nullable<double> TipDiameter { get; set; }
        public Nullable<double> StepoverRoughXY { get; set; }
        public Nullable<double> StepoverRoughZ { get; set; }
        public Nullable<double> StepoverFinishXY { get; set; }
        public Nullable<double> StepoverFinishZ { get; set; }
        public Nullable<double> HelixAngle { get; set; }
        public Nullable<int> HelixType { get; set; }
    }
    
    /// <summary>
    /// Groups the enums as nested types, so they are written TooldbEnumerations.CutQualityList and
    /// so on. Each member's display text comes from its System.ComponentModel Description
    /// attribute, read by reflection. Members without an explicit value take the previous value
    /// plus one.
    /// </summary>
    public class TooldbEnumerations
    {
        /// <summary>
        /// DrillCounterbore is 0 and later members count up. RigidTapping is 7, Custom9 is 8 and
        /// Custom20 is 19, so each custom label is one higher than its stored number. Inserting a
        /// member mid-list would shift every later stored value.
        /// </summary>
        public enum CannedCycleTypeList
        {
            [Description("Drill/Counterbore")]
            DrillCounterbore = 0,
            [Description("Peck Drill")]
            PeckDrill,
            [Description("Chip Break")]
            ChipBreak,
            [Description("Tap")]
            Tap,
            [Description("Bore #1 (Feed Out)")]
            BoreFeedOut,
            [Description("Bore #2 (Stop Spindle, Rapid Out)")]
            BoreRapidOut,
            [Description("Fine Bore (Shift)")]
            FineBore,
            [Description("Rigid Tapping Cycle")]
            RigidTapping,
            [Description("Custom Cycle 9")]
            Custom9,
            [Description("Custom Cycle 10")]
            Custom10,
            [Description("Custom Cycle 11")]
            Custom11,
            [Description("Custom Cycle 12")]
            Custom12,
            [Description("Custom Cycle 13")]
            Custom13,
            [Description("Custom Cycle 14")]
            Custom14,
            [Description("Custom Cycle 15")]
            Custom15,
            [Description("Custom Cycle 16")]
            Custom16,
            [Description("Custom Cycle 17")]
            Custom17,
            [Description("Custom Cycle 18")]
            Custom18,
            [Description("Custom Cycle 19")]
            Custom19,
            [Description("Custom Cycle 20")]
            Custom20
        }

        /// <summary>
        /// Stored values run from NoCornerRadius = 0 to CornerRoundover = 4.
        /// </summary>
        public enum CornerTypeList
        {
            [Description("No corner radius")]
            NoCornerRadius = 0,
            [Description("Corner radius")]
            CornerRadius,
            [Description("Full radius")]
            FullRadius,
            [Description("Corner chamfer")]
            CornerChamfer,
            [Description("Corner roundover")]
            CornerRoundover
        }

        /// <summary>
        /// Rough = 0, SemiFinish = 1 and Finish = 2.
        /// </summary>
        public enum CutQualityList
        {
            [Description("Rough")]
            Rough = 0,
            [Description("Semi-Finish")]
            SemiFinish,
            [Description("Finish")]
            Finish
        }

        public enum CutSourceList
        {
            [Description("Manufacturer")]
            Manufacturer = 0,
            [Description("User")]
            User,
            [Description("Proven")]
            Proven
        }

        /// <summary>
        /// Up = 0, Down = 1 and Compression = 2.
        /// </summary>
        public enum HelixTypeList
        {
            [Description("Up")]
            Up = 0,
            [Description("Down")]
            Down,
            [Description("Compression")]
            Compression
        }

        /// <summary>
        /// Custom ends the list at 10. Its stored value changes if any member is added before it.
        /// </summary>
        public enum LowerConnectionTypeList
        {
            [Description("ID")]
            ID = 0,
            [Description("OD")]
            OD,
            [Description("Chuck")]
            Chuck,
            [Description("ER Collet")]
            ERCollet,
            [Description("TG")]
            TG,
            [Description("DA")]
            DA,
            [Description("SYOZ")]
            SYOZ,
            [Description("EOC")]
            EOC,
            [Description("Tool Block")]
            ToolBlock,
            [Description("Insert")]
            Insert,
            [Description("Custom")]
            Custom
        }

        /// <summary>
        /// Values run from ISO = 0 to COMMERICAL = 14. Parsing by name must use COMMERICAL, while
        /// its Description reads "Commercial".
        /// </summary>
        public enum MaterialGroup
        {
            [Description("ISO")]
            ISO = 0,
            [Description("CMC")]
            CMC,
            [Description("BS")]
            BS,
            [Description("EN")]
            EN,
            [Description("SS")]
            SS,
            [Description("ASTM")]
            ASTM,
            [Description("AISI")]
            AISI,
            [Description("SAE")]
            SAE,
            [Description("WNR")]
            WNR,
            [Description("DIN")]
            DIN,
            [Description("AFNOR")]
            AFNOR,
            [Description("UNI")]
            UNI,
            [Description("UNE")]
            UNE,
            [Description("JIS")]
            JIS,
            [Description("Commercial")]
            COMMERICAL
        }

        /// <summary>
        /// Has a single member, BRINELL = 0.
        /// </summary>
        public enum MaterialHardness
        {
            [Description("Brinell")]
            BRINELL = 0
        }

        /// <summary>
        /// Clockwise = 0, CounterClockwise = 1 and Static = 2.
        /// </summary>
        public enum SpindleDirectionList
        {
            [Description("Clockwise")]
            Clockwise = 0,
            [Description("Counterclockwise")]
            CounterClockwise,
            [Description("Static")]
            Static
        }

        public enum ThreadTypeList
        {
            [Description("Top Notch")]
            TopNotch = 0,
            [Description("Lay Down")]
            LayDown
        }

        /// <summary>
        /// Values are explicit and start at 1, so 0 and 20 have no member. A default or a cast of
        /// those numbers gives an unnamed value for which Enum.IsDefined returns false. Only
        /// CenterDrill carries a Category attribute besides its Description.
        /// </summary>
        public enum ToolTypeList
        {
            [Category("Endmill"), Description("Center Drill")]
            CenterDrill = 1,
            [Description("Spot Drill")]
            SpotDrill = 2,
            [Description("Standard drill")]
            Standarddrill = 3,
            [Description("Right-handed tap")]
            RightHandedTap = 4,
            [Description("Left-handed tap")]
            LeftHandedTap = 5,
            [Description("Reamer type")]
            ReamerType = 6,
            [Description("Fine boring tool")]
            FineBoringTool = 7,
            [Description("Counter bore")]
            CounterBore = 8,
            [Description("Counter sink")]
            CounterSink = 9,
            [Description("Flat Endmill")]
            FlatEndmill = 10,
            [Description("Spherical / ball nosed endmill")]
            SphericalBallNosedEndmill = 11,
            [Description("Endmill with Chamfer")]
            EndmillChamfer = 12,
            [Description("Face mill / shell mill")]
            FaceMill = 13,
            [Description("Slotting tool or saw")]
            SlottingToolSaw = 14,
            [Description("Roundover tool")]
            RoundoverTool = 15,
            [Description("Dovetail cutter")]
            DovetailCutter = 16,
            [Description("Tapered endmill")]
            TaperedEndmill = 17,
            /// <summary>
            /// The member name TaperedCutter and its description "Lollipop cutter" differ. Parsing
            /// by name and showing the description produce different text for value 18.
            /// </summary>
            [Description("Lollipop cutter")]
            TaperedCutter = 18,
            [Description("Bull-nosed endmill")]
            BullNosedEndmill = 19,
            [Description("Engraving bit")]
            EngravingBit = 21,
            [Description("Brad-point drill bit")]
            BradPointDrillBit = 22
        }

        /// <summary>
        /// OD here has value 6, while OD in LowerConnectionTypeList has value 1, and ISO here is 3
        /// but 0 in MaterialGroup. Stored numbers must be read against the right enum.
        /// </summary>
        public enum UpperConnectionTypeList
        {
            [Description("BT")]
            BT = 0,
            [Description("DV")]
            DV,
            [Description("CAT")]
            CAT,
            [Description("ISO")]
            ISO,
            [Description("HSK")]
            HSK,
            [Description("CAPTO")]
            CAPTO,
            [Description("OD")]
            OD,
            [Description("KM")]
            KM
        }
    }

    public partial class TlMatrix4x4
    {
        /// <summary>
        /// Holds sixteen nullable entries named m00 to m33 and does no matrix arithmetic. Any entry
        /// can be null, so consumers must decide how to treat missing values before using it as a
        /// transform.
        /// </summary>
        public System.Guid ID { get; set; }
        public Nullable<double> m00 { get; set; }
        public Nullable<double> m01 { get; set; }
        public Nullable<double> m02 { get; set; }
        public Nullable<double> m03 { get; set; }
        public Nullable<double> m10 { get; set; }
        public Nullable<double> m11 { get; set; }
        public Nullable<double> m12 { get; set; }
        public Nullable<double> m13 { get; set; }
        public Nullable<double> m20 { get; set; }
        public Nullable<double> m21 { get; set; }
        public Nullable<double> m22 { get; set; }
        public Nullable<double> m23 { get; set; }
        public Nullable<double> m30 { get; set; }
        public Nullable<double> m31 { get; set; }
        public Nullable<double> m32 { get; set; }
        public Nullable<double> m33 { get; set; }
    }
}
