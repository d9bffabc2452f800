using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EXCEL转KML高级模式通用版本改版.读取EXCEL
{
    /// <summary>
    /// An INI file ("[section]" lines, then "key=value" lines), read and written as UTF-8.
    /// Section and key names match without regard to case, as the Windows profile functions do.
    /// </summary>
    public class INIClass
    {
        private string path;

        public INIClass(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// Sets key in section to value, adding the section or the key when missing.
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = new List<string>();
            if (File.Exists(path))
            {
                lines.AddRange(File.ReadAllLines(path, Encoding.UTF8));
            }
            int sectionLine = findSection(lines, Section);
            if (sectionLine < 0)
            {
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            else
            {
                int insertAt = sectionLine + 1;
                bool done = false;
                for (int i = sectionLine + 1; i < lines.Count && !isSection(lines[i]); i++)
                {
                    if (lines[i].Trim() != "")
                    {
                        insertAt = i + 1;
                    }
                    if (keyOf(lines[i]) != null && string.Equals(keyOf(lines[i]), Key.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = Key + "=" + Value;
                        done = true;
                        break;
                    }
                }
                if (!done)
                {
                    lines.Insert(insertAt, Key + "=" + Value);
                }
            }
            File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
        }

        /// <summary>
        /// The value of key in section, or "" when the file, the section or the key is missing.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path))
            {
                return "";
            }
            List<string> lines = new List<string>(File.ReadAllLines(path, Encoding.UTF8));
            int sectionLine = findSection(lines, Section);
            if (sectionLine < 0)
            {
                return "";
            }
            for (int i = sectionLine + 1; i < lines.Count && !isSection(lines[i]); i++)
            {
                if (keyOf(lines[i]) != null && string.Equals(keyOf(lines[i]), Key.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
                }
            }
            return "";
        }

        private static bool isSection(string line)
        {
            string t = line.Trim();
            return t.StartsWith("[") && t.EndsWith("]");
        }

        private static int findSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string t = lines[i].Trim();
                if (isSection(t) && string.Equals(t.Substring(1, t.Length - 2).Trim(), section.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        // The key of a "key=value" line; null for other lines.
        private static string keyOf(string line)
        {
            int eq = line.IndexOf('=');
            if (eq < 0 || line.TrimStart().StartsWith(";"))
            {
                return null;
            }
            return line.Substring(0, eq).Trim();
        }
    }
}
