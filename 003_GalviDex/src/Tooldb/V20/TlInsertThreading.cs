/*
 * Adds threading insert data to TlInsert: style and thread type codes, an external thread flag,
 * pitch, notch and laydown geometry, first and last depth of cut, finish allowance, pulloff and a
 * spring cut count.
 */
namespace Tooldb.V20
{
    using System;
    
    public class TlInsertThreading : TlInsert
    {
        public Nullable<int> InsertStyle { get; set; }
        public Nullable<int> ThreadType { get; set; }
        /// <summary>
        /// This flag is nullable, so null leaves it unset rather than meaning an internal thread.
        /// </summary>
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
