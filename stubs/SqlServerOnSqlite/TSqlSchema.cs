// Stand-in for SQL Server (not the real server): reads a shipped T-SQL schema file (batches split by GO):
// its CREATE TABLE statements become SQLite tables, its INSERTs default rows, and its CREATE PROCEDURE
// bodies are kept for TSqlRunner to carry out when a command EXECs them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerOnSqlite
{
    internal sealed class TSqlProcedure
    {
        public string Name;
        public List<TSqlFormal> Formals = new List<TSqlFormal>();
        public string Body;
    }

    internal sealed class TSqlFormal
    {
        public string Name;
        public string Type;
        public bool IsOutput;
    }

    internal sealed class TSqlSchema
    {
        private static readonly ConcurrentDictionary<string, TSqlSchema> cache = new ConcurrentDictionary<string, TSqlSchema>(StringComparer.Ordinal);

        public readonly List<string> TableAndRowBatches = new List<string>();
        public readonly Dictionary<string, TSqlProcedure> Procedures = new Dictionary<string, TSqlProcedure>(StringComparer.OrdinalIgnoreCase);

        public static TSqlSchema Load(string path)
        {
            return cache.GetOrAdd(Path.GetFullPath(path), p => Parse(File.ReadAllText(p)));
        }

        private static TSqlSchema Parse(string text)
        {
            var schema = new TSqlSchema();
            foreach (string rawBatch in Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                string batch = TSqlText.StripComments(rawBatch).Trim();
                if (batch.Length == 0 || Regex.IsMatch(batch, @"^(CREATE\s+DATABASE|USE)\b", RegexOptions.IgnoreCase)) continue;
                var proc = Regex.Match(batch, @"^CREATE\s+PROC(?:EDURE)?\s+(\S+)(.*?)^\s*AS\s*$(.*)$",
                    RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Multiline);
                if (proc.Success)
                {
                    var p = new TSqlProcedure { Name = TSqlText.ObjectName(proc.Groups[1].Value), Body = proc.Groups[3].Value };
                    foreach (string formal in TSqlText.SplitTopLevel(proc.Groups[2].Value, ','))
                    {
                        var f = Regex.Match(formal.Trim(), @"^(@\w+)\s+(.+?)(\s+OUT(?:PUT)?)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        if (f.Success)
                            p.Formals.Add(new TSqlFormal { Name = f.Groups[1].Value, Type = f.Groups[2].Value.Trim(), IsOutput = f.Groups[3].Success });
                    }
                    schema.Procedures[p.Name] = p;
                }
                else
                {
                    schema.TableAndRowBatches.Add(batch);
                }
            }
            return schema;
        }

        /// <summary>Makes the tables and default rows in an empty SQLite file, in one transaction.</summary>
        public void Create(StandInConnection connection)
        {
            using (var tx = connection.Inner.BeginTransaction())
            {
                connection.CurrentTransaction = tx;
                try
                {
                    var runner = new TSqlRunner(connection);
                    foreach (string batch in TableAndRowBatches)
                        foreach (string statement in TSqlText.SplitStatements(batch))
                        {
                            if (Regex.IsMatch(statement, @"^\s*CREATE\s+TABLE", RegexOptions.IgnoreCase))
                                runner.ExecuteSqlite(TableToSqlite(statement));
                            else
                                runner.ExecuteBatch(statement, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
                        }
                    tx.Commit();
                }
                finally
                {
                    connection.CurrentTransaction = null;
                }
            }
        }

        /// <summary>CREATE TABLE in T-SQL to SQLite: identity keys become INTEGER PRIMARY KEY AUTOINCREMENT,
        /// NEWID()/GETDATE() defaults their SQLite forms, text columns compare without case as SQL Server's
        /// default collation does, and decimals keep their digits as text.</summary>
        internal static string TableToSqlite(string sql)
        {
            sql = TSqlText.StripDbo(sql);
            var identities = new List<string>();
            // Seed and increment are dropped: keys start at 1 and step by 1 whatever
            // IDENTITY(seed, increment) says.
            sql = Regex.Replace(sql, @"(\[\w+\])\s+int\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", m =>
            {
                identities.Add(m.Groups[1].Value);
                return m.Groups[1].Value + " INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL";
            }, RegexOptions.IgnoreCase);
            foreach (string column in identities)
                sql = Regex.Replace(sql, @",\s*CONSTRAINT\s+\[?\w+\]?\s+PRIMARY\s+KEY\s*\(\s*" + Regex.Escape(column) + @"\s*\)", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bNEWID\(\)", "(randomblob(16))", RegexOptions.IgnoreCase);
            // datetime() stores text to the second, where SQL Server's datetime keeps fractions of
            // a second.
            sql = Regex.Replace(sql, @"\bGETDATE\(\)", "(datetime('now','localtime'))", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(n?varchar|n?char)\s*\(\s*max\s*\)", "$1", RegexOptions.IgnoreCase);
            // SQLite's NOCASE folds only ASCII letters, whereas SQL Server's case-insensitive
            // collations also match other letters regardless of case.
            sql = Regex.Replace(sql, @"\b(n?varchar|n?char)(\s*\(\s*\d+\s*\))?(?=[\s,])", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(decimal|numeric|money)\b", "decimaltext", RegexOptions.IgnoreCase);
            return sql;
        }
    }
}
