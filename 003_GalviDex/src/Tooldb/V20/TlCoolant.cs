/*
 * Stores coolant settings as optional integers: one OldStyle value and ten named values, Flood,
 * Mist, Tool and Custom1 to Custom7, each paired with its own Pos field. The TlOpParams collection
 * lists the operation parameter sets linked to this coolant.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlCoolant
    {
        public System.Guid ID { get; set; }
        public Nullable<int> OldStyle { get; set; }
        public Nullable<int> Flood { get; set; }
        public Nullable<int> FloodPos { get; set; }
        public Nullable<int> Mist { get; set; }
        public Nullable<int> MistPos { get; set; }
        public Nullable<int> Tool { get; set; }
        public Nullable<int> ToolPos { get; set; }
        public Nullable<int> Custom1 { get; set; }
        public Nullable<int> Custom1Pos { get; set; }
        public Nullable<int> Custom2 { get; set; }
        public Nullable<int> Custom2Pos { get; set; }
        public Nullable<int> Custom3 { get; set; }
        public Nullable<int> Custom3Pos { get; set; }
        public Nullable<int> Custom4 { get; set; }
        public Nullable<int> Custom4Pos { get; set; }
        public Nullable<int> Custom5 { get; set; }
        public Nullable<int> Custom5Pos { get; set; }
        public Nullable<int> Custom6 { get; set; }
        public Nullable<int> Custom6Pos { get; set; }
        public Nullable<int> Custom7 { get; set; }
        public Nullable<int> Custom7Pos { get; set; }
    
        public virtual ICollection<TlOpParams> TlOpParams { get; set; }


        /// <summary>
        /// The set starts empty, and because TlOpParams does not override equality, the same
        /// instance added twice is stored only once.
        /// </summary>
        public TlCoolant()
        {
            this.TlOpParams = new HashSet<TlOpParams>();
        }
    }
}
