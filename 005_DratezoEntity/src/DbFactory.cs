using System.Configuration;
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

        public static PlanDataContext GetDbContext()
        {
            return  new PlanDataContext(connectionString);
        }

        public static InsuranceProductDataContext GetInsuranceProductContext()
        {
            // Unlike DbConn, this setting is read again on every call.
            return new InsuranceProductDataContext(ConfigurationSettings.AppSettings["InsuranceDbConn"]);
        }
    }
}
