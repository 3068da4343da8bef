/*
 * Runs the module end to end on a fresh copy of the shipped database and a temporary WBV folder.
 * Each test resolves its services from MeteoIoC, drives them through public calls and checks the
 * result in ves_config.ini, in the written .wbv files or in the database. The hourly values come
 * from the telrolin classes, so counts and sums below follow from Chain_algorithms. The generator
 * and DomainEvents keep static state, so each test starts over through ModuleSetup.Start.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuareTix.Common;
using QuareTix.MeteoSynModul;
using Xunit;

namespace Tests.Module
{
    public class CoreTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own container, database
        /// copy, WBV folder and an empty list of event callbacks.
        /// </summary>
        public CoreTests()
        {
            ModuleSetup.Start();
        }

        [Fact]
        public void MeteoSynApiWritesTheSelectionIntoVesConfig()
        {
            var api = MeteoIoC.Resolve<IMeteoSynApi>();
            Location berlin = ModuleSetup.Berlin();
            berlin.FileName = "/data/berlin.wbv";

            api.WriteSelectedLocation(berlin);
            api.SetLastSelectionOk();
            Assert.Contains("LastSelectionOk=true", ModuleSetup.ReadIni());
            api.SetLastSelectionFalse();

            Assert.Equal("/data/berlin.wbv", api.GetSelectedLocation());
            Assert.Equal("DEU", api.GetSelectedCountry());
            berlin.Country = "FRA";
            api.WriteSelectedLocation(berlin);
            Assert.Equal("FRA", api.GetSelectedCountry());
            // With no country on the location, GetSelectedCountry is expected to give DEU again,
            // not keep FRA.
            berlin.Country = null;
            api.WriteSelectedLocation(berlin);
            Assert.Equal("DEU", api.GetSelectedCountry());
            Assert.Contains("LastSelectionOk=false", ModuleSetup.ReadIni());
            // DBPath was written by Start, so the selection and flag writes must leave the other
            // keys in place.
            Assert.Contains("DBPath=" + ModuleSetup.DbPath, ModuleSetup.ReadIni());
        }

        [Fact]
        public void WbvCreatorWritesAFileForALocationAndNoneForAPlaceOffTheGlobe()
        {
            var creator = MeteoIoC.Resolve<IWbvCreator>();
            string file = creator.CreateWbv(ModuleSetup.Berlin());

            // The name is postal code, place name and the period's first and last year, under
            // _userfiles and the country code.
            Assert.Equal(Path.Combine(ModuleSetup.WbvFolder, "_userfiles", "DEU", "10115_Berlin_1991_2010.wbv"), file);
            var header = new WbvHeaderReader(file);
            Assert.Equal("Berlin", header.Name);
            // Location's east longitude 13.40 is expected back as -13.40, so the header stores
            // longitude with the opposite sign.
            Assert.Equal(-13.40, header.Lon, 6);
            Assert.Equal(1991, header.ZeitraumVon.Year);
            // The [Data] marker itself is counted, hence the minus one; 8760 is 365 days of 24
            // hours, as Chain_algorithms generates.
            Assert.Equal(8760, File.ReadLines(file).SkipWhile(l => l != "[Data]").Count() - 1);
            // Latitude 95 makes Chain_algorithms.Calculate throw code 1; CreateWbv is expected to
            // return an empty string rather than a path.
            Assert.Equal("", creator.CreateWbv(new Location { Name = "Nowhere", Country = "XXX", Lat = 95, Lon = 10, GStart = 1991, GEnd = 2010 }));
        }

        [Fact]
        public void WbvCreatorKeepsMeasuredMonthlyIrradiance()
        {
            var measured = new LocationWithMonthlyValues { location = ModuleSetup.Berlin(), IrradiationUnit = IrradiationUnit.kWhd_m2 };
            measured.G = new[] { 0.6, 1.2, 2.4, 3.9, 5.0, 5.3, 5.2, 4.4, 3.0, 1.7, 0.8, 0.5 };
            int[] days = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

            string file = MeteoIoC.Resolve<IWbvCreator>().CreateWbv(measured);

            // G is in kWh per day, so January gives 0.6 × 31 × 1000 = 18600 Wh. The hourly route
            // agrees: 0.6 kWh/d is 25 Wh per hour (as 4.8 gives 200 in the converter test), and
            // Calculate scales a month's hours so their mean is ghi, so 25 × 744 hours = 18600.
            double expected = measured.G.Zip(days, (g, d) => g * d * 1000).Sum();
            Assert.InRange(new WbvHeaderReader(file).Gm / expected, 0.999, 1.001);
        }

        [Fact]
        public void ReCreateDatabaseRebuildsTheLocationsFromTheWbvFolder()
        {
            var creator = MeteoIoC.Resolve<IWbvCreator>();
            creator.CreateWbv(ModuleSetup.Berlin());
            Location munich = ModuleSetup.Berlin();
            munich.Name = "München";
            munich.State = "Bayern";
            // Same coordinates and postal code under another name, so a second file lands beside
            // Berlin's in the DEU folder.
            creator.CreateWbv(munich);
            var model = MeteoIoC.Resolve<WbvLocationModel>();
            // This row has no .wbv file, so the city list below shows whether the rebuild drops
            // it.
            model.SaveLocationsToDatabase(new List<Location> { new Location { Name = "Stale", Country = "DEU", DSource = "MeteoSyn" } });

            List<string> messages = model.ReCreateDatabase(ModuleSetup.WbvFolder).ToList();

            // The first message is expected to be the count of files read, the two written above.
            Assert.Equal("2", messages[0]);
            var cities = MeteoIoC.Resolve<ICitiesModel>();
            cities.GetCitiesFor("DEU");
            cities.Refresh();
            Assert.Equal(new[] { "Berlin", "München" }, cities.Cities.Select(c => c.Name));
            // The state list is expected to start with an empty entry ahead of the states of the
            // files.
            Assert.Equal(new[] { "", "Berlin", "Bayern" }, cities.States);
        }

        [Fact]
        public void CountryModelReadsTheShippedCountriesAndBounds()
        {
            var countries = MeteoIoC.Resolve<ICountryModel>();

            // OrderBy makes the check independent of the order AllCountries returns.
            Assert.Equal(new[] { "AUT", "CHE", "DEU", "FRA", "ITA" }, countries.AllCountries.Select(c => c.wmo3).OrderBy(c => c));
            Assert.Equal("DEU", countries.Iso2ToIso3("DE"));
            // Unknown codes give placeholders, not exceptions: "--" here, and North 0 for ISO2
            // "ZZ" below.
            Assert.Equal("--", countries.Iso3ToIso2("XXX"));
            countries.SetSelectedCountryHolder("AUT");
            Assert.Equal(49.0205, countries.GetBoundingForSelectedCountry().North, 4);
            Assert.Equal(0, countries.GetBounding("ZZ").North);
        }

        [Fact]
        public void DwdTableBecomesAStoredWbvFile()
        {
            string xlm = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlm");
            var rows = new List<string> { "Deutscher Wetterdienst", "Globalstrahlung", "", "", "Potsdam: PLZ 14473 (52,38 N / 13,06 E)", "", "", "", "1991-2010" };
            string[] months = { "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember" };
            int[] values = { 620, 1180, 2420, 3900, 4950, 5300, 5150, 4400, 2950, 1650, 780, 480 };
            for (int m = 0; m < 12; m++)
            {
                rows.Add(months[m]);
                rows.Add(values[m].ToString());
            }
            // Each row becomes a Data element with its index in Nr: the place line at 4, the
            // period at 8, then month names and values alternate from 9.
            File.WriteAllText(xlm, "<Workbook>" + string.Concat(rows.Select((r, i) => "<Data><Nr>" + i + "</Nr><Text>" + r + "</Text></Data>")) + "</Workbook>");

            string file = new DWDImporter().Convert(xlm);

            Assert.EndsWith("14473_Potsdam_1991_2010.wbv", file);
            var header = new WbvHeaderReader(file);
            Assert.Equal("DWD", header.DSource);
            // Convert is also expected to register the file in the database under DEU with the
            // returned path.
            Assert.Contains(MeteoIoC.Resolve<ICitiesModel>().GetCitiesFor("DEU"), c => c.Name == "Potsdam" && c.FileName == file);
        }

        [Fact]
        public void ImportRefusesEmptyMissingAndForeignFiles()
        {
            var model = MeteoIoC.Resolve<WbvLocationModel>();
            var errors = new List<string>();
            // Start cleared earlier callbacks, so the handler counts only this test's failures.
            DomainEvents.Register<ErrorOccured>(e => errors.Add(e.Message));
            string foreign = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wbv");
            File.WriteAllText(foreign, "no header here\n");

            Assert.False(model.ImportWbv(""));
            Assert.False(model.ImportWbv(foreign + ".missing"));
            // One event each: an empty path, a missing file, and an existing file without a
            // header.
            Assert.False(model.ImportWbv(foreign, ModuleSetup.WbvFolder));

            Assert.Equal(3, errors.Count);
            Assert.Equal("Import failed.", model.LastMessage);
            // The refused file must not be copied; the folder has been empty since Start.
            Assert.Empty(Directory.GetFiles(ModuleSetup.WbvFolder, "*", SearchOption.AllDirectories));
        }
    }
}
