/*
 * Stores one set of cutting data. Optional Guids tie it to a tool grade, tool type, operation
 * type, manufacturer and work material. It also holds a diameter range, cutting speed and feed per
 * tooth with their own ranges, surface finish, stepover, depth, tool life, and quality, source and
 * feed factor codes.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlCutParam
    {
        public TlCutParam()
        {
            // Starts as an empty set, so coolant options can be added without a null check.
            this.TlCutParamCoolants = new HashSet<TlCutParamCoolant>();
        }
    
        public System.Guid ID { get; set; }
        public Nullable<System.Guid> TlToolGradeID { get; set; }
        public Nullable<System.Guid> TlToolTypeID { get; set; }
        public Nullable<System.Guid> TlOpTypeID { get; set; }
        public Nullable<System.Guid> TlManufacturerID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// MinDiameter and MaxDiameter are independent nullable values, so either bound can be
        /// absent.
        /// </summary>
        public Nullable<double> MinDiameter { get; set; }
        public Nullable<double> MaxDiameter { get; set; }
        public Nullable<double> CutSpeed { get; set; }
        public Nullable<double> FPT { get; set; }
        public Nullable<double> SurfaceFinish { get; set; }
        public Nullable<double> StepOver { get; set; }
        public Nullable<double> Depth { get; set; }
        public Nullable<double> ToolLifeLinear { get; set; }
        public Nullable<double> ToolLifeMinutes { get; set; }
        /// <summary>
        /// IsMetric is nullable, so null is a third state beside true and false.
        /// </summary>
        public Nullable<bool> IsMetric { get; set; }
        public Nullable<int> TlCutQuality { get; set; }
        public Nullable<int> TlCutSource { get; set; }
        public Nullable<bool> IsProven { get; set; }
        public Nullable<int> TlFeedFactor { get; set; }
        /// <summary>
        /// MinFPT/MaxFPT and MinCutSpeed/MaxCutSpeed give optional ranges beside the single FPT and
        /// CutSpeed values, and each of the four can be null on its own.
        /// </summary>
        public Nullable<double> MinFPT { get; set; }
        public Nullable<double> MaxFPT { get; set; }
        public Nullable<double> MinCutSpeed { get; set; }
        public Nullable<double> MaxCutSpeed { get; set; }
        public Nullable<System.Guid> TlWorkMaterialID { get; set; }
    
        public virtual TlManufacturer TlManufacturer { get; set; }
        public virtual TlOpType TlOpType { get; set; }
        public virtual TlToolType TlToolType { get; set; }
        public virtual TlToolGrade TlToolGrade { get; set; }
        public virtual ICollection<TlCutParamCoolant> TlCutParamCoolants { get; set; }
        public virtual TlWorkMaterial TlWorkMaterial { get; set; }
    }
}
