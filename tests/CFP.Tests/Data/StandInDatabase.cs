using System;
using System.Configuration;
using System.IO;
using CFP;
using CFP.Data;
using Dratezo.Business;
using Dratezo.Entity;
using SqlServerOnSqlite;
using Xunit;

namespace CFP.Tests.Data
{
    /// <summary>
    /// Fresh databases for one test class: points |DataDirectory| (used by App.config's DbConn and
    /// InsuranceDbConn and by the local SQLite store) at a new folder, where the SQL Server stand-in
    /// makes FinancialPlan and InsuranceProduct from the shipped schema on first use.
    /// Use as IClassFixture&lt;StandInDatabase&gt; on a class in [Collection(StandInDatabase.Collection)].
    /// </summary>
    public sealed class StandInDatabase : IDisposable
    {
        public const string Collection = "StandInDatabase";

        public string Folder { get; }

        public StandInDatabase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "cfp-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder + Path.DirectorySeparatorChar);
        }

        /// <summary>Registers a user the way the program does and returns its id.</summary>
        public Guid NewUser(string email, string password, DateTime expireDate)
        {
            return UserDAL.NewUser(new User { Email = email, Password = password, UserName = email, ExpireDate = expireDate });
        }

        /// <summary>Registers an account as the program does, gives it a term (the log-in dialog refuses it
        /// until then) and logs in through CFP.Data; returns the user's id.</summary>
        public Guid LogIn(string email)
        {
            UserManager.Register(email, email, "pw");
            Execute("DbConn", "UPDATE [dbo].[Users] SET [ExpireDate] = @p0 WHERE [Email] = @p1", new DateTime(2031, 1, 1), email);
            CurrentUserOP.Login(email, "pw", "2.1.30");
            return GlobalDataInstance.Instance.CurrentUser.UserId;
        }

        /// <summary>Registers a user and a client of that user.</summary>
        public Guid NewClient(Guid userId, string name)
        {
            return ClientDAL.NewClient(userId, new Client { ClientName = name, ClientBirth = new DateTime(1975, 5, 1), Gender = true, ClientRetireAge = 60 });
        }

        /// <summary>Runs SQL with @p0, @p1... on the database of the named connection setting (rows the program
        /// has no job to write or read) and returns the first value it selects.</summary>
        public object Execute(string connectionSetting, string sql, params object[] values)
        {
            using (var connection = new StandInConnection(ConfigurationManager.AppSettings[connectionSetting]))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    var p = command.CreateParameter();
                    p.ParameterName = "@p" + i;
                    p.Value = values[i];
                    command.Parameters.Add(p);
                }
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition(StandInDatabase.Collection, DisableParallelization = true)]
    public class StandInDatabaseCollection { }
}
