/*
 * Coolant choices valued 0 to 11 by declaration order: ignore-all, all-off, then ten numbered
 * coolants.
 */
namespace TalreVo.Mappings
{
    public enum DorririaCoolant
    {
        AllIgnore,
        AllOff,
        Coolant1,
        Coolant2,
        Coolant3,
        Coolant4,
        Coolant5,
        Coolant6,
        Coolant7,
        Coolant8,
        Coolant9,
        Coolant10,
    }
}
