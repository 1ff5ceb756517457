using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MarkEditCtrl
{
    /// <summary>
    /// 内存中的INI文件：LoadFromFile 读入，WriteValue 修改，SaveToFile 写出
    /// Keys are case-insensitive and keep their insertion order. In values, a backslash,
    /// CR and LF are saved as \\, \r and \n and read back as they were.
    /// </summary>
    public class MemIniFile
    {
        private readonly List<string> sectionOrder = new List<string>();
        private readonly Dictionary<string, List<string[]>> sections =
            new Dictionary<string, List<string[]>>(StringComparer.OrdinalIgnoreCase);

        public MemIniFile()
        {
        }

        public void LoadFromFile(string path, Encoding enc)
        {
            if (!File.Exists(path)) return;
            // Keys before any header go to section "", which is saved as "[]".
            string section = "";
            foreach (string line in File.ReadAllLines(path, enc))
            {
                string trimmed = line.Trim();
                // The equals sign is found in the untrimmed line; a line starting with it is
                // skipped. The value is not trimmed.
                int eq = line.IndexOf('=');
                // Headers are tested first, so "[a=b]" is a section, not a key.
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                    section = trimmed.Substring(1, trimmed.Length - 2).Trim();
                else if (eq > 0 && !trimmed.StartsWith(";"))
                    WriteValue(section, line.Substring(0, eq).Trim(), Unescape(line.Substring(eq + 1)));
            }
        }

        public string GetString(string section, string key, string defaultValue)
        {
            string[] entry = Find(section, key);
            return entry != null ? entry[1] : defaultValue;
        }

        public void WriteValue(string section, string key, string value)
        {
            string[] entry = Find(section, key);
            // Find returns the stored array, so this updates the entry in place and keeps its
            // position.
            if (entry != null) { entry[1] = value; return; }
            if (!sections.ContainsKey(section))
            {
                sectionOrder.Add(section);
                sections[section] = new List<string[]>();
            }
            sections[section].Add(new string[] { key, value });
        }

        public void SaveToFile(string path, Encoding enc)
        {
            StringBuilder text = new StringBuilder();
            foreach (string section in sectionOrder)
            {
                text.Append("[").Append(section).Append("]\r\n");
                foreach (string[] entry in sections[section])
                    text.Append(entry[0]).Append("=").Append(Escape(entry[1])).Append("\r\n");
            }
            File.WriteAllText(path, text.ToString(), enc);
        }

        private string[] Find(string section, string key)
        {
            List<string[]> entries;
            if (!sections.TryGetValue(section, out entries)) return null;
            return entries.Find(e => string.Equals(e[0], key, StringComparison.OrdinalIgnoreCase));
        }

        private static string Escape(string value)
        {
            // Backslashes must be doubled before CR and LF are replaced, or the backslash of the
            // new \r and \n would be doubled too.
            return (value ?? "").Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string value)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    char next = value[++i];
                    if (next == 'n') c = '\n';
                    else if (next == 'r') c = '\r';
                    else if (next == '\\') c = '\\';
                    else { result.Append(c); c = next; }
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
