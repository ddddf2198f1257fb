/*
 * Exception that CAMMain and OpenConfigurationGUI throw with a message.
 */
using System;

namespace Datos.WTCAMInterface
{
    public class WTException : Exception
    {
        public WTException(string message)
            : base(message)
        { }
    }
}
