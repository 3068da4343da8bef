/*
 * Exercises the module's public calls for geographic web lookups, place searches, the smoke run,
 * configuration and maintenance, file listing and location filters. The web tests go through the
 * proxy named in http_proxy. One test points that proxy at a local port so that every call fails,
 * and Dispose restores the saved value after each test. Tests that listen for Notice events
 * register a callback and clear all DomainEvents callbacks at their end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using QuareTix.MeteoSynModul;
using Tests.Module;
using Xunit;

namespace Tests.PublicCalls
{
    /// <summary>The geo lookups through the web stand-in (see test.sh), and once with it stopped.</summary>
    public class WebAndSetupTests : IDisposable
    {
        /// <summary>
        /// Read when the test instance is built, so Dispose can restore whatever a test changed.
        /// </summary>
        private readonly string _proxy = Environment.GetEnvironmentVariable("http_proxy");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("http_proxy", _proxy);
        }

        [Fact]
        public void GeoWebServicesAnswerForThePlaceNearby()
        {
            var services = new GeoWebServices();

            // The point 48.13, 11.57 gives altitude 519 and time zone 1. The point 0, -30 gives
            // -999, sets ResultIsOk to false and leaves the error text in LastErrorMessage.
            Assert.Equal(519, services.GetAltitudeFor(48.13, 11.57));
            Assert.Equal(1, services.GetTimeZoneFor(48.13, 11.57));
            Assert.True(services.ResultIsOk);
            Assert.Equal(-999, services.GetAltitudeFor(0, -30));
            Assert.False(services.ResultIsOk);
            Assert.Equal("no data found for lat/lng", services.LastErrorMessage);
            // Single also asserts that the country code yields exactly one box.
            Assert.Equal(49.0205, services.GetBoxForCountry("AT").Single().North);
            Assert.Equal(5, services.GetBoxesForAllCountries().Length);
        }

        [Fact]
        public void CityAndPostalCodeSearchFindPlacesInTheCountry()
        {
            IList<ILocation> cities = new CitySearcher().SearchLocationFor("DE", "burg");
            Location found = null;
            // This overload reports its hit through the callback, while the one without a callback
            // returns the location.
            new PostalCodeSearch().SearchLocationFor("AT", "80", l => found = l);

            Assert.Equal(new[] { "Hamburg", "Freiburg im Breisgau" }, cities.Select(c => c.Name));
            Assert.Equal("Graz", found.Name);
            // An unknown postal code gives an empty postalCodes list, not null.
            Assert.Empty(new PostalCodeSearch().GetPostalCodeSearchResult("DE", "999").postalCodes);
            Assert.True(new WebHelper().MapServerIsReachable());
        }

        [Fact]
        public void StoppedWebServicesGiveTheirFailureValues()
        {
            // With the proxy at a local port, each web request fails, so each call returns its
            // failure value.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
            var notices = new List<string>();
            DomainEvents.Register<Notice>(n => notices.Add(n.Message));
            var services = new GeoWebServices();

            Assert.Equal(-999, services.GetTimeZoneFor(48.13, 11.57));
            Assert.False(services.ResultIsOk);
            Assert.Null(new CitySearcher().SearchLocationFor("DE", "Berlin"));
            Assert.Null(new PostalCodeSearch().SearchLocationFor("DE", "101"));
            Assert.False(new WebHelper().MapServerIsReachable());
            // Distinct folds repeated notices, since several failing calls can raise the same
            // message.
            Assert.Equal(new[] { "The web service is not available." }, notices.Distinct());
            DomainEvents.ClearCallbacks();
        }

        [Fact]
        public void SmokeTestCountsWritesAndReadsBack()
        {
            ModuleSetup.Start();
            // Disposes the container that ModuleSetup.Start filled before SmokeTester runs.
            MeteoIoC.Dispose();

            SmokeRings rings = new SmokeTester().Smoke();

            // The smoke run adds one record between its two counts. It removes its temporary file
            // after noting that it existed, and writes the location as XML beside the test
            // assembly.
            Assert.Equal(rings.count1 + 1, rings.count2);
            Assert.False(File.Exists(rings.File));
            Assert.True(rings.FileExists);
            Assert.Equal(53, rings.loc.Lat);
            Assert.Equal(-13, rings.loc.Lon);
            string written = Path.Combine(Path.GetDirectoryName(typeof(SmokeTester).Assembly.Location), "smokerings.txt");
            Assert.Equal("53", XDocument.Parse(File.ReadAllText(written)).Descendants("Lat").Single().Value);
        }

        [Fact]
        public void ConfigurationAndMaintenanceWorkOnVesConfig()
        {
            // An ini holding only the section header leaves GetLang at its default, "en".
            ModuleSetup.WriteIni("[MeteoSyn]\n");
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // An empty "_new" file in the database folder marks a new installation until
            // RemoveNewFileIndikator removes that mark.
            File.WriteAllText(Path.Combine(folder, "_new"), "");

            Assert.Equal("en", ConfigurationHelper.GetLang());
            ConfigurationHelper.SetDbPath(Path.Combine(folder, "meteosyn.sdf"));
            Assert.True(Maintenance.IsNewInstallation());
            Maintenance.RemoveNewFileIndikator();
            Assert.False(Maintenance.IsNewInstallation());
            // The fresh folder holds no meteosyn.sdf, so CheckDbFile returns false.
            Assert.False(Maintenance.CheckDbFile());
            Assert.True(ConfigurationHelper.WriteMeteoPath("/data/meteo"));
            Assert.Equal("/data/meteo", ConfigurationHelper.GetMeteoPath("Meteo"));
            Assert.True(Maintenance.CheckMeteoInstallation());
            RegistryKey api = Registry.CurrentUser.CreateSubKey(@"Software\GardazoDalreRel\MeteoSynModul");
            // Passing false lets DeleteValue return quietly when the value is absent. TestTheApi
            // then writes SelectedCountry as DEU and SelectedLocation as empty.
            api.DeleteValue("SelectedCountry", false);
            new ConfigurationHelper().TestTheApi();
            // Mono hands an earlier handle no values once another handle of the key is closed.
            api = Registry.CurrentUser.OpenSubKey(@"Software\GardazoDalreRel\MeteoSynModul");
            Assert.Equal("", api.GetValue("SelectedLocation"));
            Assert.Equal("DEU", api.GetValue("SelectedCountry"));
        }

        [Fact]
        public void FileListsOfAMissingFolderStayEmptyAndSaySo()
        {
            var notices = new List<string>();
            DomainEvents.Register<Notice>(n => notices.Add(n.Message));
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            Assert.Empty(FileHelper.GetFilesRecursive(missing, "*.wbv"));
            Assert.Empty(FileHelper.GetFiles(missing, "*.wbv"));
            // Both calls raise a notice, GetFilesRecursive first, and the two messages differ only
            // in one capital letter.
            Assert.Equal(new[] { "Path not found", "Path not Found" }, notices);
            DomainEvents.ClearCallbacks();
        }

        [Fact]
        public void LocationListsFilterByTextStateAndPlace()
        {
            var cities = new List<ILocation>
            {
                new Location { Name = "Berlin", PCode = "10115", State = "Berlin", Lat = 52.52, Lon = 13.40 },
                new Location { Name = "Potsdam", PCode = "14473", State = "Brandenburg", Lat = 52.39, Lon = 13.06 },
                new Location { Name = "München", PCode = "80331", State = "Bayern", Lat = 48.14, Lon = 11.58 },
                new Location { Name = "Madrid", PCode = "28001", State = "Madrid", Lat = 40.42, Lon = -3.70 }
            };

            // Berlin's 10115 and Potsdam's 14473 start with 1. München's 80331 and Madrid's 28001
            // hold a 1 only further in, and they are left out.
            Assert.Equal(new[] { "Berlin", "Potsdam" }, new FilteredCities(cities, "1").Select(c => c.Name));
            Assert.Equal(new[] { "Potsdam" }, new FilteredCities(cities, "dam").Select(c => c.Name));
            // "bayern" matches "Bayern" regardless of case. An unknown state such as Hessen
            // filters nothing, so all four stay.
            Assert.Equal(new[] { "München" }, new CitiesForState(cities, "bayern").Select(c => c.Name));
            Assert.Equal(4, new CitiesForState(cities, "Hessen").Count);
            var border = new Border { sw = new Geo { lat = 52, lon = 13 }, ne = new Geo { lat = 53, lon = 14 } };
            // The box from 52 N 13 E to 53 N 14 E holds only Berlin (52.52, 13.40) and Potsdam
            // (52.39, 13.06).
            Assert.Equal(new[] { "Berlin", "Potsdam" }, new CitiesInBorder(cities, border).Select(c => c.Name));
            // Starting from Berlin, the list keeps three places and leaves Madrid out.
            Assert.Equal(new[] { "Berlin", "Potsdam", "München" }, new NearestCities(cities, cities[0]).Select(c => c.Name));
            var byLat = new PropertyComparer<ILocation>(System.ComponentModel.TypeDescriptor.GetProperties(typeof(ILocation))["Lat"], System.ComponentModel.ListSortDirection.Descending);
            // Descending by Lat gives 52.52, 52.39, 48.14, 40.42.
            Assert.Equal(new[] { "Berlin", "Potsdam", "München", "Madrid" }, cities.OrderBy(c => c, byLat).Select(c => c.Name));
        }
    }
}
