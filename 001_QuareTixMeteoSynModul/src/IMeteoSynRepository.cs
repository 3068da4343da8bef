/*
 * Source of MeteonormHours data: an initial instance, hourly data for a location, for a wmo id
 * within a start and end range, or for measured data given as series or as monthly values, plus a
 * string from GetQuavatoData.
 */
namespace QuareTix.MeteoSynModul
{
    public interface IMeteoSynRepository
    {
        MeteonormHours InitializeMeteonormHours();
        MeteonormHours GetHourlyClimateData(ILocation location);
        MeteonormHours GetHourlyClimateDataForWmo(string wmo, short start, short end);
        MeteonormHours GetHourlyClimateDataForMeasuredData(ILocation loc, IMeasuredData data);
        MeteonormHours GetHourlyClimateDataForMeasuredData(LocationWithMonthlyValues loc);
        string GetQuavatoData();
    }
}
