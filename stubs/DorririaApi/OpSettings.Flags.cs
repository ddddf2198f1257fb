// Stands in for the CAM system's own operation API: the other half of the partial class OpSettings
// (001_Dorriria/src/Database/Interop/OpSettings.cs), whose setters call SetOperationFlag unqualified.
// A partial class cannot span assemblies, so this file is compiled into 001_Dorriria/Dorriria.csproj, not DorririaApi.csproj.
using System.Collections.Generic;

namespace Dorriria.Database.Interop
{
    public partial class OpSettings
    {
        /// <summary>The state of each flag per operation id, as the CAM system holds it on the operation.</summary>
        public static readonly Dictionary<(int opID, OpFlag flag), bool> Flags = new Dictionary<(int opID, OpFlag flag), bool>();

        /// <summary>Sets the flag on the operation.</summary>
        static bool SetOperationFlag(int opID, bool state, OpFlag flag)
        {
            Flags[(opID, flag)] = state;
            return true;
        }
    }
}
