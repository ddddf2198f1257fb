using System;

namespace GalviDex.Base
{
    /// <summary>
    /// Helps find faults while developing.
    /// </summary>
    public static class WTDebug
    {
        /// <summary>
        /// Writes the exception, with its stack trace if asked, to the console.
        /// </summary>
        public static void Exception2Console(Exception e, bool withStackTrace)
        {
            Console.Error.WriteLine(withStackTrace ? e.ToString() : e.GetType().Name + ": " + e.Message);
        }
    }
}
