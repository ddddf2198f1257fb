/*
 * Extends TlAssemblyItem with insert data: a shape code, size values, a grade GUID and a custom
 * flag, plus one navigation for each of its four subclasses and a collection of TlToolLathe rows.
 * The constructor sets only TlToolLathes, because the inherited collections are already set by the
 * TlAssemblyItem constructor, which runs first.
 */
namespace Tooldb.V20
{
    using System;
    using System.Collections.Generic;
    
    public class TlInsert : TlAssemblyItem
    {
        public string AnsiShapeCode { get; set; }
        public Nullable<double> ICDiameter { get; set; }
        public Nullable<double> Length { get; set; }
        public Nullable<double> Width { get; set; }
        public Nullable<double> CornerRadius { get; set; }
        public Nullable<double> Thickness { get; set; }
        public Nullable<System.Guid> TlGradeID { get; set; }
        public Nullable<bool> IsCustom { get; set; }
    
        public virtual TlToolGrade TlToolGrade { get; set; }
        public virtual TlInsertGrooving TlInsertGrooving { get; set; }
        public virtual TlInsertLatheDrill TlInsertLatheDrill { get; set; }
        public virtual TlInsertThreading TlInsertThreading { get; set; }
        public virtual TlInsertTurningBoring TlInsertTurningBoring { get; set; }
        public virtual ICollection<TlToolLathe> TlToolLathes { get; set; }


        public TlInsert()
        {
            this.TlToolLathes = new HashSet<TlToolLathe>();
        }
    }
}
