/*
 * Places one assembly item within an assembly. The two required Guids name the assembly and the
 * item, and ParentID can name a parent. Three optional transform Guids sit beside three
 * TlMatrix4x4 references, and CScalar holds an optional number.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlAssemblyComponent
    {
        public System.Guid TlAssemblyID { get; set; }
        public System.Guid TlAssemblyItemID { get; set; }
        public Nullable<System.Guid> ParentID { get; set; }
        public Nullable<System.Guid> MTransformID { get; set; }
        public Nullable<System.Guid> UTransformID { get; set; }
        public Nullable<System.Guid> CTransformID { get; set; }
        public Nullable<double> CScalar { get; set; }
    
        public virtual TlAssembly TlAssembly { get; set; }
        public virtual TlMatrix4x4 ModelingTransform { get; set; }
        public virtual TlMatrix4x4 UserTransform { get; set; }
        public virtual TlMatrix4x4 ComponentTransform { get; set; }
        public virtual TlAssemblyItem TlAssemblyItem { get; set; }
        public virtual TlAssemblyItem ParentItem { get; set; }
    }
}
