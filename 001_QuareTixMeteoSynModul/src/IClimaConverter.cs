/*
 * Turns climate text, given directly or read from a file, into locations with monthly values.
 */
using System.Collections.Generic;

namespace QuareTix.MeteoSynModul
{
    public interface IClimaConverter
    {
        List<LocationWithMonthlyValues> ConvertString(string content);
        List<LocationWithMonthlyValues> ConvertFile(string file);
    }
}
