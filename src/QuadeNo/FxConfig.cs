/*
 * Loads a tab-separated table into a map of header names and a list of raw rows, then returns
 * typed cells by row index and column name. One of the two loaders must run before any getter;
 * each clears the old contents, so every load replaces the whole table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace QuadeNo
{
    /// <summary>
    /// Tab-separated table: the first non-blank line names the columns, every later non-blank line
    /// is one record, and row 0 is the first record. Blank lines (such as the one left by a
    /// trailing line break) are no records. A missing column or an empty cell reads as 0 or "".
    /// </summary>
    public class FxConfig
    {
        /// <summary>
        /// Maps each trimmed header name to its column index; if a header name repeats, its last
        /// index wins.
        /// </summary>
        Dictionary<string, int> m_columns = new Dictionary<string, int>();
        List<string[]> m_rows = new List<string[]>();

        public bool LoadConfig(string fileName)
        {
            m_columns.Clear();
            m_rows.Clear();
            // The table was already cleared, so a missing file leaves it empty and returns false.
            if (!File.Exists(fileName))
                return false;
            return LoadConfigFromText(File.ReadAllText(fileName));
        }

        public bool LoadConfigFromText(string text)
        {
            m_columns.Clear();
            m_rows.Clear();
            bool bHeader = true;
            // Drops the byte order mark so the first header name matches; splitting on '\n' and
            // trimming '\r' accepts both LF and CRLF text.
            foreach (string strLine in text.TrimStart('\uFEFF').Split('\n'))
            {
                if (strLine.Trim() == string.Empty)
                    continue;
                string[] cells = strLine.TrimEnd('\r').Split('\t');
                if (bHeader)
                {
                    for (int i = 0; i < cells.Length; ++i)
                        m_columns[cells[i].Trim()] = i;
                    bHeader = false;
                }
                else
                {
                    m_rows.Add(cells);
                }
            }
            // False only when every line was blank; a header with no records returns true and
            // GetCount() gives 0.
            return !bHeader;
        }

        public int GetCount()
        {
            return m_rows.Count;
        }

        public string GetString(int row, string column)
        {
            // A row outside 0..GetCount()-1 throws here. For header "ID\tHP" and record "7",
            // GetString(0, "HP") gives "" because the record has one cell.
            string[] cells = m_rows[row];
            int col;
            if (!m_columns.TryGetValue(column, out col) || col >= cells.Length)
                return string.Empty;
            return cells[col].Trim();
        }

        public uint GetUInt(int row, string column)
        {
            string s = GetString(row, column);
            // An empty cell reads as 0, but text that is not a number, or is out of range, throws
            // from Parse.
            return s == string.Empty ? 0 : uint.Parse(s);
        }

        public ushort GetUShort(int row, string column)
        {
            string s = GetString(row, column);
            return s == string.Empty ? (ushort)0 : ushort.Parse(s);
        }

        public byte GetByte(int row, string column)
        {
            string s = GetString(row, column);
            return s == string.Empty ? (byte)0 : byte.Parse(s);
        }

        public int GetInt(int row, string column)
        {
            string s = GetString(row, column);
            return s == string.Empty ? 0 : int.Parse(s);
        }

        public float GetFloat(int row, string column)
        {
            string s = GetString(row, column);
            // Uses the invariant culture, so "1.5" reads as 1.5 on any machine locale.
            return s == string.Empty ? 0f : float.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
