/*
 * Checks quavato_module1's hourly and minute weather series for one point against monthly import
 * data. NoImport gives a 4 × 12 import table of -999, which these tests treat as no value.
 * Imported fills all twelve months of the four rows with one value per row. Hours calls
 * get_meteo_h with fixed place data, a period from begin to 2005, and the quavato folder beside
 * the test assembly. An hourly row holds 8760 values plus trailer columns 8760 and 8761, and a
 * minute row holds 525600 values plus columns 525600 and 525601.
 */
using System;
using System.IO;
using System.Linq;
using telrolin;
using Xunit;

namespace Tests.telrolin
{
    public class QuavatoModuleTests
    {
        /// <summary>
        /// Ends with a directory separator, the same form as the empty-folder test's path.
        /// </summary>
        private static readonly string DataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quavato") + Path.DirectorySeparatorChar;

        private static quavato_class1.impdata NoImport()
        {
            // Initialize runs first, and the loop then sets all 48 cells to -999.
            var import = new quavato_class1.impdata();
            import.Initialize();
            for (int row = 0; row < 4; row++)
                for (int month = 0; month < 12; month++)
                    import.fd[row, month] = -999f;
            return import;
        }

        private static quavato_class1.impdata Imported(float g, float t, float f, float td)
        {
            var import = NoImport();
            for (int month = 0; month < 12; month++)
            {
                import.fd[0, month] = g;
                import.fd[1, month] = t;
                import.fd[2, month] = f;
                import.fd[3, month] = td;
            }
            return import;
        }

        private static quavato_class1.f8762_4s Hours(quavato_class1.impdata import, short begin = 1996, string id = "0", string path = null)
        {
            return quavato_module1.get_meteo_h(id, "Berlin", 52.5f, 13.4f, 34f, 1f, 0, begin, 2005, import, path ?? DataPath);
        }

        private static float[] Row(quavato_class1.f8762_4s data, int row)
        {
            // The first 8760 columns of a row, without the two trailer columns.
            return Enumerable.Range(0, 8760).Select(i => data.fd[row, i]).ToArray();
        }

        [Fact]
        public void MinuteSeriesReportsItsPeriodAndWrapsAtTheYearsEnd()
        {
            var minutes = quavato_module1.get_meteo_min("0", "Berlin", 52.5f, 13.4f, 34f, 1f, 0, 1996, 2005, Imported(120f, 10f, 4f, 5f), DataPath);

            // Row 0's column 525601 holds 0 here and 12 when the data file is missing. Column
            // 525600 holds the begin year, 1996, and row 1's column 525601 holds the imported 120.
            Assert.Equal(0f, minutes.fd[0, 525601]);
            Assert.Equal(1996f, minutes.fd[0, 525600]);
            Assert.Equal(120f, minutes.fd[1, 525601]);
            // the last half hour of the year blends toward the first hour of the year
            Assert.Equal(4f, minutes.fd[2, 525599]);
        }

        [Fact]
        public void AnImportRowWithAZeroOrNegativeMonthIsDropped()
        {
            // Baseline without import, used to compare rows that fall back.
            var coordinatesOnly = Hours(NoImport());
            var badIrradiance = Imported(120f, 10f, 4f, 5f);
            // A single month at 0 in import row 0 drops that whole row. The result's row 0 and the
            // trailer at [1, 8761] match the baseline, while the 10 at [2, 8761] stays.
            badIrradiance.fd[0, 5] = 0f;
            var badWind = Imported(120f, 10f, 4f, 5f);
            // A -1 in one month of import row 2 drops it the same way. Result row 2 matches the
            // baseline and the 120 at [1, 8761] stays.
            badWind.fd[2, 9] = -1f;

            var withoutG = Hours(badIrradiance);
            var withoutF = Hours(badWind);

            Assert.Equal(Row(coordinatesOnly, 0), Row(withoutG, 0));
            Assert.Equal(coordinatesOnly.fd[1, 8761], withoutG.fd[1, 8761]);
            Assert.Equal(10f, withoutG.fd[2, 8761]);
            Assert.Equal(Row(coordinatesOnly, 2), Row(withoutF, 2));
            Assert.Equal(120f, withoutF.fd[1, 8761]);
        }

