// Stand-in for SQL Server (not the real server): a DbConnection over a SQLite file. On the first open
// of an empty file it creates the tables and default rows from the shipped T-SQL schema named by the
// "Schema" keyword of the connection string; the schema's procedures are run by TSqlRunner.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;

namespace SqlServerOnSqlite
{
    public sealed class StandInConnection : DbConnection
    {
        private string connectionString = "";
        private SqliteConnection inner;
        internal TSqlSchema Schema;
        internal SqliteTransaction CurrentTransaction;

        static StandInConnection() { Dratezo.Entity.Sqlite.SqliteNative.Init(); }

        public StandInConnection() { }

        public StandInConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary>SQLite keywords plus "Schema=path of the T-SQL file" (relative paths start at the program's folder).</summary>
        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? "";
                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                Schema = null;
                if (builder.ContainsKey("Schema"))
                {
                    string path = (string)builder["Schema"];
                    if (!Path.IsPathRooted(path))
                        path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
                    Schema = TSqlSchema.Load(path);
                    builder.Remove("Schema");
                }
                // |DataDirectory| is resolved here, so pooled connections of another folder are never reused.
                string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                inner = new SqliteConnection(builder.ConnectionString.Replace("|DataDirectory|", dataDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar));
            }
        }

        internal SqliteConnection Inner { get { return inner; } }

        public override string Database { get { return inner == null ? "" : inner.Database; } }
        public override string DataSource { get { return inner == null ? "" : inner.DataSource; } }
        // LINQ to SQL picks its SQL Server 2008 dialect from this version.
        public override string ServerVersion { get { return "10.00.1600"; } }
        public override ConnectionState State { get { return inner == null ? ConnectionState.Closed : inner.State; } }

        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException("ChangeDatabase"); }

        public override void Open()
        {
            inner.Open();
            if (Schema != null)
            {
                using (var check = inner.CreateCommand())
                {
                    check.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table'";
                    if (Convert.ToInt64(check.ExecuteScalar()) == 0)
                        Schema.Create(this);
                }
            }
        }

        public override void Close()
        {
            CurrentTransaction = null;
            if (inner != null) inner.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // SQLite transactions are serializable; every level asked for is served by that one.
            CurrentTransaction = inner.BeginTransaction();
            return new StandInTransaction(this, CurrentTransaction, isolationLevel);
        }

        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && inner != null) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;
        private readonly SqliteTransaction inner;
        private readonly IsolationLevel level;

        internal StandInTransaction(StandInConnection connection, SqliteTransaction inner, IsolationLevel level)
        {
            this.connection = connection; this.inner = inner; this.level = level;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return level; } }

        public override void Commit() { inner.Commit(); connection.CurrentTransaction = null; }
        public override void Rollback() { inner.Rollback(); connection.CurrentTransaction = null; }
    }
}
