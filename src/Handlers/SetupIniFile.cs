#region

using System;
using System.Collections.Generic;
using System.IO;
using ALMUninstaller.Artifacts;

#endregion

namespace ALMUninstaller.Handlers
{
    /// <summary>
    /// Reads a client's setup ini: Version under [Setup], and under [Register] one line per COM
    /// file, its path relative to the client folder and its DllType after "=".
    /// </summary>
    public class SetupIniFile
    {
        private readonly string m_folder;
        private readonly Dictionary<string, List<KeyValuePair<string, string>>> m_sections =
            new Dictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);

        public SetupIniFile(string iniPath, string folder)
        {
            m_folder = folder;
            List<KeyValuePair<string, string>> section = null;
            foreach (string rawLine in File.ReadAllLines(iniPath))
            {
                string line = rawLine.Trim();
                int index = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = new List<KeyValuePair<string, string>>();
                    m_sections[line.Substring(1, line.Length - 2)] = section;
                }
                else if (section != null && index > 0)
                {
                    section.Add(new KeyValuePair<string, string>(line.Substring(0, index).Trim(), line.Substring(index + 1).Trim()));
                }
            }
        }

        /// <summary>
        /// Null when the [Setup] section has no Version.
        /// </summary>
        public string Version
        {
            get
            {
                foreach (KeyValuePair<string, string> entry in GetSection("Setup"))
                {
                    if (string.Equals(entry.Key, "Version", StringComparison.OrdinalIgnoreCase))
                    {
                        return entry.Value;
                    }
                }
                return null;
            }
        }

        public IList<RegisteredFile> GetRegisteredFiles()
        {
            var files = new List<RegisteredFile>();
            foreach (KeyValuePair<string, string> entry in GetSection("Register"))
            {
                var dllType = (DllType)Enum.Parse(typeof(DllType), entry.Value, true);
                files.Add(new RegisteredFile(Path.Combine(m_folder, entry.Key), dllType));
            }
            return files;
        }

        private IEnumerable<KeyValuePair<string, string>> GetSection(string name)
        {
            List<KeyValuePair<string, string>> section;
            return m_sections.TryGetValue(name, out section) ? section : new List<KeyValuePair<string, string>>();
        }
    }
}