        [Fact]
        public void TemperatureAndDewPointRowsFollowTheJanuaryAprilJulyRule()
        {
            var coordinatesOnly = Hours(NoImport());
            var zeroKeyMonths = Imported(120f, 8f, 4f, 5f);
            // Zeros in January, April and July together drop the temperature row.
            foreach (int month in new[] { 0, 3, 6 })
                zeroKeyMonths.fd[1, month] = 0f;
            var oneZero = Imported(120f, 8f, 4f, 5f);
            // A zero in January alone keeps the row, and its mean at [2, 8761] is 8 × 11 / 12 ≈
            // 7.3333.
            oneZero.fd[1, 0] = 0f;
            var missingApril = Imported(120f, 8f, 4f, 5f);
            // -999 for April in both rows 1 and 3 drops both, so result rows 1 and 3 match the
            // baseline.
            missingApril.fd[1, 3] = -999f;
            missingApril.fd[3, 3] = -999f;

            Assert.Equal(Row(coordinatesOnly, 1), Row(Hours(zeroKeyMonths), 1));
            Assert.Equal(8.0 * 11 / 12, Hours(oneZero).fd[2, 8761], 4);
            var withoutTAndTd = Hours(missingApril);
            Assert.Equal(Row(coordinatesOnly, 1), Row(withoutTAndTd, 1));
            Assert.Equal(Row(coordinatesOnly, 3), Row(withoutTAndTd, 3));
        }

        [Fact]
        public void TrailerReportsPeriodsAnnualMeansAndSuccess()
        {
            var imported = Hours(Imported(120f, 10f, 4f, 5f), begin: 1991);
            var olderPeriod = Hours(NoImport(), begin: 1975);
            var newerPeriod = Hours(NoImport(), begin: 1995);

            // Column 8760 holds two periods per series. Begin 1991 gives 1991–2005 twice, begin
            // 1975 gives 1961–1990 twice, and begin 1995 gives 1996–2005 and 1980–2000.
            Assert.Equal(new[] { 1991f, 2005f, 1991f, 2005f }, Enumerable.Range(0, 4).Select(r => imported.fd[r, 8760]));
            // Column 8761 holds 0 in row 0 and the import means 120, 10 and 4 in rows 1 to 3.
            Assert.Equal(new[] { 0f, 120f, 10f, 4f }, Enumerable.Range(0, 4).Select(r => imported.fd[r, 8761]));
            Assert.Equal(new[] { 1961f, 1990f, 1961f, 1990f }, Enumerable.Range(0, 4).Select(r => olderPeriod.fd[r, 8760]));
            Assert.Equal(new[] { 1996f, 2005f, 1980f, 2000f }, Enumerable.Range(0, 4).Select(r => newerPeriod.fd[r, 8760]));
            Assert.Equal(0f, newerPeriod.fd[0, 8761]);
        }

        [Fact]
        public void AFolderWithoutTheDataFileAnswersTwelveAndLeavesThePrefill()
        {
            // A random temp folder that is never created, so no data file can be found there.
            string empty = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;

            var hours = Hours(Imported(120f, 10f, 4f, 5f), path: empty);
            var minutes = quavato_module1.get_meteo_min("0", "Berlin", 52.5f, 13.4f, 34f, 1f, 0, 1996, 2005, NoImport(), empty);

            Assert.Equal(12f, hours.fd[0, 8761]);
            Assert.Equal(12f, minutes.fd[0, 525601]);
            // Rows 0 and 3 keep their -999 prefill, and column 525600 of the minute row 3 does
            // too.
            Assert.All(Row(hours, 0).Concat(Row(hours, 3)), value => Assert.Equal(-999f, value));
            Assert.Equal(-999f, minutes.fd[3, 525600]);
        }

        [Fact]
        public void ANonNumericIdReturnsOnlyThePrefill()
        {
            // A non-numeric id leaves every checked cell at -999 despite the import, and the
            // minute series behaves the same.
            var hours = Hours(Imported(120f, 10f, 4f, 5f), id: "BER");
            var minutes = quavato_module1.get_meteo_min("BER", "Berlin", 52.5f, 13.4f, 34f, 1f, 0, 1996, 2005, NoImport(), DataPath);

            Assert.All(Enumerable.Range(0, 4).SelectMany(r => new[] { hours.fd[r, 0], hours.fd[r, 8760], hours.fd[r, 8761] }), value => Assert.Equal(-999f, value));
            Assert.Equal(-999f, minutes.fd[0, 525601]);
            Assert.Equal(-999f, minutes.fd[1, 600]);
        }
    }
}
