/*
 * Records coolant settings: an OldStyle value, then optional integer pairs for flood, mist, tool
 * and seven custom channels, each made of a value and a matching Pos field. It also lists the mill
 * tools that refer to this row.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlCoolant
    {
        public TlCoolant()
        {
            // Starts as an empty set, so mill tools that refer to this row can be added without a
            // null check.
            this.TlToolMills = new HashSet<TlToolMill>();
        }
    
        public System.Guid ID { get; set; }
        public Nullable<int> OldStyle { get; set; }
        /// <summary>
        /// Each channel is read as a pair, such as Flood with FloodPos or Custom3 with Custom3Pos;
        /// either member can be null on its own.
        /// </summary>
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
    
        public virtual ICollection<TlToolMill> TlToolMills { get; set; }
    }
}
