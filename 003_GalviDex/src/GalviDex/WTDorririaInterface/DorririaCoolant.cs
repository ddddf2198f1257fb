/*
 * Coolant selections: AllIgnore is 0 and AllOff is 1, so each CoolantN has the value N+1 (Coolant1
 * is 2).
 */
namespace GalviDex.WTDorririaInterface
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
        Coolant10
    }
}
