/*
 * Plain holder of a city id and a Chinese flag, true by default.
 */
namespace Dratezo.PlanAlgorithm
{
    public class PersonInfo
    {
        public int CityId;
        public bool Chinese = true;
    }
}
