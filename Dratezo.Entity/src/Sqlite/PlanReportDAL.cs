using System;
using System.Data;
using System.Globalization;
using Dratezo.Tools.DataDictionary;
using Microsoft.Data.Sqlite;

namespace Dratezo.Entity.Sqlite
{
    /// <summary>
    /// History of the reports made for a client: which pages each had and where its file went.
    /// </summary>
    public class PlanReportDAL
    {
        /// <summary>
        /// CreateDate is stored as text in this format, so values sort in date order. DeleteReport
        /// finds rows by an exact match against the same format, so changing it orphans older rows.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Parallel to Pages: index i pairs a column with a flag, e.g. CoverPage with PlanCharts
        /// and Disclaimer with Disclaimers. Reordering one array without the other swaps the stored
        /// flags.
        /// </summary>
        private static readonly string[] PageColumns = { "CoverPage", "BasicInformation", "AssetEvaluation", "Planning", "Summary", "Disclaimer", "FinancialParam", "CashFlowTable" };

        private static readonly PlanReportPage[] Pages = { PlanReportPage.PlanCharts, PlanReportPage.BasicInformation, PlanReportPage.AssetEvaluation, PlanReportPage.Planning, PlanReportPage.Summary, PlanReportPage.Disclaimers, PlanReportPage.FinancialParam, PlanReportPage.CashFlowTable };

        /// <summary>
        /// The user's reports of the client, newest first, in one table: UserId, ClientId, CreateDate,
        /// the eight page flags, FilePath.
        /// </summary>
        public static DataSet GetReportList(Guid userId, Guid clientId)
        {
            DataTable table = new DataTable("PlanReport");
            table.Columns.Add("UserId", typeof(Guid));
            table.Columns.Add("ClientId", typeof(Guid));
            table.Columns.Add("CreateDate", typeof(DateTime));
            foreach (string column in PageColumns)
                table.Columns.Add(column, typeof(bool));
            table.Columns.Add("FilePath", typeof(string));
            using (SqliteConnection db = LocalDb.Open())
            using (SqliteCommand command = db.CreateCommand())
            {
                // rowid breaks ties between reports saved within the same second, so the newest
                // stays first.
                command.CommandText = "SELECT UserId, ClientId, CreateDate, " + string.Join(", ", PageColumns) + ", FilePath FROM PlanReport " +
                                      "WHERE UserId = @userId AND ClientId = @clientId ORDER BY CreateDate DESC, rowid DESC";
                command.Parameters.AddWithValue("@userId", userId.ToString());
                command.Parameters.AddWithValue("@clientId", clientId.ToString());
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DataRow row = table.NewRow();
                        // Ids are written as Guid text by SaveReport, so they are parsed back
                        // here. A malformed value throws and ends the read.
                        row[0] = new Guid(reader.GetString(0));
                        row[1] = new Guid(reader.GetString(1));
                        row[2] = DateTime.ParseExact(reader.GetString(2), DateFormat, CultureInfo.InvariantCulture);
                        for (int i = 0; i < PageColumns.Length; i++)
                            row[3 + i] = reader.GetInt64(3 + i) != 0;
                        // 3 + 8 flags puts FilePath at index 11. It may be null, because
                        // SaveReport stores a null path as NULL.
                        row[11] = reader.IsDBNull(11) ? (object)DBNull.Value : reader.GetString(11);
                        table.Rows.Add(row);
                    }
                }
            }
            DataSet set = new DataSet();
            set.Tables.Add(table);
            return set;
        }

        /// <summary>
        /// The time is kept to the second, the precision the report list shows and DeleteReport is given back.
        /// </summary>
        public static void SaveReport(Guid userId, Guid clientId, PlanReportPage pages, string filePath)
        {
            using (SqliteConnection db = LocalDb.Open())
            using (SqliteCommand command = db.CreateCommand())
            {
                command.CommandText = "INSERT INTO PlanReport (UserId, ClientId, CreateDate, " + string.Join(", ", PageColumns) + ", FilePath) " +
                                      "VALUES (@userId, @clientId, @createDate, @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @filePath)";
                command.Parameters.AddWithValue("@userId", userId.ToString());
                command.Parameters.AddWithValue("@clientId", clientId.ToString());
                // Local time, cut to the second. Two saves in one second get the same CreateDate.
                command.Parameters.AddWithValue("@createDate", DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
                for (int i = 0; i < Pages.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, (pages & Pages[i]) != 0 ? 1 : 0);
                command.Parameters.AddWithValue("@filePath", (object)filePath ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes every report of the client with that CreateDate, whatever the user. Sub-second
        /// parts of createDate are dropped by the format, so a value from GetReportList matches.
        /// </summary>
        public static void DeleteReport(Guid clientId, DateTime createDate)
        {
            using (SqliteConnection db = LocalDb.Open())
            using (SqliteCommand command = db.CreateCommand())
            {
                command.CommandText = "DELETE FROM PlanReport WHERE ClientId = @clientId AND CreateDate = @createDate";
                command.Parameters.AddWithValue("@clientId", clientId.ToString());
                command.Parameters.AddWithValue("@createDate", createDate.ToString(DateFormat, CultureInfo.InvariantCulture));
                command.ExecuteNonQuery();
            }
        }
    }
}
