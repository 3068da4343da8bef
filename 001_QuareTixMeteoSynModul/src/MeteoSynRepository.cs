using System.IO;
using System.Reflection;
using telrolin;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Hourly climate data from the weather generator (telrolin's get_meteo_h) for a location, a
    /// WMO station or measured monthly means.
    /// </summary>
    public class MeteoSynRepository : IMeteoSynRepository
    {
        /// <summary>A time zone below -12 asks the generator to derive it from the longitude.</summary>
        private const float DerivedTimeZone = -99f;

        public MeteonormHours InitializeMeteonormHours()
        {
            return new MeteonormHours();
        }

        public MeteonormHours GetHourlyClimateData(ILocation location)
        {
            long number;
            string id = long.TryParse(location.WmoId, out number) ? location.WmoId : "0";
            return Generate(id, location, InitializeMeteonormHours());
        }

        public MeteonormHours GetHourlyClimateDataForWmo(string wmo, short start, short end)
        {
            var station = new Location { Name = "", GStart = start, GEnd = end, TZone = DerivedTimeZone };
            return Generate(wmo, station, InitializeMeteonormHours());
        }

        /// <summary>Generates the location's hours from the import table that the data holds.</summary>
        public MeteonormHours GetHourlyClimateDataForMeasuredData(ILocation loc, IMeasuredData data)
        {
            return Generate("0", loc, data.MeteonormHours);
        }

        /// <summary>
        /// Monthly G (converted from its unit to Wh_m2), T, F and H go into the import table;
        /// months left at -999 stay missing.
        /// </summary>
        public MeteonormHours GetHourlyClimateDataForMeasuredData(LocationWithMonthlyValues loc)
        {
            MeteonormHours data = InitializeMeteonormHours();
            var converter = new IrradiationConverter();
            double[][] rows = { loc.G, loc.T, loc.F, loc.H };
            for (int row = 0; row < rows.Length; row++)
            {
                for (int month = 0; month < 12; month++)
                {
                    double value = rows[row][month];
                    if (row == 0 && value != -999)
                    {
                        value = converter.Convert(value, loc.IrradiationUnit, IrradiationUnit.Wh_m2);
                    }
                    data.import.fd[row, month] = (float)value;
                }
            }
            return Generate("0", loc.location, data);
        }

        /// <summary>The generator's data folder, quavato/ beside this assembly.</summary>
        public string GetQuavatoData()
        {
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(folder, "quavato") + Path.DirectorySeparatorChar;
        }

        private MeteonormHours Generate(string id, ILocation loc, MeteonormHours data)
        {
            data.hours = quavato_module1.get_meteo_h(id, loc.Name, (float)loc.Lat, (float)loc.Lon, (float)loc.Alt,
                (float)loc.TZone, 0, (short)loc.GStart, (short)loc.GEnd, data.import, GetQuavatoData());
            return data;
        }
    }
}
