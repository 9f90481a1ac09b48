/*
 * Holds employee and employer contribution rates as fractions of salary and sums them for each
 * side.
 */
namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 五险一金 参数配置类
    /// </summary>
    internal class CityInsuranceParm
    {
          public double MyLife = 0.08;
        public double CompanyLife = 0.22;
        public double MyMedical = 0.02;
        public double CompanyMedical = 0.12;
        public double MyJob = 0.01;
        public double CompanyJob = 0.02;
        public double MyHouseFund = 0.07;
        public double CompanyHouseFund = 0.07;
        public double CompanyWorkInjure = 0.005;
        public double CompanyFertility = 0.005;


      /// <summary>
      /// Adds the employee pension, medical, job and housing-fund rates, so the defaults give
      /// 0.08+0.02+0.01+0.07 = 0.18.
      /// </summary>
      public double MySocialSum
        {
            get
            {
                return MyLife + MyMedical + MyJob + MyHouseFund;
            }

        }
      /// <summary>
      /// Leaves out the work-injury and fertility rates, so the defaults give 0.22+0.12+0.02+0.07 =
      /// 0.43.
      /// </summary>
      public double CompanySocialSum
      {
          get {
              return CompanyLife + CompanyMedical+CompanyJob+CompanyHouseFund;
          }
      }
    }
}
