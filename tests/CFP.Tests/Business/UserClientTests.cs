using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using CFP.Data;
using CFP.Tests.Data;
using Dratezo.Business;
using Dratezo.Entity;
using Dratezo.FOF.Log;
using SqlServerOnSqlite;
using Xunit;

namespace CFP.Tests.Business
{
    /// <summary>
    /// Log-in, registration, the client list and the error log, through CFP.Data and
    /// Dratezo.Business as the program calls them, on the SQL Server stand-in.
    /// </summary>
    [Collection(StandInDatabase.Collection)]
    public class UserClientTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase db;
        public UserClientTests(StandInDatabase db) { this.db = db; }

        [Fact]
        public void LogInARegisteredUserAndReadThePackageAddress()
        {
            // Register returns 0 for a new account and 1 when the email is already registered.
            Assert.Equal(0, UserManager.Register("张三", "zhang@example.com", "pw-1"));
            db.Execute("DbConn", "INSERT INTO [dbo].[UpdatePackage] ([PackageAddress], [Description]) VALUES (@p0, @p1)",
                "http://127.0.0.1/cfp-2.1.31.zip", "修复若干问题");

            CurrentUserOP.Login("zhang@example.com", "pw-1", "2.1.30");
            sp_UserLoginResult user = GlobalDataInstance.Instance.CurrentUser;

            // Login sets one object as the current user in both places.
            Assert.Same(user, UserManager.CurrentUser);
            Assert.Equal("张三", user.UserName);
            Assert.Equal("http://127.0.0.1/cfp-2.1.31.zip", user.PackageAddress);
            Assert.Equal("修复若干问题", user.Description);
            // A new account has no term yet: the login dialog's expiry check refuses it.
            Assert.True(user.ExpireDate < DateTime.Now);

            // The updater reports the package installed; it is not offered again.
            UserManager.SetUpdateSuccess(user.UserId, user.PackageAddress);
            // Once the update is reported as installed, a later login carries no package address.
            Assert.Null(UserManager.Login("zhang@example.com", "pw-1", "2.1.31").PackageAddress);
        }

        [Fact]
        public void RegisterTwiceWithOneEmailAndAWrongPassword()
        {
            Assert.Equal(0, UserManager.Register("王五", "wang@example.com", "pw"));
            Assert.Equal(1, UserManager.Register("王五五", "wang@example.com", "other"));
            // The second registration left the first account's name in place.
            Assert.Equal("王五", UserManager.Login("wang@example.com", "pw", "").UserName);

            // A wrong password returns null and leaves no current user.
            Assert.Null(UserManager.Login("wang@example.com", "other", ""));
            Assert.Null(UserManager.CurrentUser);
        }

        [Fact]
        public void ListCreateOpenSaveAndDeleteAClient()
        {
            Guid userId = db.LogIn("advisor@example.com");
            ClientListOP.LoadClientList();
            var client = new Client { ClientName = "李四", ClientBirth = new DateTime(1978, 3, 1), Gender = true, ClientRetireAge = 60 };

            Assert.True(ClientListOP.CreateClient(client));
            Guid id = client.ClientId;
            Assert.Contains(GlobalDataInstance.Instance.ClientList, c => c.ClientId == id && c.ClientName == "李四");
            // Creating a client also makes it the current one.
            Assert.Same(client, ClientData.Get().ClientInfo);

            // Clears the current client, so the next read must come from the database.
            ClientData.PrepareToNewClient();
            Assert.Null(ClientData.Get().ClientInfo);
            Client opened = ClientListOP.GetClient(id);
            Assert.Equal("李四", opened.ClientName);
            // GetClient made the opened client current, and it has no spouse yet.
            Assert.False(ClientManager.HasSponse());
            db.Execute("DbConn", "UPDATE [dbo].[Users] SET [CityId] = 21 WHERE [UserId] = @p0", userId);
            // CityId is read from the user's row at call time, so the later update shows.
            Assert.Equal(21, ClientData.Get().CityId);

            // A spouse name and birth date are enough for HasSponse.
            opened.SponseName = "赵六";
            opened.SponseBirth = new DateTime(1980, 6, 1);
            Assert.True(ClientListOP.UpdateClient(opened));
            Assert.Equal("赵六", ClientListOP.GetClient(id).SponseName);
            Assert.True(ClientManager.HasSponse());

            // Deleting removes the client from the list and clears it as the current one.
            Assert.True(ClientListOP.DeleteClient(new List<Guid> { id }));
            Assert.DoesNotContain(GlobalDataInstance.Instance.ClientList, c => c.ClientId == id);
            Assert.Null(ClientData.Get().ClientInfo);
        }

