/*
 * Extends TlAssemblyItem with lathe holder data: a shape code, the insert shapes, length and width
 * values, shank and head sizes, chamfer sizes, edge angles, and round shank, left hand and custom
 * flags. It carries one navigation for each of its five subclasses and a collection of TlToolLathe
 * rows, which the constructor sets to an empty set.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlHolderLathe : TlAssemblyItem
    {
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
        public Nullable<bool> RoundShank { get; set; }
        public Nullable<bool> LeftHandTool { get; set; }
        public Nullable<bool> IsCustom { get; set; }

        /// <summary>
        /// Each of these five types derives from TlHolderLathe, so these navigations point from a
        /// holder to objects of its own derived types. The constructor does not set them, so they
        /// stay null until assigned.
        /// </summary>
        public virtual TlHolderLatheBoring TlHolderLatheBoring { get; set; }
        public virtual TlHolderLatheDrill TlHolderLatheDrill { get; set; }
        public virtual TlHolderLatheGrooving TlHolderLatheGrooving { get; set; }
        public virtual TlHolderLatheThreading TlHolderLatheThreading { get; set; }
        public virtual TlHolderLatheTurning TlHolderLatheTurning { get; set; }
        public virtual ICollection<TlToolLathe> TlToolLathes { get; set; }

        public TlHolderLathe()
        {
            this.TlToolLathes = new HashSet<TlToolLathe>();
        }
    }
}
