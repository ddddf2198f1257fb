/*
 * Extends the assembly item with lathe holder data. This covers class, version and tag, an ANSI
 * shape code, the accepted insert shapes as one string, and body, head and shank sizes. It also
 * holds chamfer sizes, end and side cutting edge angles, and shank, hand and custom flags.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlHolderLathe : TlAssemblyItem
    {
        public TlHolderLathe()
        {
            // Starts as an empty set, so lathe tools can be added without a null check.
            this.TlToolLathes = new HashSet<TlToolLathe>();
        }
    
        public string Class { get; set; }
        public Nullable<int> Version { get; set; }
        public string Tag { get; set; }
        public string AnsiShapeCode { get; set; }
        public Nullable<int> Type { get; set; }
        public string InsertShapes { get; set; }
        public Nullable<double> Length { get; set; }
        public Nullable<double> Width { get; set; }
        public Nullable<double> ShankWidth { get; set; }
        public Nullable<double> ShankHeight { get; set; }
        public Nullable<double> HeadLength { get; set; }
        public Nullable<double> HeadWidth { get; set; }
        public Nullable<double> ChamferWidth { get; set; }
        public Nullable<double> ChamferHeight { get; set; }
        public Nullable<double> EndCuttingEdgeAngle { get; set; }
        public Nullable<double> SideCuttingEdgeAngle { get; set; }
        /// <summary>
        /// These three flags are nullable, so null reads as neither true nor false.
        /// </summary>
        public Nullable<bool> RoundShank { get; set; }
        public Nullable<bool> LeftHandTool { get; set; }
        public Nullable<bool> IsCustom { get; set; }
    
        /// <summary>
        /// These are optional references to the boring, drill, grooving, threading and turning
        /// subclasses; each of them derives from this class and adds no members of its own.
        /// </summary>
        public virtual TlHolderLatheBoring TlHolderLatheBoring { get; set; }
        public virtual TlHolderLatheDrill TlHolderLatheDrill { get; set; }
        public virtual TlHolderLatheGrooving TlHolderLatheGrooving { get; set; }
        public virtual TlHolderLatheThreading TlHolderLatheThreading { get; set; }
        public virtual TlHolderLatheTurning TlHolderLatheTurning { get; set; }
        public virtual ICollection<TlToolLathe> TlToolLathes { get; set; }
    }
}
