// Stands in for the CAM system's own operation API (its operation types), as 001_Dorriria uses it:
// only the types and members those files name.
using System.Collections.Generic;

namespace Dorriria.Operations.Types
{
    /// <summary>A coolant nozzle; the key of CoolantParams.States and .Positions.</summary>
    public enum CoolantType { }

    /// <summary>A nozzle's on/off state.</summary>
    public enum CoolantStateType { }

    /// <summary>A nozzle's position; int-based, so a raw flag can be checked with Enum.IsDefined and cast.</summary>
    public enum CoolantPositionType { }

    /// <summary>Coolant state and position of each nozzle. A value type: it is passed by ref and assigned as a whole.</summary>
    public struct CoolantParams
    {
        public Dictionary<CoolantType, CoolantStateType> States;
        public Dictionary<CoolantType, CoolantPositionType> Positions;

        public CoolantParams()
        {
            States = new Dictionary<CoolantType, CoolantStateType>();
            Positions = new Dictionary<CoolantType, CoolantPositionType>();
        }
    }
}

// OpData (namespace Dorriria.Database.Interop) names it as Types.CoolantMode, which resolves here.
namespace Dorriria.Types
{
    /// <summary>An operation's coolant mode (OpData.CoolantCode).</summary>
    public enum CoolantMode { }
}
