/*
 * Feeds each importer a hand-built input, in memory or in a temporary file, checks the location
 * and values it reads, then one input it refuses. The same twelve monthly values serve the
 * SolarGIS and reference year cases, so the results show which converter scales them: SolarGIS
 * gives 5300 for 5.3, the reference year keeps 5.3. The last tests cover unit conversions and
 * coordinate strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuareTix.MeteoSynModul;
using QuareTix.MeteoSynModulTests;
using Xunit;

namespace Tests.PublicCalls
{
    public class ConverterTests
    {
        private static readonly double[] Monthly = { 0.9, 1.6, 2.8, 4.1, 5.0, 5.3, 5.2, 4.4, 3.2, 1.9, 1.0, 0.7 };

        [Fact]
        public void SolarGisExportGivesItsPlaceAndMonths()
        {
            var lines = Enumerable.Repeat("#", 56).ToArray();
            lines[4] = "Site name: Potsdam, DEU, Brandenburg";
            lines[5] = "Latitude: 52.38";
            lines[6] = "Longitude: 13.06";
            lines[7] = "Elevation: 81";
            for (int m = 0; m < 12; m++)
            {
                // Rows 44 to 55 are month;irradiance;x;temperature, with temperature m × 1.5 − 1,
                // so December (m = 11) gives 15.5; InvariantCulture keeps a decimal point on any
                // machine.
                lines[44 + m] = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0};{1};x;{2}", m + 1, Monthly[m], m * 1.5 - 1);
            }

            LocationWithMonthlyValues site = new SolarGisConverter().ConvertString(string.Join("\n", lines)).Single();

            Assert.Equal("Potsdam", site.location.Name);
            Assert.Equal("DEU", site.location.Country);
            Assert.Equal(13.06, site.location.Lon);
            Assert.Equal(81, site.location.Alt);
            // June's 5.3 comes back as 5300, a factor of 1000.
            Assert.Equal(5300, site.G[5], 6);
            Assert.Equal(15.5, site.T[11]);
            // new string[3] adds three nulls, which string.Join writes as empty, so the text ends
            // with three more empty lines and is expected to be refused.
            Assert.Throws<ArgumentException>(() => new SolarGisConverter().ConvertString(string.Join("\n", lines.Concat(new string[3]))));
        }

        [Fact]
        public void HourlyTextFileGivesItsPlaceAndHours()
        {
            string file = Path.GetTempFileName();
            var lines = new List<string> { "\"Potsdam\"", "52.38,13.06,81,1", "", "Ta\tRH\tGh\tFF" };
            // Name line, "lat,lon,alt,zone", a blank, the column heads, then 8760 tab-separated
            // hours: Ta is hour of day minus 2, RH 70, Gh 400 at noon else 0, FF 3.5.
            lines.AddRange(Enumerable.Range(0, 8760).Select(h => string.Format("{0}\t70\t{1}\t3.5", h % 24 - 2, h % 24 == 12 ? 400 : 0)));
            File.WriteAllLines(file, lines);

            ImportValues values = new MeteonormFileConverter().ConvertFile(file);

            Assert.Equal("Potsdam", values.Location.Name);
            Assert.Equal(1, values.Location.TZone);
            Assert.Equal(400, values.Data.G[12]);
            // 8736 is 364 × 24, the last day, so its noon has 12 − 2 = 10: the last row is read
            // too.
            Assert.Equal(10, values.Data.T[8736 + 12]);
            Assert.Equal(70, values.Data.H[5]);
            File.WriteAllLines(file, lines.Take(100));
            // Four header lines and 96 hours remain, so reading a full year is expected to run off
            // the end.
            Assert.Throws<IndexOutOfRangeException>(() => new MeteonormFileConverter().ConvertFile(file));
        }

        [Fact]
        public void ReferenceYearExportGivesEachBlock()
        {
            var content = new List<string> { "Globalstrahlung" };
            foreach (string[] site in new[] { new[] { "Potsdam", "14473", "1991-2010", "52,38 N / 13,06 E" }, new[] { "Lindenberg", "15848", "2005", "52,21 N / 14,12 E" } })
            {
                var block = Enumerable.Repeat("", 39).ToList();
                block[0] = "Bezugsjahr " + site[2];
                block[2] = "Jan";
                block[18] = site[0] + ": PLZ " + site[1];
                for (int m = 0; m < 12; m++)
                {
                    block[19 + m] = Monthly[m].ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                block[32] = site[3];
                // Each site is a 39-line block: period at 0, "Jan" at 2, name and postal code at
                // 18, values at 19 to 30, coordinates with decimal commas at 32.
                content.AddRange(block);
            }

            List<LocationWithMonthlyValues> sites = new BezugsJahrFormat(content).DataSets;

            Assert.Equal(new[] { "Potsdam", "Lindenberg" }, sites.Select(s => s.location.Name));
            Assert.Equal("15848", sites[1].location.PCode);
            // "1991-2010" gives start and end; the single year "2005" is used for both.
            Assert.Equal(new[] { 1991, 2010, 2005, 2005 }, sites.SelectMany(s => new[] { s.location.GStart, s.location.GEnd }));
            Assert.Equal(14.12, sites[1].location.Lon);
            Assert.Equal(5.3, sites[0].G[5]);
            // A list without a full block gives null, not an empty list.
            Assert.Null(new BezugsJahrFormat(new List<string> { "Jan" }).DataSets);
        }

        [Fact]
        public void UnitConvertersGoThroughTheBaseUnit()
        {
            var irradiation = new IrradiationConverter();
            var temperature = new TemperatureConverter();

            // 4.8 kWh/d is 4800 Wh over 24 hours, 200 per hour; likewise 200 × 24 = 4800 Wh/d ×
            // 3.6 = 17280 kJ/d, 4800 Wh/d is 17.28 MJ, and 200 W/m² over a day is 4.8 kWh/d.
            Assert.Equal(200, irradiation.Convert(4.8, IrradiationUnit.kWhd_m2, IrradiationUnit.Wh_m2), 6);
            Assert.Equal(17280, irradiation.Convert(200, IrradiationUnit.Wh_m2, IrradiationUnit.kJd_m2), 6);
            Assert.Equal(17.28, irradiation.Convert(4800, IrradiationUnit.Whd_m2, IrradiationUnit.MJ_m2), 3);
            Assert.Equal(4.8, irradiation.Convert(200, IrradiationUnit.W_m2, IrradiationUnit.kWhd_m2), 6);
            Assert.Equal(100, temperature.Convert(212, Temperature.Fahrenheit, Temperature.Celsius), 6);
            // An enum value outside the defined units is expected to fail its lookup.
            Assert.Throws<KeyNotFoundException>(() => irradiation.Convert(1, (IrradiationUnit)42, IrradiationUnit.Wh_m2));
        }

        [Fact]
        public void CoordinateStringsFollowTheirHemisphere()
        {
            // Degrees then two digits of minutes: 52°30' is 52.5; W makes it negative, an unknown
            // letter gives 0.
            Assert.Equal(52.5, GeoHelper.StringToCoordinates("5230N"));
            Assert.Equal(-13.25, GeoHelper.StringToCoordinates("1315W"));
            Assert.Equal(0, GeoHelper.StringToCoordinates("1315X"));
            Assert.Equal(999 + 999, GeoHelper.StringToCoordinates("5230"));
            // Back to degrees.minutes: 13°30' is "13.30"; longitude pads degrees to two digits,
            // −8.25 → "0815W".
            Assert.Equal("13.30", GeoHelper.GetDecimalToGradString(13.5));
            Assert.Equal("0.00", GeoHelper.GetDecimalToGradString(0));
            Assert.Equal("5230N", GeoHelper.DecimalToBreitengrad(52.5));
            Assert.Equal("0815W", GeoHelper.DecimalToLaengengrad(-8.25));
        }
    }
}
