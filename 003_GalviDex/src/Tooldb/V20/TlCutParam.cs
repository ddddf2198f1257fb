/*
 * Holds one set of cutting data. Optional GUIDs select the tool grade, tool type, operation type,
 * manufacturer and work material it applies to, and MinDiameter and MaxDiameter give a diameter
 * range. The remaining fields hold speed, feed per tooth, depth of cut, surface finish and tool
 * life figures, each of which can be left unset.
 */
namespace Tooldb.V20
{
    using System;
    
    public class TlCutParam
    {
        public System.Guid ID { get; set; }
        public Nullable<System.Guid> TlToolGradeID { get; set; }
        public Nullable<System.Guid> TlToolTypeID { get; set; }
        public Nullable<System.Guid> TlOpTypeID { get; set; }
        public Nullable<System.Guid> TlManufacturerID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// This class enforces no ordering between MinDiameter and MaxDiameter, nor between the
        /// other Min and Max pairs.
        /// </summary>
        public Nullable<double> MinDiameter { get; set; }
        public Nullable<double> MaxDiameter { get; set; }
        public Nullable<double> CutSpeed { get; set; }
        public Nullable<double> FPT { get; set; }
        public Nullable<double> SurfaceFinish { get; set; }
        public Nullable<double> RoughRadialDoC { get; set; }
        public Nullable<double> RoughAxialDoC { get; set; }
        public Nullable<double> FinishRadialDoC { get; set; }
        public Nullable<double> FinishAxialDoC { get; set; }
        public Nullable<double> ToolLifeLinear { get; set; }
        public Nullable<double> ToolLifeMinutes { get; set; }
        public Nullable<bool> IsMetric { get; set; }
        /// <summary>
        /// TlCutQuality, TlCutSource and TlFeedFactor are plain nullable integers here, not GUID
        /// keys with navigations like the fields above.
        /// </summary>
        public Nullable<int> TlCutQuality { get; set; }
        public Nullable<System.Guid> TlWorkMaterialID { get; set; }
        public Nullable<int> TlCutSource { get; set; }
        public Nullable<bool> IsProven { get; set; }
        public Nullable<int> TlFeedFactor { get; set; }
        public Nullable<double> MinFPT { get; set; }
        public Nullable<double> MaxFPT { get; set; }
        public Nullable<double> MinCutSpeed { get; set; }
        public Nullable<double> MaxCutSpeed { get; set; }
        public string MachineName { get; set; }

        public virtual TlWorkMaterial TlWorkMaterial { get; set; }
        public virtual TlManufacturer TlManufacturer { get; set; }
        public virtual TlOpType TlOpType { get; set; }
        public virtual TlToolType TlToolType { get; set; }
        public virtual TlToolGrade TlToolGrade { get; set; }
    }
}
