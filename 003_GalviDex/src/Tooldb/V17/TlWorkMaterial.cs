/*
 * Workpiece material entity built on the shared material type. It adds an optional ISO group, a
 * hardness unit and value, and a density, along with a cutting parameter collection that the
 * constructor starts empty.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class TlWorkMaterial : TlMaterial
    {
        public TlWorkMaterial()
        {
            this.TlCutParams = new HashSet<TlCutParam>();
        }
    
        public Nullable<int> ISOGroup { get; set; }
        public Nullable<int> HardnessUnit { get; set; }
        public Nullable<double> HardnessValue { get; set; }
        public Nullable<double> Density { get; set; }
    
        public virtual ICollection<TlCutParam> TlCutParams { get; set; }
    }
}
