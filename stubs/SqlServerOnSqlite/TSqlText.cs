// Stand-in for SQL Server (not the real server): text work on T-SQL: comments, statement boundaries,
// and the rewrites from SQL Server's dialect to SQLite's.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerOnSqlite
{
    internal static class TSqlText
    {
        public static string StripComments(string sql)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    int j = i + 1;
                    while (j < sql.Length && !(sql[j] == '\'' && (j + 1 >= sql.Length || sql[j + 1] != '\''))) j += sql[j] == '\'' ? 2 : 1;
                    sb.Append(sql, i, Math.Min(j + 1, sql.Length) - i);
                    i = j;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    sb.Append('\n');
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 1;
                    sb.Append(' ');
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>Replaces string literals by markers so that rewrites never touch their contents.</summary>
        public static string Mask(string sql, List<string> literals)
        {
            return Regex.Replace(sql, @"(?<!\w)N'(?:[^']|'')*'|'(?:[^']|'')*'", m =>
            {
                literals.Add(m.Value.StartsWith("N") ? m.Value.Substring(1) : m.Value);
                return "\u0001" + (literals.Count - 1) + "\u0002";
            });
        }

        public static string Unmask(string sql, List<string> literals)
        {
            return Regex.Replace(sql, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>Splits at the given character where it stands outside brackets, parentheses and literals.</summary>
        public static List<string> SplitTopLevel(string sql, char separator)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool inString = false, inBracket = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (inString) { if (c == '\'') inString = false; continue; }
                if (inBracket) { if (c == ']') inBracket = false; continue; }
                if (c == '\'') inString = true;
                else if (c == '[') inBracket = true;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == separator && depth == 0) { parts.Add(sql.Substring(start, i - start)); start = i + 1; }
            }
            parts.Add(sql.Substring(start));
            return parts;
        }

        private static readonly Regex statementStart = new Regex(
            @"^\s*(SELECT|INSERT|UPDATE|DELETE|DECLARE|EXEC|EXECUTE|RETURN|SET\s+(@|NOCOUNT))\b", RegexOptions.IgnoreCase);

        /// <summary>Statements of a batch: split at ';' where the batch has them, else (as LINQ to SQL writes
        /// its batches) where a new line starts a new statement outside parentheses.</summary>
        public static List<string> SplitStatements(string batch)
        {
            var result = new List<string>();
            var bySemicolon = SplitTopLevel(batch, ';');
            if (bySemicolon.Count > 1)
            {
                foreach (string s in bySemicolon) if (s.Trim().Length > 0) result.Add(s.Trim());
                return result;
            }
            var current = new StringBuilder();
            int depth = 0;
            foreach (string line in batch.Replace("\r\n", "\n").Split('\n'))
            {
                if (depth == 0 && statementStart.IsMatch(line) && current.ToString().Trim().Length > 0)
                {
                    result.Add(current.ToString().Trim());
                    current.Clear();
                }
                current.Append(line).Append('\n');
                foreach (char c in line) { if (c == '(') depth++; else if (c == ')') depth--; }
            }
            if (current.ToString().Trim().Length > 0) result.Add(current.ToString().Trim());
            return result;
        }

        public static string StripDbo(string sql)
        {
            return Regex.Replace(sql, @"(\[dbo\]|\bdbo)\.", "", RegexOptions.IgnoreCase);
        }

        public static string ObjectName(string name)
        {
            return StripDbo(name).Trim().TrimStart('[').TrimEnd(']');
        }

        /// <summary>One T-SQL statement (literals masked) in SQLite's dialect.</summary>
        public static string ToSqlite(string sql)
        {
            sql = StripDbo(sql);
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\(\)|@@IDENTITY\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
            // changes() counts only rows an INSERT, UPDATE or DELETE changed; SQL Server's
            // @@ROWCOUNT also counts rows a SELECT returned.
            sql = Regex.Replace(sql, @"@@ROWCOUNT\b", "changes()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bGETDATE\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bNEWID\(\)", "randomblob(16)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = ConvertToCast(sql);
            sql = TopToLimit(sql);
            return sql;
        }

        /// <summary>CONVERT(type, expr) becomes CAST(expr AS type).</summary>
        private static string ConvertToCast(string sql)
        {
            var m = Regex.Match(sql, @"\bCONVERT\s*\(\s*(\w+(?:\s*\([\d\s,]+\))?)\s*,", RegexOptions.IgnoreCase);
            while (m.Success)
            {
                int close = MatchingParen(sql, sql.IndexOf('(', m.Index));
                string expr = sql.Substring(m.Index + m.Length, close - m.Index - m.Length);
                string type = m.Groups[1].Value;
                // The length is dropped, so CONVERT(varchar(5), x) no longer cuts the text to 5
                // characters as SQL Server would.
                string sqliteType = Regex.IsMatch(type, @"int|bit", RegexOptions.IgnoreCase) ? "INTEGER"
                    : Regex.IsMatch(type, @"char|text|xml", RegexOptions.IgnoreCase) ? "TEXT"
                    : Regex.IsMatch(type, @"float|real", RegexOptions.IgnoreCase) ? "REAL" : "NUMERIC";
                sql = sql.Substring(0, m.Index) + "CAST(" + expr + " AS " + sqliteType + ")" + sql.Substring(close + 1);
                m = Regex.Match(sql, @"\bCONVERT\s*\(\s*(\w+(?:\s*\([\d\s,]+\))?)\s*,", RegexOptions.IgnoreCase);
            }
            return sql;
        }

        /// <summary>SELECT TOP (n) ... becomes SELECT ... LIMIT n, at the end of the statement or of the
        /// parenthesised sub-query that the SELECT opens.</summary>
        private static string TopToLimit(string sql)
        {
            var m = Regex.Match(sql, @"\bSELECT\s+TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))\s*", RegexOptions.IgnoreCase);
            while (m.Success)
            {
                string n = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
                int open = sql.LastIndexOf('(', m.Index);
                int end = sql.Length;
                if (open >= 0 && sql.Substring(open + 1, m.Index - open - 1).Trim().Length == 0)
                    end = MatchingParen(sql, open);
                string body = sql.Substring(m.Index + m.Length, end - m.Index - m.Length);
                sql = sql.Substring(0, m.Index) + "SELECT " + body.TrimEnd() + " LIMIT " + n + sql.Substring(end);
                m = Regex.Match(sql, @"\bSELECT\s+TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))\s*", RegexOptions.IgnoreCase);
            }
            return sql;
        }

        public static int MatchingParen(string sql, int open)
        {
            int depth = 0;
            for (int i = open; i < sql.Length; i++)
            {
                if (sql[i] == '(') depth++;
                else if (sql[i] == ')' && --depth == 0) return i;
            }
            throw new FormatException("Unbalanced parentheses in: " + sql);
        }
    }
}
