namespace GalviDex.WTDXF2GEO
{
    /// <summary>
    /// The DXF geomerty entitiy circle.
    /// </summary>
    class DxfCircle : DXFGeomertyEntitiy
    {
        /// <summary>
        /// The radius.
        /// </summary>
        public double Radius;

        /// <summary>
        /// The center point.
        /// </summary>
        public GeomPoint CenterPoint = new GeomPoint();

        /// <summary>
        /// Initializes a new instance of the <see cref="DxfCircle"/> class.
        /// </summary>
        public DxfCircle()
        {
            // Sets the base type tag so code that holds a DXFGeomertyEntitiy can tell this one is
            // a circle.
            type = DXFEntityType.DxfEntityCircle;
        }
    }
}
