/*
 * LogManager makes a new Logger for each call, named by the type's full name. Every level method
 * formats its text and passes it to Write, which sends one line to System.Diagnostics.Trace.
 */
using System;
using System.Diagnostics;

namespace GalviDex.Base
{
    /// <summary>
    /// Hands out one logger per class.
    /// </summary>
    public static class LogManager
    {
        public static Logger GetLogger(Type type)
        {
            return new Logger(type.FullName);
        }
    }

    /// <summary>
    /// Writes log lines, prefixed with level and class, to the trace listeners.
    /// </summary>
    public class Logger
    {
        private readonly string name;

        public Logger(string name)
        {
            this.name = name;
        }

        private void Write(string level, string message)
        {
            // The "s" format gives sortable local time (yyyy-MM-ddTHH:mm:ss) with no offset,
            // followed by the level, the logger name and the message.
            Trace.WriteLine(string.Format("{0} {1} {2}: {3}", DateTime.Now.ToString("s"), level, name, message));
        }

        public void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public void Debug(string format, params object[] args)
        {
            // string.Format throws FormatException when the format names more placeholders than
            // args holds.
            Write("DEBUG", string.Format(format, args));
        }

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Error(string message, Exception exception)
        {
            // The exception's ToString, with its type, message and stack trace, goes on the lines
            // after the message.
            Write("ERROR", message + Environment.NewLine + exception);
        }

        public void Error(string format, params object[] args)
        {
            Write("ERROR", string.Format(format, args));
        }
    }
}
