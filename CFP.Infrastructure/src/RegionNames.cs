/*
 * Keeps the main region's name in one shared constant.
 */
namespace CFP.Infrastructure
{
    public static class RegionNames
    {
        public const string MainRegion = "MainRegion";
    }
}
