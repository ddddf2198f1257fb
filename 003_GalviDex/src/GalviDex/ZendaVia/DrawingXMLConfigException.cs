/*
 * Exception type for drawing XML configuration errors, derived from WTException, with a default
 * message, a custom message, or a custom message wrapping an inner exception.
 */
using System;
using System.Data.SqlClient;
using GalviDex.Base;

namespace GalviDex.ZendaVia
{
    public class DrawingXMLConfigException : WTException
    {
        public DrawingXMLConfigException() : base("A DrawingXMLConfig error has occured")
        {

        }

        public DrawingXMLConfigException(string message) : base(message)
        {
        }

        public DrawingXMLConfigException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
