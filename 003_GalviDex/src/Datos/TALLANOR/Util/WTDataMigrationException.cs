/*
 * An exception type with a settable SuppressMsg flag that callers can set or read, plus the three
 * usual Exception constructors.
 */
using System;
using System.Windows.Forms;
using System.Management;
using Datos.TALLANOR.Util;

namespace Datos.TALLANOR.Util
{
    public class WTDataMigrationException : Exception
    {
        public bool SuppressMsg { get; set; }
        /// <summary>
        /// With no arguments, the message falls back to the fixed text "Catalog operation failed".
        /// </summary>
        public WTDataMigrationException()
            : base("Catalog operation failed")
        {
        }

        public WTDataMigrationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException so its stack trace survives the rethrow.
        /// </summary>
        public WTDataMigrationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

}
