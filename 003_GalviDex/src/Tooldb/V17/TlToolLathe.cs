/*
 * Extends the tool entity with lathe geometry, namely clearance and rake angles, width and height,
 * and with keys to the holder and insert. It also navigates to its ISO and custom lathe subtypes.
 * Every added value is nullable.
 */
namespace Tooldb.V17
{
    using System;
    
    public class TlToolLathe : TlTool
    {
        public Nullable<double> ToolClearanceAngle { get; set; }
        public Nullable<double> ToolRakeAngle { get; set; }
        public Nullable<double> ToolWidth { get; set; }
        public Nullable<double> ToolHeight { get; set; }
        public Nullable<System.Guid> HolderID { get; set; }
        public Nullable<System.Guid> InsertID { get; set; }
    
        public virtual TlToolLatheISO TlToolLatheISO { get; set; }
        public virtual TlToolLatheCustom TlToolLatheCustom { get; set; }
    }
}
