/*
 * Records one update step: an integer Update number, a Date kept as a plain string, and optional
 * schema and data version numbers from before and after the step.
 */
namespace Tooldb.V20
{
    using System;
    
    public class C_UpdateLog
    {
        public int Update { get; set; }
        public string Date { get; set; }
        public Nullable<int> PreviousSchemaVersion { get; set; }
        public Nullable<int> PreviousDataVersion { get; set; }
        public Nullable<int> NewSchemaVersion { get; set; }
        public Nullable<int> NewDataVersion { get; set; }
        public Nullable<int> MCMajorVersion { get; set; }
        public Nullable<int> MCMinorVersion { get; set; }
    }
}
