using System;
using System.Runtime.Serialization;
using GalviDex.Base;

namespace Datos.TALLANOR.Util
{
    /// <summary>
    /// Derives from WTItemNotFoundException, so handlers catching that type also catch this one.
    /// Put a catch for this type first where "not ready yet" must be told apart from a missing
    /// item.
    /// </summary>
    public class WTDataNotReadyException : WTItemNotFoundException
    {
        /// <summary>
        /// Parameterless form always uses the fixed message "Data not ready".
        /// </summary>
        public WTDataNotReadyException() : base("Data not ready") { }

        /// <summary>
        /// Constructor with a message.
        /// </summary>
        /// <param name="message">Message describing the exception.</param>
        public WTDataNotReadyException(string message) : base(message) { }
        
        /// <summary>
        /// Constructor with a message and an inner exception.
        /// </summary>
        /// <param name="message">Message describing the exception.</param>
        /// <param name="innerException">Inner exception</param>
        public WTDataNotReadyException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Object presenting serialized info about the exception.</param>
        /// <param name="context">Object presenting serialized context info for exception.</param>
        public WTDataNotReadyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
