/*
 * Names four export kinds with explicit values 1 to 4; zero has no member.
 */
namespace TalreVo.Mappings
{
    public enum ExportType
    {
        Tool = 0x01,
        List = 0x02,
        Machine = 0x03,
        Custom = 0x04
    }
}
