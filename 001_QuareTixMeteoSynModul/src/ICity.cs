
/*
 * Minimal named point: a name with latitude and longitude.
 */
namespace QuareTix.MeteoSynModul
{
    public interface ICity
    {
        string Name { get; set; }
        double Lat { get;set; }
        double Lon { get; set; }
    }
}
