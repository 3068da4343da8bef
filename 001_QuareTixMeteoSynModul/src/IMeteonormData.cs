/*
 * Read-only summary of a climate data result: error code and message, G start and end years, and
 * the G and T means.
 */
namespace QuareTix.MeteoSynModul
{
    public interface IMeteonormData
    {
        double ErrorCode { get; }
        string ErrorMessage { get; }
        int GEndYear { get; }
        double GMean { get; }
        int GStartYear { get; }
        double TMean { get; }
    }
}
