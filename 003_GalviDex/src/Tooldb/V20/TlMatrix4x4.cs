/*
 * Stores a 4x4 matrix as sixteen nullable doubles named m00 to m33, keyed by a GUID, together with
 * three collections of TlAssemblyComponent rows. TlAssemblyComponent in turn carries three
 * TlMatrix4x4 navigations.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlMatrix4x4
    {
        public System.Guid ID { get; set; }
        /// <summary>
        /// Each cell is nullable, so a partly filled matrix can be stored. With C# lifted
        /// operators, arithmetic on a null cell gives null rather than zero, so a product that uses
        /// m00 = null comes out null.
        /// </summary>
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

        public virtual ICollection<TlAssemblyComponent> TlAssemblyComponents { get; set; }
        public virtual ICollection<TlAssemblyComponent> TlAssemblyComponents1 { get; set; }
        public virtual ICollection<TlAssemblyComponent> TlAssemblyComponents2 { get; set; }

        /// <summary>
        /// All three component collections start empty, and since TlAssemblyComponent keeps default
        /// reference equality, a component instance appears at most once in each.
        /// </summary>
        public TlMatrix4x4()
        {
            this.TlAssemblyComponents = new HashSet<TlAssemblyComponent>();
            this.TlAssemblyComponents1 = new HashSet<TlAssemblyComponent>();
            this.TlAssemblyComponents2 = new HashSet<TlAssemblyComponent>();
        }
    }
}
