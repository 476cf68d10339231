/*
 * Reads the viewer's ini file, GARRALIN.ImageViewer.ini beside the program, into sections of
 * key/value pairs for GlobalVars. Lines are "[Section]" or "Key=Value"; blank lines and lines
 * starting with ';' or '#' are skipped. Section and key names ignore case. A missing file leaves
 * every section empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VELVOVO.EHRDisplay.Viewer
{
    public sealed class IniFile
    {
        private static readonly IniFile _instance = new IniFile();
        private readonly Dictionary<string, Dictionary<string, string>> _sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public static IniFile Instance
        {
            get { return _instance; }
        }

        private static string FilePath
        {
            get { return Path.ChangeExtension(typeof(IniFile).Assembly.Location, ".ini"); }
        }

        public void Load()
        {
            _sections.Clear();
            if (!File.Exists(FilePath))
                return;

            Dictionary<string, string> section = null;
            foreach (string rawLine in File.ReadAllLines(FilePath))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!_sections.TryGetValue(name, out section))
                    {
                        section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        _sections.Add(name, section);
                    }
                    continue;
                }
                int equals = line.IndexOf('=');
                if (section != null && equals > 0)
                {
                    section[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
        }

        /// <summary>
        /// Returns null when the section or the key is missing.
        /// </summary>
        public string GetValue(string section, string key)
        {
            Dictionary<string, string> values;
            string value;
            if (_sections.TryGetValue(section, out values) && values.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// True for the values 1, true and yes (any case); false otherwise or when missing.
        /// </summary>
        public bool IsEnabled(string section, string key)
        {
            string value = GetValue(section, key);
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "yes", StringComparison.OrdinalIgnoreCase);
        }
    }
}
