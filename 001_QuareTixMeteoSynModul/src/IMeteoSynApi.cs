/*
 * Contract for writing and reading the selected location and country, and for marking whether the
 * last selection succeeded.
 */
namespace QuareTix.MeteoSynModul
{
    public interface IMeteoSynApi
    {
        void WriteSelectedLocation(ILocation location);
        string GetSelectedLocation();
        string GetSelectedCountry();
        void SetSelectedCountry(ILocation location);
        void SetLastSelectionOk();
        void SetLastSelectionFalse();
    }
}
