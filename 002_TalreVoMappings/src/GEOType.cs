/*
 * Geometry element kinds point, line and circle, with values 0 to 2.
 */
namespace TalreVo.Mappings
{
    public enum GEOType
    {
        point = 0,
        line = 1,
        circle = 2
    }
}
