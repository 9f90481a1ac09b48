using System;
using System.Linq;
using Dratezo.Entity;
using Xunit;

namespace CFP.Tests.Data
{
    [Collection(StandInDatabase.Collection)]
    public class UserDataTests : IClassFixture<StandInDatabase>
    {
        private readonly StandInDatabase db;
        public UserDataTests(StandInDatabase db) { this.db = db; }

        [Fact]
        public void RegisterThenLogIn()
        {
            var expire = new DateTime(2031, 3, 1);
            Guid id = db.NewUser("li@example.com", "pw-1", expire);
            Assert.NotEqual(Guid.Empty, id);
            var user = UserDAL.Login("li@example.com", "pw-1");
            Assert.Equal(id, user.UserId);
            Assert.Equal("li@example.com", user.UserName);
            Assert.Equal(expire, user.ExpireDate);
            Assert.Null(user.PackageAddress);
        }

        [Fact]
        public void AnExistingEmailIsFoundAndAWrongPasswordRefused()
        {
            db.NewUser("wang@example.com", "right", new DateTime(2031, 1, 1));
            Assert.True(UserDAL.IsEmailExist("Wang@Example.com"));
            Assert.False(UserDAL.IsEmailExist("nobody@example.com"));
            Assert.Null(UserDAL.Login("wang@example.com", "wrong"));
        }

        [Fact]
        public void LogMessagesAreKept()
        {
            Guid user = db.NewUser("log@example.com", "pw", new DateTime(2031, 1, 1));
            UserDAL.LogMessage(user, new DateTime(2024, 5, 6, 7, 8, 0), "ERROR", "disk full");
            Assert.Equal("disk full", db.Execute("DbConn", "SELECT [Message] FROM [dbo].[LogMessage] WHERE [UserId] = @p0 AND [LogLevel] = 'ERROR'", user));
        }

        [Fact]
        public void TemplateClientsAndTheDefaultOne()
        {
            Guid user = db.NewUser("templates@example.com", "pw", new DateTime(2031, 1, 1));
            Guid first = db.NewClient(user, "Template A"), second = db.NewClient(user, "Template B");
            db.NewClient(user, "Ordinary");
            // Template clients are made on the server; nothing in the program marks one.
            db.Execute("DbConn", "UPDATE [dbo].[UserClient] SET [TemplateClient] = 1 WHERE [ClientID] IN (@p0, @p1)", first, second);

            Assert.Null(UserDAL.GetDefaultTemplateClient(user));
            UserDAL.SetDefaultTemplateClient(user, first);
            UserDAL.SetDefaultTemplateClient(user, second);
            var templates = UserDAL.GetTemplateClientList(user);
            Assert.Equal(new[] { "Template A", "Template B" }, templates.Select(t => t.ClientName));
            Assert.Equal(new[] { false, true }, templates.Select(t => t.DefaultTemplate));
            Client chosen = UserDAL.GetDefaultTemplateClient(user);
            Assert.Equal(second, chosen.ClientId);
            Assert.Equal(new DateTime(1975, 5, 1), chosen.ClientBirth);
            Assert.Equal("Ordinary", Assert.Single(ClientDAL.GetUserClients(user)).ClientName);
        }

        [Fact]
        public void AnExpiredAccountStillShowsItsExpiryDate()
        {
            db.NewUser("old@example.com", "pw", new DateTime(2001, 1, 1));
            Assert.True(UserDAL.Login("old@example.com", "pw").ExpireDate < DateTime.Now);
        }
    }
}
