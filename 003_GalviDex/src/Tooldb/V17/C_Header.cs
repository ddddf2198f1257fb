/*
 * Holds a header row with a Guid key and an optional integer version number.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class C_Header
    {
        public System.Guid id { get; set; }
        public Nullable<int> version { get; set; }
    }
}