        [Fact]
        public void ARegisteredUserListsSetsAndEditsItsPresetTemplates()
        {
            Guid userId = db.LogIn("template@example.com");
            List<sp_GetTemplateClientResult> templates = ClientListOP.GetTemplateClientList(userId);

            // 预置模版 as registered, 有子女 the default that the start opens; none is in the client list.
            Assert.Equal(new[] { "单身", "双份", "有子女" }, templates.Select(t => t.ClientName));
            Assert.Equal(new[] { false, false, true }, templates.Select(t => t.DefaultTemplate));
            // Templates are kept out of the user's client list.
            Assert.Empty(ClientManager.GetUserClient(userId));
            // Opening the default template makes it the current client, which HasSponse reads.
            Assert.Equal("有子女", ClientListOP.GetDefaultTemplateClient(userId).ClientName);
            Assert.True(ClientManager.HasSponse());
            // the insurance screen reads the spouse's cover held as a number
            Assert.Equal(0m, ClientData.Get().ClientInfo.SponseInsureAmount);

            // The UserTemplate tab's default and 编辑: the single one has no spouse.
            ClientListOP.SetDefaultTemplateClient(userId, templates[0].ClientID);
            Client single = ClientListOP.GetDefaultTemplateClient(userId);
            Assert.Equal("单身", single.ClientName);
            Assert.False(ClientManager.HasSponse());
            single.ClientRetireAge = 55;
            Assert.True(ClientListOP.UpdateClient(single));
            Assert.Equal(55, ClientListOP.GetClient(single.ClientId).ClientRetireAge);
            // Setting a default clears the previous one: only one is default at a time.
            Assert.Equal(new[] { true, false, false }, ClientListOP.GetTemplateClientList(userId).Select(t => t.DefaultTemplate));
        }

        [Fact]
        public void AnErrorLoggedThroughLoggerReachesTheLogTable()
        {
            Guid userId = db.LogIn("logger@example.com");
            // Must run before GetLogger so errors reach the log table.
            Logger.InitialLog();

            try { throw new Exception("磁盘已满"); }
            catch (Exception ex) { Logger.GetLogger().Error(ex); }
            Logger.GetLogger().Error("计算失败");
            Logger.GetLogger().Info("不记录");

            // An exception is logged as its message, a newline, then further detail.
            Assert.StartsWith("磁盘已满\n", LogMessage(userId, "磁盘已满%"));
            Assert.Equal("计算失败", LogMessage(userId, "计算失败"));
            // Below the Error threshold nothing is written.
            Assert.Equal(2, Convert.ToInt32(db.Execute("DbConn", "SELECT COUNT(*) FROM [dbo].[LogMessage] WHERE [UserId] = @p0", userId)));
        }

        private static string LogMessage(Guid userId, string like)
        {
            using (var connection = new StandInConnection(ConfigurationManager.AppSettings["DbConn"]))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                // Reads the table directly, matching only ERROR rows, with LIKE for the
                // exception's message.
                command.CommandText = "SELECT [Message] FROM [dbo].[LogMessage] WHERE [UserId] = @p0 AND [LogLevel] = 'ERROR' AND [Message] LIKE @p1";
                var p0 = command.CreateParameter(); p0.ParameterName = "@p0"; p0.Value = userId; command.Parameters.Add(p0);
                var p1 = command.CreateParameter(); p1.ParameterName = "@p1"; p1.Value = like; command.Parameters.Add(p1);
                return command.ExecuteScalar() as string;
            }
        }
    }
}
