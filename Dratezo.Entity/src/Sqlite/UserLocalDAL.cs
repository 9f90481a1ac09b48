using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace Dratezo.Entity.Sqlite
{
    /// <summary>
    /// Logins remembered on this computer. An empty password remembers only the e-mail.
    /// </summary>
    public class UserLocalDAL
    {
        /// <summary>
        /// Saving an e-mail again replaces its entry and makes it the newest.
        /// </summary>
        public static void SaveUserInfo(string email, string password)
        {
            using (SqliteConnection db = LocalDb.Open())
            using (SqliteCommand command = db.CreateCommand())
            {
                command.CommandText = "INSERT OR REPLACE INTO UserLocal (Email, Password) VALUES (@email, @password)";
                command.Parameters.AddWithValue("@email", email);
                command.Parameters.AddWithValue("@password", password ?? "");
                command.ExecuteNonQuery();
            }
        }

        public static void DeleteUserInfo(string email)
        {
            using (SqliteConnection db = LocalDb.Open())
            using (SqliteCommand command = db.CreateCommand())
            {
                command.CommandText = "DELETE FROM UserLocal WHERE Email = @email";
                command.Parameters.AddWithValue("@email", email);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// "email,password" for each remembered login, the newest last.
        /// </summary>
        public static List<string> GetEmailList()
        {
            List<string> list = new List<string>();
            using (SqliteConnection db = LocalDb.Open())
            using (SqliteCommand command = db.CreateCommand())
            {
                command.CommandText = "SELECT Email, Password FROM UserLocal ORDER BY rowid";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        list.Add(reader.GetString(0) + "," + reader.GetString(1));
                }
            }
            return list;
        }
    }
}
