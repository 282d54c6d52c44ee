using System;
using System.Collections.Generic;
using System.IO;

namespace TaltaDex
{
    /// <summary>
    /// Reads an ini file: [section] lines, key=value lines, and ';' or '#' comments. Sections and
    /// keys are matched case-insensitively.
    /// </summary>
    public class IniParser
    {
        private Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public IniParser(string path)
        {
            string section = "";
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2).Trim();
                else if (line.Contains("="))
                    settings[section + "\n" + line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>
        /// The folder of TaltaDex.exe, where app.ini, schema.sql and AnswerSheetParser.exe lie.
        /// </summary>
        public static string appDir()
        {
            return Path.GetDirectoryName(typeof(IniParser).Assembly.Location);
        }

        /// <returns>the value, or null when the key is absent</returns>
        public string GetSetting(string section, string key)
        {
            string value;
            return settings.TryGetValue(section + "\n" + key, out value) ? value : null;
        }
    }
}
