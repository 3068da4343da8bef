/*
 * Tests each screen's presenter together with its real view and model. The constructor writes
 * Hamburg and Berlin weather files, rebuilds the location database from them and selects DEU as
 * the country. It also collects Notice messages and the Script messages of the shared message bus
 * into lists for the tests to check. Dispose unsubscribes the script receiver and restores
 * http_proxy. Views are reached through the presenter's private _view field and their controls by
 * name. Asynchronous results are awaited by pumping messages in WaitFor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GMap.NET.WindowsForms;
using Infragistics.Win.UltraWinGrid;
using QuareTix.MeteoSynModul;
using Tests.Module;
using Xunit;

namespace Tests.Screens
{
    /// <summary>
    /// The screens' presenters with their real views and models, on a copy of the shipped database
    /// with Berlin and Hamburg imported, the web stand-in as proxy (see test.sh).
    /// </summary>
    public class ScreenTests : IDisposable
    {
        /// <summary>
        /// Messages of every Notice raised while the test runs.
        /// </summary>
        private readonly List<string> _notices = new List<string>();
        /// <summary>
        /// Map scripts sent over MessageBus&lt;Script&gt;, in the order they were sent.
        /// </summary>
        private readonly List<Script> _scripts = new List<Script>();
        private readonly string _proxy = Environment.GetEnvironmentVariable("http_proxy");

        public ScreenTests()
        {
            ModuleSetup.Start();
            var creator = MeteoIoC.Resolve<IWbvCreator>();
            Location hamburg = ModuleSetup.Berlin();
            hamburg.Name = "Hamburg";
            hamburg.Lat = 53.55;
            hamburg.Lon = 9.99;
            creator.CreateWbv(hamburg);
            creator.CreateWbv(ModuleSetup.Berlin());
            // ToList runs the returned sequence to its end, so the rebuild is complete before the
            // tests use the database.
            MeteoIoC.Resolve<WbvLocationModel>().ReCreateDatabase(ModuleSetup.WbvFolder).ToList();
            MeteoIoC.Resolve<ICountryModel>().SetSelectedCountryHolder("DEU");
            DomainEvents.Register<Notice>(n => _notices.Add(n.Message));
            MessageBus<Script>.Instance.MessageReceiver += KeepScript;
        }

        public void Dispose()
        {
            // The bus Instance outlives the test, so the handler is removed to keep later tests'
            // scripts out of this list.
            MessageBus<Script>.Instance.MessageReceiver -= KeepScript;
            Environment.SetEnvironmentVariable("http_proxy", _proxy);
        }

        private void KeepScript(object sender, MessageBusEventArgs<Script> e)
        {
            _scripts.Add(e.Message);
        }

        private static T Find<T>(Control view, string name) where T : Control
        {
            // Searches all nested controls. Single fails the test if the name is missing or used
            // more than once.
            return (T)view.Controls.Find(name, true).Single();
        }

        private static T ViewOf<T>(object presenter)
        {
            return (T)presenter.GetType().GetField("_view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(presenter);
        }

        private static void StopWebServices()
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        }

        [Fact]
        public void ListTabShowsTheLocationsAndDeletesOne()
        {
            var presenter = MeteoIoC.Resolve<ListPresenter>();
            presenter.RefreshSelectedCountryInView();
            // Fills the grid for DEU, the country selected in the constructor.
            UltraGrid grid = Find<UltraGrid>(ViewOf<QuareTix.MeteoSynModul.ListView>(presenter), "LocationsGrid");

            Assert.Equal(new[] { "Berlin", "Hamburg" }, grid.Rows.Select(r => ((Location)r.ListObject).Name));
            Assert.Equal(1991, grid.Rows[0].Cells["From"].Value);

            // Deleting the Hamburg row also removes its weather file from _userfiles/DEU, so after
            // a refresh only Berlin is left.
            presenter.Delete((Location)grid.Rows[1].ListObject);
            presenter.RefreshSelectedCountryInView();

            Assert.Equal(new[] { "Berlin" }, grid.Rows.Select(r => ((Location)r.ListObject).Name));
            Assert.False(File.Exists(Path.Combine(ModuleSetup.WbvFolder, "_userfiles", "DEU", "10115_Hamburg_1991_2010.wbv")));
        }

        [Fact]
        public void MapTabMarksAPostalCodeResultAndItsNearestCities()
        {
            var presenter = MeteoIoC.Resolve<MapPresenter>();

            // Postal code 101 in DE gives a hit, and the list then shows Berlin and Hamburg as the
            // nearest cities with files.
            presenter.ShowResults(new PostalCodeSearch().SearchLocationFor("DE", "101"));

            Assert.Equal(new[] { "Berlin", "Hamburg" }, Find<ListBox>(ViewOf<MapView>(presenter), "LocationList").Items.Cast<ILocation>().Select(c => c.Name));
            // The first five scripts remove a marker, add two special markers, center the map and
            // add a marker. The fourth, centerMap, gets 52.52 as its first argument.
            Assert.Equal(new[] { "removeMarker", "addSpecialMarker", "addSpecialMarker", "centerMap", "addMarker" }, _scripts.Take(5).Select(s => s.Command));
            Assert.Equal(52.52, (double)_scripts[3].Args[0], 2);

            // A Wien file in AUT adds a second country. After Berlin is selected, entering the
            // view puts the country box back on DEU.
            Location wien = ModuleSetup.Berlin();
            wien.Name = "Wien";
            wien.Country = "AUT";
            MeteoIoC.Resolve<IWbvCreator>().CreateWbv(wien);
            MeteoIoC.Resolve<WbvLocationModel>().ReCreateDatabase(ModuleSetup.WbvFolder).ToList();
            DomainEvents.Raise(new LocationIsSelected { Location = ModuleSetup.Berlin() });
            presenter.ViewIsEntered();

            Assert.Equal("DEU", Find<ComboBox>(ViewOf<MapView>(presenter), "cbCountries").SelectedValue);
        }

        [Fact]
        public void NewMapTabMarksTheSelectedCityInsideTheCountry()
        {
            var presenter = MeteoIoC.Resolve<GMapPresenter>();
            GMapControl map = Find<GMapControl>(ViewOf<GMapView>(presenter), "gmap");
            var selected = new List<Location>();
            DomainEvents.Register<LocationIsSelected>(e => selected.Add(e.Location));
            Location berlin = (Location)MeteoIoC.Resolve<ICitiesModel>().GetCitiesFor("DEU").First();

            // SetSelectedCity raises exactly one LocationIsSelected and draws a single marker at
            // latitude 52.52, with Berlin as its tool tip.
            presenter.SetSelectedCity(berlin);

            Assert.Equal(berlin, selected.Single());
            GMapMarker marker = map.Overlays.Single().Markers.Single();
            Assert.Equal(52.52, marker.Position.Lat, 2);
            Assert.Equal("Berlin", marker.ToolTipText);
        }

        [Fact]
        public void NewMapTabShowsNoEarlierResultWhenASearchFails()
        {
            // Work that the presenter posts to this context runs while WaitFor pumps messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var presenter = MeteoIoC.Resolve<GMapPresenter>();
            var shown = new List<MapApiLocation>();
            EventHandler<MessageBusEventArgs<MapApiLocation>> keep = (s, e) => shown.Add(e.Message);
            MessageBus<MapApiLocation>.Instance.MessageReceiver += keep;

            // The search with a country sends one MapApiLocation. The second search, with no
            // country, sends none and raises the not-found notice.
            presenter.PostalCodeSearch(new Country { wmo2 = "DE", wmo3 = "DEU" }, "101");
            WaitFor(() => shown.Count > 0);
            presenter.PostalCodeSearch(null, "101");
            WaitFor(() => _notices.Contains("Postal code not found"));
            // Removed before the asserts, since the bus instance stays shared with later tests.
            MessageBus<MapApiLocation>.Instance.MessageReceiver -= keep;

            Assert.Single(shown);
            Assert.Contains("Postal code not found", _notices);
        }

        [Fact]
        public void ImportTabCopiesAndStoresFilesAndAnnouncesTheirCountry()
        {
            var presenter = MeteoIoC.Resolve<WbvImportPresenter>();
            string file = MeteoIoC.Resolve<IWbvCreator>().CreateWbv(new Location
            {
                Name = "Wien", Country = "AUT", Lat = 48.21, Lon = 16.37, Alt = 171, TZone = 1, DSource = "MeteoSyn", GStart = 1991, GEnd = 2010
            });
            // The new file is moved to a temp path with a random name, so the import reads it from
            // outside the Meteo folder.
            string drop = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wbv");
            File.Move(file, drop);
            var updated = new List<string>();
            DomainEvents.Register<CountryIsUpdated>(e => updated.Add(e.CountryCode));

            presenter.ImportWbv(new[] { drop });

            Assert.Equal(new[] { "AUT" }, updated);
            // Environment.NewLine becomes "\r\n", so the check holds whatever line ending the
            // platform uses.
            Assert.Contains("Import successful.\r\n", _notices.Select(n => n.Replace(Environment.NewLine, "\r\n")));
            Assert.Contains(MeteoIoC.Resolve<ICountryModel>().CountriesWithWeatherFiles, c => c.wmo3 == "AUT");
            // The import copies the file under _userfiles/AUT with its name kept, and the stored
            // location points at that copy.
            string copy = Path.Combine(ModuleSetup.WbvFolder, "_userfiles", "AUT", Path.GetFileName(drop));
            Assert.True(File.Exists(copy));
            Assert.Equal(copy, MeteoIoC.Resolve<ICitiesModel>().GetCitiesFor("AUT").Single().FileName);
        }

        [Fact]
        public void NewLocationFromAPostalCodeIsCreatedImportedAndSelected()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var dialog = MeteoIoC.Resolve<CreateView>();
            var view = (InterpolationView)dialog.Controls[0];
            var updated = new List<string>();
            DomainEvents.Register<CountryIsUpdated>(e => updated.Add(e.CountryCode));
            // Selects DEU and hands the view the postal-code hit for 79098, as a search would.
            Find<ComboBox>(view, "cbCountries").SelectedValue = "DEU";
            view.SetPostalCodeSearchResult(new List<ILocation> { new PostalCodeSearch().SearchLocationFor("DE", "79098") });

            // Calls the private OK handler directly, and completion shows up as a CountryIsUpdated
            // event.
            Click(view, "btnOk_Click");
            WaitFor(() => updated.Count > 0);

            Assert.Equal(new[] { "DEU" }, updated);
            var cities = MeteoIoC.Resolve<ICitiesModel>();
            cities.Refresh();
            ILocation created = cities.Cities.Single(c => c.Name == "Freiburg im Breisgau");
            Assert.True(File.Exists(created.FileName));
            Assert.Equal(278, created.Alt);
        }

        [Fact]
        public void NewLocationThatFailsBeforeItsFileIsMadeSaysSo()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var view = (InterpolationView)MeteoIoC.Resolve<CreateView>().Controls[0];
            Find<ComboBox>(view, "cbCountries").SelectedValue = "DEU";
            // A place with only a name and coordinates, for which creation fails and the failure
            // notice is raised.
            view.SetPostalCodeSearchResult(new List<ILocation> { new Location { Name = "Nowhere", Lat = 50, Lon = 10 } });

            Click(view, "btnOk_Click");
            WaitFor(() => _notices.Contains("The climate data could not be created."));

            Assert.Contains("The climate data could not be created.", _notices);
        }

        [Fact]
        public void NewLocationWithoutANameIsRefused()
        {
            var view = (InterpolationView)MeteoIoC.Resolve<CreateView>().Controls[0];
            var updated = new List<string>();
            DomainEvents.Register<CountryIsUpdated>(e => updated.Add(e.CountryCode));

            // With no location chosen, OK only colors tbSelectedLocation light blue and raises no
            // country update.
            Click(view, "btnOk_Click");

            Assert.Equal(System.Drawing.Color.LightBlue, Find<TextBox>(view, "tbSelectedLocation").BackColor);
            Assert.Empty(updated);
        }

        [Fact]
        public void UnreachableMapServerHidesTheMapAndOffersACheck()
        {
            var presenter = MeteoIoC.Resolve<MapPresenter>();
            // The proxy is stopped before ShowView, which then hides the map browser and shows the
            // connection check button.
            StopWebServices();

            presenter.ShowView();

            MapView view = ViewOf<MapView>(presenter);
            Assert.False(Find<WebBrowser>(view, "mapBrowser").Visible);
            Assert.True(Find<Button>(view, "btnCheckConnection").Visible);
        }

        [Fact]
        public void SearchWithoutAHitSaysSoAndMarksNothing()
        {
            var presenter = MeteoIoC.Resolve<MapPresenter>();

            // Postal code 00000 finds nothing, so a notice appears and no script reaches the map.
            presenter.ShowResults(new PostalCodeSearch().SearchLocationFor("DE", "00000"));

            Assert.Contains("Postal code not found", _notices);
            Assert.Empty(_scripts);
        }

        [Fact]
        public void WithoutASelectedLocationTheCitiesModelFallsBackToBerlin()
        {
            // A fresh CitiesModel with no selected location falls back to Berlin, and that
            // fallback does not count as a change.
            var cities = new CitiesModel(MeteoIoC.Resolve<IMeteoSynApi>(), MeteoIoC.Resolve<Rhino.Commons.IRepository<Location>>());

            Assert.Equal("Berlin", cities.SelectedLocationHolder.Name);
            Assert.False(cities.SelectedLocationsIsChanged);
        }

        /// <summary>Runs the message loop until the condition holds, at most a minute.</summary>
        private static void WaitFor(Func<bool> condition)
        {
            // Runs 600 rounds of 100 ms. On timeout it returns quietly and leaves the following
            // asserts to fail.
            for (int wait = 0; wait < 600 && !condition(); wait++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        private static void Click(Control view, string handler)
        {
            // Invokes a private event handler by name, with the view as sender and empty event
            // args, as a button click would.
            view.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { view, EventArgs.Empty });
        }
    }
}
