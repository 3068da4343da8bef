/*
 * Temperature and irradiation unit choices, each with a fixed integer value starting at zero.
 */
namespace QuareTix.MeteoSynModul
{
    public enum Temperature
    {
        Celsius = 0,
        Fahrenheit = 1,
    }

    public enum IrradiationUnit
    {
        Wh_m2 = 0,
        Whd_m2 = 1,
        kWhd_m2 = 2,
        kJd_m2 = 3,
        MJ_m2 = 4,
        W_m2 = 5,
    }
}
