/*
 * Reads, writes and lists keys in INI-style text files with plain file I/O. Each public method
 * takes one static lock, loads the whole file as a list of lines, finds the section header and
 * then the key line inside that section, and Write saves the full list back as UTF-8 without a
 * byte-order mark. A missing file reads as having no lines. A section runs from its header to the
 * next header or to the end of the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AnalysisMD
{
    /// <summary>
    /// INIファイルの読み書き ("[セクション]" と "キー=値" の行)
    /// セクション名・キー名は前後の空白を除き、大文字小文字を区別しない
    /// </summary>
    public class clsIni
    {
        /// <summary>
        /// ファイルアクセスの排他
        /// </summary>
        private static readonly object m_lock = new object();

        /// <summary>
        /// 値の読込 (セクション・キー・ファイルが無いときは "")
        /// </summary>
        public string Read(string section, string key, string path)
        {
            lock (m_lock)
            {
                List<string> lines = ReadLines(path);
                int sec = FindSection(lines, section);
                if (sec < 0)
                {
                    return string.Empty;
                }
                int idx = FindKey(lines, sec, key);
                if (idx < 0)
                {
                    return string.Empty;
                }
                string line = lines[idx];
                // Everything after the first '=' is the value, trimmed, so the line 'Name = a=b '
                // reads as 'a=b'.
                return line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>
        /// 値の書込 (value が null のときはキーを削除)
        /// </summary>
        public void Write(string section, string key, string value, string path)
        {
            lock (m_lock)
            {
                List<string> lines = ReadLines(path);
                int sec = FindSection(lines, section);
                // Key lookup only happens when the section exists; otherwise idx stays -1.
                int idx = (sec < 0) ? -1 : FindKey(lines, sec, key);

                if (value == null)
                {
                    if (idx < 0)
                    {
                        // Deleting a key that is not there returns before the write, so the file
                        // is not rewritten.
                        return;
                    }
                    lines.RemoveAt(idx);
                }
                else
                {
                    // The key is trimmed but the value is written exactly as given; an existing
                    // header keeps its original spelling and casing.
                    string line = key.Trim() + "=" + value;
                    if (idx >= 0)
                    {
                        lines[idx] = line;
                    }
                    else if (sec >= 0)
                    {
                        //セクションの最後のキーの後ろに追加
                        int pos = SectionEnd(lines, sec);
                        // Example: for the lines '[A]', 'x=1', '', '[B]', adding key y to A makes
                        // SectionEnd return 2, so the new line goes before the blank line.
                        lines.Insert(pos, line);
                    }
                    else
                    {
                        // A missing section is appended at the end, so writing to a file that does
                        // not exist creates it with one header and one key.
                        lines.Add("[" + section.Trim() + "]");
                        lines.Add(line);
                    }
                }

                try
                {
                    File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
                }
                catch (IOException)
                {
                    // フォルダが無いなど書けないときは何もしない (Win32 の WritePrivateProfileString と同じ)
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>
        /// セクションのキー名一覧 (キーが無いときは null)
        /// </summary>
        public string[] GetKeys(string section, string path)
        {
            lock (m_lock)
            {
                List<string> lines = ReadLines(path);
                int sec = FindSection(lines, section);
                if (sec < 0)
                {
                    return null;
                }
                List<string> keys = new List<string>();
                for (int i = sec + 1; i < lines.Count && !IsSection(lines[i]); i++)
                {
                    int eq = lines[i].IndexOf('=');
                    // eq > 0 skips lines that start with '=', and lines starting with ';' are
                    // ignored even when they contain '='.
                    if (eq > 0 && !IsComment(lines[i]))
                    {
                        keys.Add(lines[i].Substring(0, eq).Trim());
                    }
                }
                // A section with no keys returns null, the same as a missing section.
                return (keys.Count > 0) ? keys.ToArray() : null;
            }
        }

        #region "内部処理"
        private static List<string> ReadLines(string path)
        {
            if (!File.Exists(path))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(path, Encoding.UTF8));
        }

        private static bool IsSection(string line)
        {
            string s = line.Trim();
            // A header is any trimmed line that starts with '[' and ends with ']'; text after the
            // closing bracket stops it from counting as a header.
            return s.StartsWith("[") && s.EndsWith("]");
        }

        private static bool IsComment(string line)
        {
            return line.TrimStart().StartsWith(";");
        }

        /// <summary>
        /// セクション行の位置 (無いときは -1)
        /// </summary>
        private static int FindSection(List<string> lines, string section)
        {
            string name = section.Trim();
            for (int i = 0; i < lines.Count; i++)
            {
                if (IsSection(lines[i]))
                {
                    string s = lines[i].Trim();
                    // Compares the trimmed text between the brackets without regard to case; if a
                    // section name appears twice, the first header wins.
                    if (string.Equals(s.Substring(1, s.Length - 2).Trim(), name, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// セクション内のキー行の位置 (無いときは -1)
        /// </summary>
        private static int FindKey(List<string> lines, int sec, string key)
        {
            string name = key.Trim();
            // Stops at the next header, so a key with the same name in a later section is never
            // matched; within the section the first match wins.
            for (int i = sec + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && !IsComment(lines[i])
                    && string.Equals(lines[i].Substring(0, eq).Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// セクションの最後のキー行の次の位置
        /// </summary>
        private static int SectionEnd(List<string> lines, int sec)
        {
            int last = sec;
            for (int i = sec + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                // Blank lines are passed over, so new keys go right after the last non-blank line;
                // comment lines count as non-blank.
                if (lines[i].Trim().Length > 0)
                {
                    last = i;
                }
            }
            return last + 1;
        }
        #endregion
    }
}
