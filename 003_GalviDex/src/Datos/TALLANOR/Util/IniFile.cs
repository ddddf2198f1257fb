using System;
using System.Collections.Generic;
using System.IO;

namespace Datos.TALLANOR.Util
{
    /// <summary>
    /// Reads and writes an INI file ([section] lines followed by key=value lines) in managed code.
    /// Section and key names are compared ignoring case; values are trimmed and lose enclosing
    /// quotes, as with the Windows profile functions. The file is UTF-8 (a byte order mark is
    /// accepted, none is written) and is read on every call.
    /// </summary>
    public class IniFile
    {
        private string path;

        /// <summary>
        /// The file need not exist: reading then gives the defaults, and writing creates it.
        /// </summary>
        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Returns the value of key in section, or defaultValue (which may be null) when the file,
        /// the section or the key is missing.
        /// </summary>
        public string ReadValue(string section, string key, string defaultValue)
        {
            if (!File.Exists(path))
                return defaultValue;
            bool inSection = false;
            foreach (string line in File.ReadAllLines(path))
            {
                string name = SectionName(line);
                if (name != null)
                    inSection = SameName(name, section);
                else if (inSection && SameName(KeyName(line), key))
                {
                    string value = line.Substring(line.IndexOf('=') + 1).Trim();
                    if (value.Length > 1 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                        value = value.Substring(1, value.Length - 2);
                    return value;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Sets key in section to value, creating the file, the section or the key as needed; all
        /// other lines are kept. Returns false when the file cannot be read or written.
        /// </summary>
        public bool WriteValue(string section, string key, string value)
        {
            try
            {
                List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
                string entry = key + "=" + value;
                int header = lines.FindIndex(delegate(string l) { return SameName(SectionName(l), section); });
                if (header < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(entry);
                }
                else
                {
                    // A new key goes after the section's last non-empty line.
                    int insertAt = header + 1;
                    int i = header + 1;
                    for (; i < lines.Count && SectionName(lines[i]) == null; i++)
                    {
                        if (SameName(KeyName(lines[i]), key))
                            break;
                        if (lines[i].Trim().Length > 0)
                            insertAt = i + 1;
                    }
                    if (i < lines.Count && SectionName(lines[i]) == null)
                        lines[i] = KeyName(lines[i]) + "=" + value;
                    else
                        lines.Insert(insertAt, entry);
                }
                File.WriteAllLines(path, lines);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// The name of a "[name]" line, or null for any other line.
        /// </summary>
        private static string SectionName(string line)
        {
            string t = line.Trim();
            int close = t.IndexOf(']');
            return t.StartsWith("[") && close > 0 ? t.Substring(1, close - 1).Trim() : null;
        }

        /// <summary>
        /// The key of a "key=value" line, or null for a line without '='.
        /// </summary>
        private static string KeyName(string line)
        {
            int eq = line.IndexOf('=');
            return eq < 0 ? null : line.Substring(0, eq).Trim();
        }

        private static bool SameName(string a, string b)
        {
            return a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
