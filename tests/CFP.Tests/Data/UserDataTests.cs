using System;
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
            Assert.True(UserDAL.IsEmailExist("wang@example.com"));
            Assert.False(UserDAL.IsEmailExist("nobody@example.com"));
            Assert.Null(UserDAL.Login("wang@example.com", "wrong"));
        }

        [Fact]
        public void AnExpiredAccountStillShowsItsExpiryDate()
        {
            db.NewUser("old@example.com", "pw", new DateTime(2001, 1, 1));
            Assert.True(UserDAL.Login("old@example.com", "pw").ExpireDate < DateTime.Now);
        }
    }
}
