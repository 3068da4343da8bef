/*
 * The same summary fields as IMeteonormData, plus access to single values of the G, T, F and H
 * series by position i.
 */
namespace QuareTix.MeteoSynModul
{
    public interface IMeteonormHours
    {
        double ErrorCode { get; }
        string ErrorMessage { get; }
        int GEndYear { get; }
        double GMean { get; }
        int GStartYear { get; }
        double TMean { get; }

        double G(int i);
        double T(int i);
        double F(int i);
        double H(int i);

    }
}
