/*
 * Adds threading insert data to TlInsert: insert style and thread type codes, an external-thread
 * flag, pitch, notch point, laydown height and flat width, first and last depths of cut, finish
 * allowance, pulloff, and a count of spring cuts.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlInsertThreading : TlInsert
    {
        public Nullable<int> InsertStyle { get; set; }
        public Nullable<int> ThreadType { get; set; }
        public Nullable<bool> IsExternalThread { get; set; }
        public Nullable<double> ThreadPitch { get; set; }
        public Nullable<double> NotchPointLocation { get; set; }
        public Nullable<double> LaydownHeight { get; set; }
        public Nullable<double> FlatWidth { get; set; }
        public Nullable<double> FirstDepthOfCut { get; set; }
        public Nullable<double> LastDepthOfCut { get; set; }
        public Nullable<double> FinishAllowance { get; set; }
        public Nullable<double> Pulloff { get; set; }
        public Nullable<int> SpringCuts { get; set; }
    }
}
