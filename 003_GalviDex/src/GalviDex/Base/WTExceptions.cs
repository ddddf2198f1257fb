using System;
using System.Runtime.Serialization;

namespace GalviDex.Base
{
    /// <summary>
    /// Error meant for the user; the format overload builds the message with string.Format.
    /// </summary>
    public class WTException : Exception
    {
        public WTException(string message) : base(message) { }

        public WTException(string format, params object[] args) : base(string.Format(format, args)) { }

        public WTException(string message, Exception innerException) : base(message, innerException) { }

        protected WTException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A requested item does not exist.
    /// </summary>
    public class WTItemNotFoundException : WTException
    {
        public WTItemNotFoundException() : base("Item not found") { }

        public WTItemNotFoundException(string message) : base(message) { }

        public WTItemNotFoundException(string message, Exception innerException) : base(message, innerException) { }

        public WTItemNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Loading or storing a data bound entity failed.
    /// </summary>
    public class WTDataBoundException : WTException
    {
        public WTDataBoundException(string message) : base(message) { }

        public WTDataBoundException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The record an entity was asked to load does not exist.
    /// </summary>
    public class WTRecordNotFoundException : WTDataBoundException
    {
        public WTRecordNotFoundException(string message) : base(message) { }
    }
}
