/*
 * Reads and writes key=value entries of an ini text file without any caching. Each GetString or
 * WriteValue call reads the whole file, and WriteValue saves the full line list straight away.
 * Both public methods go through Find, which locates the section header and then returns either
 * the key's line or the index where a new key should be inserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MarkEditCtrl
{
    /// <summary>
    /// 读写INI文件：每次读取都从文件读，每次写入立即保存（同 Get/WritePrivateProfileString）
    /// Plain ini text, UTF-8 without BOM; section and key names are case-insensitive.
    /// </summary>
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public string GetString(string section, string key, string defaultValue)
        {
            // A missing file reads as an empty list, so GetString then returns defaultValue.
            List<string> lines = ReadLines();
            int end;
            int i = Find(lines, section, key, out end);
            if (i < 0) return defaultValue;
            // The value is the text after the first '=', trimmed, so "Knife = 3" yields "3".
            return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        public void WriteValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int end;
            int i = Find(lines, section, key, out end);
            string entry = key + "=" + value;
            // An existing line is replaced in place. Otherwise the key is inserted after the
            // section's last non-blank line, or a new section is appended at the end of the file.
            if (i >= 0) lines[i] = entry;
            else if (end >= 0) lines.Insert(end, entry);
            else { lines.Add("[" + section + "]"); lines.Add(entry); }
            // The directory is created before writing, so the first write also works when the
            // folder is missing.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
        }

        // Index of the key's line, or -1; end = where a new key of the section goes (-1: no such section).
        private static int Find(List<string> lines, string section, string key, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // A header that follows the matched section ends the search, so only the first
                    // occurrence of a section is ever used.
                    if (inSection) return -1;
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    // For an empty section, a new key is inserted directly under the header.
                    if (inSection) end = i + 1;
                }
                else if (inSection)
                {
                    int eq = line.IndexOf('=');
                    // eq > 0 skips lines that begin with '='. Key names are compared ignoring
                    // case.
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)) return i;
                    // Example: header at index 0, keys at 1 and 2, a blank line at 3 and the next
                    // header at 4 give end = 3, so a new key goes before the blank line.
                    if (line.Length > 0) end = i + 1;
                }
            }
            return -1;
        }
    }
}
