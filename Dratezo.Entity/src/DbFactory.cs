using System.Configuration;
using System.Data.Common;
namespace Dratezo.Entity
{
    /// <summary>
    /// Every call returns a new context the caller must dispose.
    /// </summary>
    public static class DbFactory
    {
        /// <summary>
        /// Read once when the type is initialised; config changes need a restart.
        /// </summary>
        private static string connectionString = ConfigurationSettings.AppSettings["DbConn"];

        /// <summary>
        /// Optional invariant name of an ADO.NET provider registered under system.data/DbProviderFactories.
        /// When set, the contexts run on that provider's connection; when empty, on SQL Server as before.
        /// </summary>
        private static string providerName = ConfigurationSettings.AppSettings["DbProvider"];

        public static PlanDataContext GetDbContext()
        {
            if (!string.IsNullOrEmpty(providerName))
                return new PlanDataContext(CreateConnection(connectionString));
            return  new PlanDataContext(connectionString);
        }

        public static InsuranceProductDataContext GetInsuranceProductContext()
        {
            // Unlike DbConn, this setting is read again on every call.
            string insuranceConnection = ConfigurationSettings.AppSettings["InsuranceDbConn"];
            if (!string.IsNullOrEmpty(providerName))
                return new InsuranceProductDataContext(CreateConnection(insuranceConnection));
            return new InsuranceProductDataContext(insuranceConnection);
        }

        private static DbConnection CreateConnection(string connection)
        {
            DbConnection dbConnection = DbProviderFactories.GetFactory(providerName).CreateConnection();
            dbConnection.ConnectionString = connection;
            return dbConnection;
        }
    }
}
