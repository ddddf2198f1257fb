using System;
using GalviDex.Base;

namespace GalviDex.ZendaVia.WTEntities
{
    /// <summary>
    /// WTEntityException class
    /// </summary>
    public class WTEntityException : WTException
    {
        /// <summary>
        /// Constructor without message
        /// </summary>
        public WTEntityException() : base("WTEntity processing error.") { }
        public WTEntityException(string msg) : base(msg) { }
        /// <summary>
        /// message is passed with args to the base, which formats it with string.Format.
        /// </summary>
        public WTEntityException(string message, params object[] args) : base(message, args) { }
        /// <summary>
        /// Keeps the underlying exception as the inner one for callers.
        /// </summary>
        public WTEntityException(string msg, Exception innerException) : base(msg, innerException) { }
    }
}
