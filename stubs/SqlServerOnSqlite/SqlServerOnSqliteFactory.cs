// Stand-in for SQL Server (not the real server): the ADO.NET provider factory that the data layer's
// DbFactory finds through system.data/DbProviderFactories when the DbProvider setting names it.
using System.Data.Common;

namespace SqlServerOnSqlite
{
    public sealed class SqlServerOnSqliteFactory : DbProviderFactory
    {
        public static readonly SqlServerOnSqliteFactory Instance = new SqlServerOnSqliteFactory();

        public override DbConnection CreateConnection() { return new StandInConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(); }
        public override DbParameter CreateParameter() { return new StandInParameter(); }
    }
}
