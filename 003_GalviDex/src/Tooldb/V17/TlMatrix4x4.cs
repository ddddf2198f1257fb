/*
 * Stores a 4x4 matrix as sixteen nullable doubles. Each name is m followed by two zero-based
 * indices from 0 to 3, so m00 through m33 cover every entry.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlMatrix4x4
    {
        public System.Guid ID { get; set; }
        /// <summary>
        /// Every entry is nullable, so a reader must decide how to treat a missing value before
        /// using the matrix in arithmetic.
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
    }
}
