/*
 * Holds a block of raw bytes, labelled by a class name, an optional version and a tag.
 */
namespace Tooldb.V20
{
    using System;
    
    public class TlAuxData
    {
        public System.Guid ID { get; set; }
        public string Class { get; set; }
        public Nullable<int> Version { get; set; }
        public string Tag { get; set; }
        public byte[] Data { get; set; }
    }
}
