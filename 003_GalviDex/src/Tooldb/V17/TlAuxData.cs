/*
 * Stores a tagged blob: a Guid key, a class name, an optional version, a tag and raw byte data.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlAuxData
    {
        public System.Guid ID { get; set; }
        public string Class { get; set; }
        public Nullable<int> Version { get; set; }
        public string Tag { get; set; }
        public byte[] Data { get; set; }
    }
}
