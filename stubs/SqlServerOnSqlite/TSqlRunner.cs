// Stand-in for SQL Server (not the real server): carries out a T-SQL batch on SQLite, statement by
// statement: variables (DECLARE, SET @v =, SELECT @v = ...), table variables with INSERT ... OUTPUT
// INSERTED ... INTO, SET NOCOUNT, and EXEC of a procedure whose body comes from the shipped
// schema (its OUTPUT parameters and RETURN value go back to the caller). Every other statement is
// rewritten to SQLite's dialect and run with the batch's variables as parameters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerOnSqlite
{
    internal sealed class TSqlRunner
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private readonly StandInConnection connection;
        private readonly Dictionary<string, string> tableVariables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public readonly List<ResultSet> Results = new List<ResultSet>();
        public int RowsAffected = -1;

        public TSqlRunner(StandInConnection connection) { this.connection = connection; }

        public void ExecuteBatch(string batch, Dictionary<string, object> variables)
        {
            try
            {
                foreach (string statement in TSqlText.SplitStatements(TSqlText.StripComments(batch)))
                    Execute(statement, variables);
            }
            finally
            {
                foreach (string table in tableVariables.Values) ExecuteSqlite("DROP TABLE IF EXISTS temp." + table);
                tableVariables.Clear();
            }
        }

        private void Execute(string statement, Dictionary<string, object> variables)
        {
            var literals = new List<string>();
            string sql = TSqlText.Mask(statement, literals).Trim();
            Match m;
            // NOCOUNT is ignored, so counts are still summed; with NOCOUNT ON, SQL Server reports
            // no counts.
            if (Regex.IsMatch(sql, @"^SET\s+NOCOUNT\b", Options)) return;
            if ((m = Regex.Match(sql, @"^DECLARE\s+(@\w+)\s+TABLE\s*\((.*)\)$", Options)).Success)
            {
                string table = "tv_" + m.Groups[1].Value.Substring(1) + "_" + Guid.NewGuid().ToString("N");
                ExecuteSqlite("CREATE TEMP TABLE " + table + " (" + TSqlText.Unmask(m.Groups[2].Value, literals) + ")");
                tableVariables[m.Groups[1].Value] = table;
                return;
            }
            if ((m = Regex.Match(sql, @"^DECLARE\s+(.*)$", Options)).Success)
            {
                foreach (string declaration in TSqlText.SplitTopLevel(m.Groups[1].Value, ','))
                {
                    var d = Regex.Match(declaration.Trim(), @"^(@\w+)\s+(?:AS\s+)?(\w+(?:\s*\([^)]*\))?)\s*(?:=\s*(.*))?$", Options);
                    variables[d.Groups[1].Value] = d.Groups[3].Success
                        ? TSqlTypes.ToClr(Scalar("SELECT " + d.Groups[3].Value, literals, variables), d.Groups[2].Value) : null;
                }
                return;
            }
            if ((m = Regex.Match(sql, @"^SET\s+(@\w+)\s*=\s*(.*)$", Options)).Success)
            {
                variables[m.Groups[1].Value] = Scalar("SELECT " + m.Groups[2].Value, literals, variables);
                return;
            }
            if ((m = Regex.Match(sql, @"^SELECT\s+((?:TOP\s*(?:\(\s*\d+\s*\)|\d+)\s+)?)(@\w+\s*=.*)$", Options)).Success)
            {
                SelectAssign(m.Groups[1].Value, m.Groups[2].Value, literals, variables);
                return;
            }
            if ((m = Regex.Match(sql, @"^EXEC(?:UTE)?\s+(?:(@\w+)\s*=\s*)?([\w.\[\]]+)\s*(.*)$", Options)).Success)
            {
                Call(m, literals, variables);
                return;
            }
            if ((m = Regex.Match(sql, @"^(INSERT\s+INTO\s+([\w.\[\]]+)\s*\(.*?\))\s*OUTPUT\s+(.*?)\s+INTO\s+(@\w+)\s+((?:VALUES|SELECT)\b.*)$", Options)).Success)
            {
                Run(m.Groups[1].Value + " " + m.Groups[5].Value, literals, variables);
                string columns = Regex.Replace(m.Groups[3].Value, @"\bINSERTED\.", "", RegexOptions.IgnoreCase);
                // Only the last inserted row reaches the table variable; SQL Server's OUTPUT INTO
                // adds one row for each inserted row.
                ExecuteSqlite("INSERT INTO temp." + tableVariables[m.Groups[4].Value] + " SELECT " + columns + " FROM "
                    + TSqlText.StripDbo(m.Groups[2].Value) + " WHERE rowid = last_insert_rowid()");
                return;
            }
            Run(sql, literals, variables);
        }

        /// <summary>SELECT [TOP n] @a = x, @b = y FROM ...: the last row's values go to the variables.</summary>
        private void SelectAssign(string top, string rest, List<string> literals, Dictionary<string, object> variables)
        {
            var from = Regex.Match(rest, @"\bFROM\b", RegexOptions.IgnoreCase);
            string list = from.Success ? rest.Substring(0, from.Index) : rest;
            string tail = from.Success ? rest.Substring(from.Index) : "";
            var names = new List<string>();
            var expressions = new List<string>();
            foreach (string item in TSqlText.SplitTopLevel(list, ','))
            {
                var a = Regex.Match(item.Trim(), @"^(@\w+)\s*=\s*(.*)$", Options);
                names.Add(a.Groups[1].Value);
                expressions.Add(a.Groups[2].Value);
            }
            var results = Query("SELECT " + top + string.Join(", ", expressions) + " " + tail, literals, variables);
            if (results.Rows.Count > 0)
            {
                var last = results.Rows[results.Rows.Count - 1];
                for (int i = 0; i < names.Count; i++) variables[names[i]] = last[i] is DBNull ? null : last[i];
            }
        }

        private object Scalar(string select, List<string> literals, Dictionary<string, object> variables)
        {
            var rs = Query(select, literals, variables);
            return rs.Rows.Count == 0 || rs.Rows[0][0] is DBNull ? null : rs.Rows[0][0];
        }

        /// <summary>EXEC [@rv =] procedure @formal = @actual [OUTPUT], ... with the body from the schema.</summary>
        private void Call(Match m, List<string> literals, Dictionary<string, object> variables)
        {
            string name = TSqlText.ObjectName(m.Groups[2].Value);
            TSqlProcedure procedure;
            if (connection.Schema == null || !connection.Schema.Procedures.TryGetValue(name, out procedure))
                throw new SqliteException("Could not find stored procedure '" + name + "'.", 2812);
            var scope = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var outputs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var args = m.Groups[3].Value.Trim().Length == 0 ? new List<string>() : TSqlText.SplitTopLevel(m.Groups[3].Value, ',');
            for (int i = 0; i < args.Count; i++)
            {
                var a = Regex.Match(args[i].Trim(), @"^(?:(@\w+)\s*=\s*)?(.*?)(\s+OUT(?:PUT)?)?$", Options);
                TSqlFormal formal = a.Groups[1].Success
                    ? procedure.Formals.FirstOrDefault(f => string.Equals(f.Name, a.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                    : (i < procedure.Formals.Count ? procedure.Formals[i] : null);
                if (formal == null)
                    throw new SqliteException(name + " has no parameter " + (a.Groups[1].Success ? a.Groups[1].Value : "#" + (i + 1)) + ".", 8145);
                string actual = a.Groups[2].Value.Trim();
                object value = actual.StartsWith("@") ? Lookup(variables, actual) : Scalar("SELECT " + actual, literals, variables);
                scope[formal.Name] = value == null ? null : TSqlTypes.ToClr(value, formal.Type);
                if (a.Groups[3].Success && formal.IsOutput) outputs[formal.Name] = actual;
            }
            // Unsupplied parameters become NULL; SQL Server would use the declared default or
            // raise an error when there is none.
            foreach (var formal in procedure.Formals)
                if (!scope.ContainsKey(formal.Name)) scope[formal.Name] = null;
            var body = new TSqlRunner(connection);
            body.ExecuteBatch(procedure.Body, scope);
            // Rows the body changes are not added to RowsAffected, unlike SQL Server, which counts
            // them unless NOCOUNT is on.
            Results.AddRange(body.Results);
            foreach (var output in outputs)
            {
                object value = scope[output.Key];
                var formal = procedure.Formals.First(f => string.Equals(f.Name, output.Key, StringComparison.OrdinalIgnoreCase));
                variables[output.Value] = value == null ? null : TSqlTypes.ToClr(value, formal.Type);
            }
            // The procedures end without RETURN, so their status is 0.
            if (m.Groups[1].Success) variables[m.Groups[1].Value] = 0;
        }

        private static object Lookup(Dictionary<string, object> variables, string name)
        {
            object value;
            if (!variables.TryGetValue(name, out value))
                throw new SqliteException("Must declare the scalar variable \"" + name + "\".", 137);
            return value is DBNull ? null : value;
        }

        /// <summary>Runs one statement in SQLite's dialect; rows it returns become a result set of the batch.</summary>
        private void Run(string maskedSql, List<string> literals, Dictionary<string, object> variables)
        {
            var rs = Query(maskedSql, literals, variables);
            if (rs.Names.Length > 0) Results.Add(rs);
        }

        private ResultSet Query(string maskedSql, List<string> literals, Dictionary<string, object> variables)
        {
            string sql = TSqlText.ToSqlite(maskedSql);
            foreach (var tv in tableVariables)
                sql = Regex.Replace(sql, Regex.Escape(tv.Key) + @"\b", "temp." + tv.Value, RegexOptions.IgnoreCase);
            sql = TSqlText.Unmask(sql, literals);
            using (var command = connection.Inner.CreateCommand())
            {
                command.Transaction = connection.CurrentTransaction;
                command.CommandText = sql;
                foreach (Match p in Regex.Matches(TSqlText.Mask(sql, new List<string>()), @"(?<![\w@])@\w+"))
                    if (!command.Parameters.Contains(p.Value))
                        command.Parameters.AddWithValue(p.Value, TSqlTypes.ToSqlite(Lookup(variables, p.Value)));
                using (var reader = command.ExecuteReader())
                {
                    var rs = new ResultSet { Names = new string[reader.FieldCount] };
                    for (int i = 0; i < reader.FieldCount; i++) rs.Names[i] = reader.GetName(i);
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rs.Rows.Add(row);
                    }
                    if (reader.RecordsAffected >= 0)
                        RowsAffected = (RowsAffected < 0 ? 0 : RowsAffected) + reader.RecordsAffected;
                    return rs;
                }
            }
        }

        public void ExecuteSqlite(string sql)
        {
            using (var command = connection.Inner.CreateCommand())
            {
                command.Transaction = connection.CurrentTransaction;
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
