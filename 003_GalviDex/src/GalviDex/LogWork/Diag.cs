using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.LogWork
{
    /// <summary>
    /// Texts for diagnostic messages.
    /// </summary>
    public static class Diag
    {
        /// <summary>
        /// The command's SQL with its parameter values, e.g. "'DELETE ... WHERE Nr=@Nr' with (@Nr=5)".
        /// </summary>
        public static string OleDbCommand2String(DbCommand cmd)
        {
            return cmd.HumanReadableToString();
        }
    }
}
