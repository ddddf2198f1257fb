/*
 * Marks a geometry as cutter, shank or adapter, with values 1 to 3.
 */
namespace TalreVo.Mappings
{
    public enum GEOIsCut
    {
        cutter = 0x01,
        shank = 0x02,
        adapter = 0x03
    }
}
