/*
 * Holds a header record made of a GUID id and two optional integer version numbers.
 */
namespace Tooldb.V20
{
    using System;
    
    public class C_Header
    {
        public System.Guid id { get; set; }
        public Nullable<int> version { get; set; }
        public Nullable<int> DataVersion { get; set; }
    }
}
