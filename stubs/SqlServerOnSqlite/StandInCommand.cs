// Stand-in for SQL Server (not the real server): a DbCommand that hands its T-SQL text to TSqlRunner
// and gives back the output parameters and the result sets it made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace SqlServerOnSqlite
{
    public sealed class StandInCommand : DbCommand
    {
        private readonly StandInParameterCollection parameters = new StandInParameterCollection();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// Ignored: the text always runs as a batch, where SqlCommand with StoredProcedure calls
        /// the named procedure.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Both do nothing, where SqlCommand.Cancel tries to stop a running command and Prepare
        /// readies it on the server.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new StandInParameter(); }

        /// <summary>The batch's variable for a parameter: its name with the leading @.</summary>
        private static string VariableName(StandInParameter p)
        {
            return p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName;
        }

        private TSqlRunner Run()
        {
            var connection = (StandInConnection)DbConnection;
            var variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (StandInParameter p in parameters)
                variables[VariableName(p)] = p.Value;
            var runner = new TSqlRunner(connection);
            runner.ExecuteBatch(CommandText, variables);
            foreach (StandInParameter p in parameters)
            {
                if (p.Direction == ParameterDirection.Input) continue;
                object value;
                variables.TryGetValue(VariableName(p), out value);
                p.Value = TSqlTypes.ToClr(value, p.TypeName);
            }
            return runner;
        }

        public override int ExecuteNonQuery() { return Run().RowsAffected; }

        public override object ExecuteScalar()
        {
            var runner = Run();
            // This skips empty result sets; SqlCommand.ExecuteScalar reads only the first and
            // gives null when it has no row.
            var first = runner.Results.FirstOrDefault(r => r.Rows.Count > 0);
            return first == null ? null : first.Rows[0][0];
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var runner = Run();
            return new StandInDataReader(runner.Results, runner.RowsAffected);
        }
    }

    public sealed class StandInParameter : DbParameter
    {
        private SqlDbType? sqlDbType;

        public override DbType DbType { get; set; }
        /// <summary>LINQ to SQL sets this by name when a provider's parameter has it; it tells the type of an output value.</summary>
        public SqlDbType SqlDbType { get { return sqlDbType ?? SqlDbType.Variant; } set { sqlDbType = value; } }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; sqlDbType = null; }

        internal string TypeName
        {
            get { return sqlDbType.HasValue ? sqlDbType.Value.ToString() : DbType.ToString(); }
        }
    }

    public sealed class StandInParameterCollection : DbParameterCollection
    {
        private readonly List<StandInParameter> items = new List<StandInParameter>();

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }

        public override int Add(object value) { items.Add((StandInParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((StandInParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((StandInParameter)value); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { items.Insert(index, (StandInParameter)value); }
        public override void Remove(object value) { items.Remove((StandInParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (StandInParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (StandInParameter)value; }
    }
}
