/*
 * Places one assembly item in an assembly: the two required GUIDs name the assembly and the item,
 * while ParentID, the three transform GUIDs and CScalar are optional.
 */
namespace Tooldb.V20
{
    using System;
    
    public class TlAssemblyComponent
    {
        public System.Guid TlAssemblyID { get; set; }
        public System.Guid TlAssemblyItemID { get; set; }
        public Nullable<System.Guid> ParentID { get; set; }
        public Nullable<System.Guid> MTransformID { get; set; }
        public Nullable<System.Guid> UTransformID { get; set; }
        public Nullable<System.Guid> CTransformID { get; set; }
        public Nullable<double> CScalar { get; set; }
    
        public virtual TlAssembly TlAssembly { get; set; }
        /// <summary>
        /// There are three separate TlMatrix4x4 navigations and two separate TlAssemblyItem
        /// navigations, so each of them can refer to a different row.
        /// </summary>
        public virtual TlMatrix4x4 TlMatrix4x4 { get; set; }
        public virtual TlMatrix4x4 TlMatrix4x41 { get; set; }
        public virtual TlMatrix4x4 TlMatrix4x42 { get; set; }
        public virtual TlAssemblyItem TlAssemblyItem { get; set; }
        public virtual TlAssemblyItem ParentItem { get; set; }
    }
}
