/*
 * Extends the assembly item with insert data: an ANSI shape code, IC diameter, length, width,
 * corner radius, thickness, a grade Guid and a custom flag.
 */
namespace Tooldb.V17
{
    using System;
    using System.Collections.Generic;
    
    public partial class TlInsert : TlAssemblyItem
    {
        public TlInsert()
        {
            // Starts as an empty set, so lathe tools that use this insert can be added without a
            // null check.
            this.TlToolLathes = new HashSet<TlToolLathe>();
        }
    
        public string AnsiShapeCode { get; set; }
        public Nullable<double> ICDiameter { get; set; }
        public Nullable<double> Length { get; set; }
        public Nullable<double> Width { get; set; }
        public Nullable<double> CornerRadius { get; set; }
        public Nullable<double> Thickness { get; set; }
        public Nullable<System.Guid> TlGradeID { get; set; }
        public Nullable<bool> IsCustom { get; set; }
    
        public virtual TlToolGrade TlToolGrade { get; set; }
        /// <summary>
        /// These are optional references to the grooving, lathe drill, threading and turning-boring
        /// subclasses, each of which derives from TlInsert.
        /// </summary>
        public virtual TlInsertGrooving TlInsertGrooving { get; set; }
        public virtual TlInsertLatheDrill TlInsertLatheDrill { get; set; }
        public virtual TlInsertThreading TlInsertThreading { get; set; }
        public virtual TlInsertTurningBoring TlInsertTurningBoring { get; set; }
        public virtual ICollection<TlToolLathe> TlToolLathes { get; set; }
    }
}
