/*
 * Each member names the CityInsuranceParm rate field that GetInsuranceList reads by reflection.
 */
namespace Dratezo.PlanAlgorithm
{
    public enum SocailInsuranceType
    {
        MyLife,
        MyMedical,
        MyJob,
        MyHouseFund
    }
}
