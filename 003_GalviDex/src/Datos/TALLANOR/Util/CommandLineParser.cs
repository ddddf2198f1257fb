using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Datos.TALLANOR.Util.CommandLineParser
{
    /// <summary>
    /// How often an argument may be given.
    /// </summary>
    public enum ArgumentType
    {
        /// <summary>Optional; given at most once.</summary>
        AtMostOnce
    }

    /// <summary>
    /// Marks a public field of an arguments class as the switch "/LongName value".
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ArgumentAttribute : Attribute
    {
        public ArgumentAttribute(ArgumentType type)
        {
            Type = type;
        }

        public ArgumentType Type { get; private set; }

        /// <summary>Switch name without the leading '/'.</summary>
        public string LongName { get; set; }

        /// <summary>Description shown in the usage text.</summary>
        public string HelpText { get; set; }
    }

    /// <summary>
    /// Fills the [Argument] fields of an object from a command line.
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// Parses "/SWITCH value" pairs, the switch and its value being separate arguments
        /// (e.g. "/T 12"). Switch names are matched ignoring case. Fields whose switch is not given
        /// keep their value. Returns false for an unknown switch, a switch without value, a value
        /// without switch, or a switch given twice.
        /// </summary>
        public static bool ParseArguments_withSpaces(string[] args, object destination)
        {
            List<FieldInfo> given = new List<FieldInfo>();
            for (int i = 0; i < args.Length; i += 2)
            {
                if (!IsSwitch(args[i]) || i + 1 >= args.Length || IsSwitch(args[i + 1]))
                    return false;
                FieldInfo field = null;
                ArgumentAttribute attr = null;
                foreach (FieldInfo f in destination.GetType().GetFields())
                {
                    ArgumentAttribute a = (ArgumentAttribute)Attribute.GetCustomAttribute(f, typeof(ArgumentAttribute));
                    if (a != null && string.Equals(a.LongName, args[i].Substring(1), StringComparison.OrdinalIgnoreCase))
                    {
                        field = f;
                        attr = a;
                    }
                }
                if (field == null || (attr.Type == ArgumentType.AtMostOnce && given.Contains(field)))
                    return false;
                field.SetValue(destination, args[i + 1]);
                given.Add(field);
            }
            return true;
        }

        /// <summary>
        /// One line per argument: the switch, a placeholder named after the field, and the help
        /// text, e.g. "/T <tool>   export single assembled tool".
        /// </summary>
        public static string ArgumentsUsage(Type argumentType)
        {
            StringBuilder usage = new StringBuilder();
            foreach (FieldInfo f in argumentType.GetFields())
            {
                ArgumentAttribute a = (ArgumentAttribute)Attribute.GetCustomAttribute(f, typeof(ArgumentAttribute));
                if (a != null)
                    usage.AppendLine(("/" + a.LongName + " <" + f.Name + ">").PadRight(16) + a.HelpText);
            }
            return usage.ToString();
        }

        private static bool IsSwitch(string arg)
        {
            return arg.Length > 1 && arg[0] == '/';
        }
    }
}
