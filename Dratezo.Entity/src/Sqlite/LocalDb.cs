using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace Dratezo.Entity.Sqlite
{
    /// <summary>
    /// The program's own SQLite file (report history and remembered logins), in the folder that the
    /// AppDomain's DataDirectory names, else in the user's local application data; the file and its
    /// tables are made on first use.
    /// </summary>
    internal static class LocalDb
    {
        static LocalDb()
        {
            SqliteNative.Init();
        }

        public static SqliteConnection Open()
        {
            string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CFP");
            Directory.CreateDirectory(folder);
            SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "CFPLocal.db") + ";Pooling=False");
            connection.Open();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText =
                    "CREATE TABLE IF NOT EXISTS PlanReport (UserId TEXT NOT NULL, ClientId TEXT NOT NULL, CreateDate TEXT NOT NULL, " +
                    "CoverPage INTEGER NOT NULL, BasicInformation INTEGER NOT NULL, AssetEvaluation INTEGER NOT NULL, Planning INTEGER NOT NULL, " +
                    "Summary INTEGER NOT NULL, Disclaimer INTEGER NOT NULL, FinancialParam INTEGER NOT NULL, CashFlowTable INTEGER NOT NULL, FilePath TEXT);" +
                    "CREATE TABLE IF NOT EXISTS UserLocal (Email TEXT NOT NULL PRIMARY KEY COLLATE NOCASE, Password TEXT);";
                command.ExecuteNonQuery();
            }
            return connection;
        }
    }
}
