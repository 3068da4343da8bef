/*
 * Builds wbv strings from a location or a monthly-value location, optionally correcting the time
 * zone; CreateData takes a concrete Location.
 */
namespace QuareTix.MeteoSynModul
{
    public interface IWbvCreator
    {
        void CreateData(Location location);
        string CreateWbv(ILocation loc);
        string CreateWbvAndCorrectTZone(ILocation loc);
        string CreateWbv(LocationWithMonthlyValues loc);
    }
}
