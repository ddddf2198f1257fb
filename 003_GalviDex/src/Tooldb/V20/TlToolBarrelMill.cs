/*
 * Extends TlToolMill with a nullable barrel length, corner radius and profile radius.
 */
using System;

namespace Tooldb.V20
{
    public class TlToolBarrelMill : TlToolMill
    {
        public Nullable<double> BarrelLength { get; set; }
        public Nullable<double> CornerRadius { get; set; }
        public Nullable<double> ProfileRadius { get; set; }
    }
}
