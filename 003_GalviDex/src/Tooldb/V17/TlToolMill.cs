/*
 * Extends TlTool with milling tool data. This covers lengths and diameters, a machine tool type
 * and spindle direction, SFM and FPT material adjustments, and a tool code and chuck. It also
 * holds offset numbers, feed, retract, plunge and spindle rates, flute count, a tool file name,
 * and pitch and scaling flags.
 */
namespace Tooldb.V17
{
    using System;
    
    public partial class TlToolMill : TlTool
    {
        public Nullable<double> OverallLength { get; set; }
        public Nullable<double> ShoulderLength { get; set; }
        public Nullable<double> CuttingDepth { get; set; }
        public Nullable<double> OverallDiameter { get; set; }
        public Nullable<double> ArborDiameter { get; set; }
        public Nullable<int> MCToolType { get; set; }
        public Nullable<int> SpindleDir { get; set; }
        public Nullable<double> MaterialSFMAdjust { get; set; }
        public Nullable<double> MaterialFPTAdjust { get; set; }
        public string MfgToolCode { get; set; }
        public string Chuck { get; set; }
        /// <summary>
        /// DiameterOffsetNum and LengthOffsetNum repeat field names found on TlAssembly, so both a
        /// mill tool and an assembly can carry these numbers.
        /// </summary>
        public Nullable<int> DiameterOffsetNum { get; set; }
        public Nullable<int> LengthOffsetNum { get; set; }
        public Nullable<double> FeedRate { get; set; }
        public Nullable<double> RetractRate { get; set; }
        public Nullable<double> SpindleSpeed { get; set; }
        public Nullable<int> FluteCount { get; set; }
        public string ToolFileName { get; set; }
        /// <summary>
        /// TlGradeID and TlCoolantID are optional Guids that sit beside the TlToolGrade and
        /// TlCoolant references below.
        /// </summary>
        public Nullable<System.Guid> TlGradeID { get; set; }
        public Nullable<double> PlungeRate { get; set; }
        public Nullable<bool> IsVariablePitch { get; set; }
        public Nullable<double> ShoulderDiameter { get; set; }
        public Nullable<double> TaperLength { get; set; }
        public Nullable<bool> IsScalable { get; set; }
        public Nullable<System.Guid> TlCoolantID { get; set; }
        public Nullable<double> RequiredPilotDiameter { get; set; }
    
        /// <summary>
        /// These are optional references to the drill, end mill, reamer and threading subtypes; the
        /// drill and end mill classes derive from this class.
        /// </summary>
        public virtual TlToolDrill TlToolDrill { get; set; }
        public virtual TlToolEndmill TlToolEndmill { get; set; }
        public virtual TlToolGrade TlToolGrade { get; set; }
        public virtual TlToolReamer TlToolReamer { get; set; }
        public virtual TlToolThreading TlToolThreading { get; set; }
        public virtual TlCoolant TlCoolant { get; set; }
    }
}
