/*
 * MapView is a WinForms user control that combines a browser-hosted map with country, state and
 * city pickers, passing user actions to a MapPresenter and receiving data back through its public
 * Set methods. It listens on MessageBus<Script> and runs each message as JavaScript in the browser
 * document. It also registers itself as ObjectForScripting, so page script can call its public
 * methods through window.external. The ListenToMapLoadCompleted flag makes the first
 * MapLoadCompleted after a country change or going online apply the country bounds and push the
 * selected city. Typing in the search box is debounced by filterTimer before cities are filtered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul
{
    public partial class MapView : UserControl, IView
    {
        /// <summary>
        /// If the search text exactly equals one of these entries, FilterTimerTick loads the map
        /// page for that provider and clears the box. The match is case-sensitive, so "Google" does
        /// not match.
        /// </summary>
        readonly List<string> provider = new List<string>()
                                                   {
                                                       "microsoft",
                                                       "yahoo",
                                                       "provider",
                                                       "google",
                                                       "openlayers",
                                                       "freeearth",
                                                       "multimap"
                                                   };

        private MapPresenter _presenter;
        /// <summary>
        /// While true, the next MapLoadCompleted applies the country bounds and clears the flag.
        /// cbCountries_SelectionChangeCommitted and SetOnline set it again.
        /// </summary>
        public bool ListenToMapLoadCompleted = true;

        public MapView()
        {
            InitializeComponent();
            MessageBus<Script>.Instance.MessageReceiver += ExecuteScript;
            GuiConfigurator.Instance.ConfigureControls(this);
            mapBrowser.ObjectForScripting = this;
            // With the "local" toggle on, the browser opens the local map page and script errors
            // are shown instead of suppressed.
            if (FeatureToggle.IsOn("local"))
            {
                mapBrowser.Url = new Uri(@"http://maps.local.example/map");
                mapBrowser.ScriptErrorsSuppressed = false;
            }
        }

        public void AttachPresenter(MapPresenter presenter)
        {
            _presenter = presenter;
            mapBrowser.ObjectForScripting = this;
        }

        /// <summary>
        /// Parses the location string and asks the presenter to mark the cities nearest to its
        /// city. A presenter must already be attached.
        /// </summary>
        public void GetNearest(string location)
        {
            var loc = new MapBrowserLocation(location);
            _presenter.MarkNearestCities(loc.city);
        }

        public void InitMap()
        {
        }

        public void Notify(string message)
        {
            DomainEvents.Raise(new Notice { Message = message });
        }

        public void SelectedLocation(string ID)
        {
            _presenter.GetCity(ID);
        }

        public void SetActualBorders(string jsBborder )
        {
            _presenter.SetActualBorders(jsBborder);
        }

        /// <summary>
        /// The list shows each item's Name, and its SelectedValue is the ID, which
        /// SetSelectedLocation relies on.
        /// </summary>
        public void SetCities(IList<ILocation> cities)
        {
            CitiesBinding.DataSource = cities;
            LocationList.DataSource = cities;
            LocationList.ValueMember = "ID";
            LocationList.DisplayMember = "Name";
        }

        /// <summary>
        /// The ValueMember is wmo3 so that SetSelectedCountry can select a country by code. The
        /// display member comes from the presenter, so this needs AttachPresenter first.
        /// </summary>
        public void SetCountries(List<Country> countries)
        {
            CountriesBinding.DataSource = countries;
            cbCountries.DataSource = CountriesBinding;
            cbCountries.ValueMember = "wmo3";
            cbCountries.DisplayMember = _presenter.GetDisplayMember();
        }

        /// <summary>
        /// The box is shown only if at least one entry is non-empty. For ["", "A"] it is shown and
        /// bound to both entries. For [""] or null it stays hidden and keeps its previous
        /// DataSource.
        /// </summary>
        public void SetStates(List<string> states)
        {
            cbStates.Visible = false;
            if (states != null)
            {
                for (int i = 0; i < states.Count; i++)
                {
                    if (!String.IsNullOrEmpty(states[i]))
                    {
                        cbStates.Visible = true;
                        cbStates.DataSource = states;
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Does nothing until a presenter is attached, and acts once each time the flag is set.
        /// </summary>
        public void MapLoadCompleted()
        {
            if (_presenter != null)
            {
                if (ListenToMapLoadCompleted)
                {
                    _presenter.SetBoundingForSelectedCountry();
                    ListenToMapLoadCompleted = false;
                    SetSelectedCity();
                }
            }
        }

        private void btnPlzSearch_Click(object sender, EventArgs e)
        {
            PostalCodeSearch();
        }

        private void PostalCodeSearch()
        {
            ShowBusyImage();
            Country country = (Country)cbCountries.SelectedItem;
            _presenter.PostalCodeSearch(country, tbPlzSearch.Text);
        }

        /// <summary>
        /// The bus may raise this off the UI thread, so the call is queued with BeginInvoke, which
        /// does not wait. A script is dropped, not queued, if there is no document yet or the
        /// control is not visible.
        /// </summary>
        private void ExecuteScript(object sender, MessageBusEventArgs<Script> e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    if (mapBrowser.Document != null && Visible)
                    {
                        mapBrowser.Document.InvokeScript(e.Message.Command, e.Message.Args);
                    }
                }));

            }
            else
            {
                if (mapBrowser.Document != null && Visible)
                {
                    mapBrowser.Document.InvokeScript(e.Message.Command, e.Message.Args);
                }
            }
        }

        private void LocationListChanged(object sender, EventArgs e)
        {
            SetSelectedCity();
        }

        /// <summary>
        /// Each keystroke restarts the timer at 500 ms, overriding the designer's 200 ms. Filtering
        /// therefore runs once typing pauses for half a second.
        /// </summary>
        private void SearchTextChanged(object sender, EventArgs e)
        {
            filterTimer.Stop();
            filterTimer.Interval = 500;
            filterTimer.Enabled = true;
        }

        /// <summary>
        /// The timer is disabled first so each pause triggers one tick. When a provider name
        /// matches, the box is cleared before filtering, so the filter then runs with an empty
        /// text.
        /// </summary>
        private void FilterTimerTick(object sender, EventArgs e)
        {
            filterTimer.Enabled = false;
            if (provider.Contains(search.Text))
            {
                mapBrowser.Url = new Uri(string.Format(@"http://maps.mapservice.example/map/provider/{0}", search.Text));
                search.Text = "";
            }
            if (search.Text == "SmokeTest")
            {
                search.Text = "ok";
            }
            if (search.Text == "#local")
            {
                mapBrowser.Url = new Uri(@"http://maps.local.example/map");
            }
            // A hidden states box still holds the last country's state; it matches no city here,
            // so CitiesForState keeps them all.
            SetCities(_presenter.FilterCities(search.Text, (string) cbStates.SelectedItem));
        }

        /// <summary>
        /// Replaces the list with all cities of the committed state. The current search text is
        /// ignored.
        /// </summary>
        private void StatesList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            List<ILocation> cities = _presenter.GetCitiesForState((string)cbStates.SelectedItem);
            SetCities(cities);
        }

        private void LocationList_KeyUp(object sender, KeyEventArgs e)
        {
            SetSelectedCity();
        }

        /// <summary>
        /// With items in the list but none selected, SelectedItem is null and that null is passed
        /// on to the presenter.
        /// </summary>
        private void SetSelectedCity()
        {
            if (LocationList.Items.Count > 0)
            {
                Location selectedCity = (Location)LocationList.SelectedItem;
                _presenter.SetSelectedCity(selectedCity);
            }
        }

        public void SetSelectedCountry(Country c)
        {
            cbCountries.SelectedValue = c.wmo3;
        }

        public void SetInterpolationMode()
        {
            groupBox1.Hide();
        }

        public void SetMapMode()
        {
            groupBox1.Show();
        }

        private void LocationsContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void showInFolder_Click(object sender, EventArgs e)
        {
            _presenter.ShowInFolder((ILocation)LocationList.SelectedItem);
        }

        /// <summary>
        /// The flag is set before anything else so the map reload triggered by the new country
        /// applies its bounds. Clearing the search box raises TextChanged when it held text, which
        /// schedules a filter run.
        /// </summary>
        private void cbCountries_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ListenToMapLoadCompleted = true;
            search.Text = "";
            Country selectedCountry = (Country)cbCountries.SelectedItem;
            _presenter.CountrySelected(selectedCountry.wmo3);

        }

        /// <summary>
        /// Works only while the list is bound with ValueMember "ID", as SetCities sets it.
        /// </summary>
        public void SetSelectedLocation(ILocation selected)
        {
            LocationList.SelectedValue = selected.ID;
        }

        public void SearchSuccess()
        {
            HideBusyImage();
        }

        /// <summary>
        /// Only the browser is hidden. ExecuteScript still checks the panel's own visibility, not
        /// the browser's.
        /// </summary>
        public void SetOffLine()
        {
            mapBrowser.Visible = false;
            btnCheckConnection.Visible = true;
           
           
            
        }

        private void btnCheckConnection_Click(object sender, EventArgs e)
        {
            _presenter.ShowView();
        }

        /// <summary>
        /// Sets the flag again so the first map load after reconnecting applies the country bounds.
        /// </summary>
        public void SetOnline()
        {
            mapBrowser.Visible = true;
            btnCheckConnection.Visible = false;
            ListenToMapLoadCompleted = true;
        }

        private void LocationList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void MapView_Enter(object sender, EventArgs e)
        {
            _presenter.ViewIsEntered();
        }

        private void tbPlzSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                PostalCodeSearch();
            }
        }


        /// <summary>
        /// A one-shot timer: it disables itself before applying the bounds, so it fires once per
        /// start.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            if(_presenter != null)
                _presenter.SetBoundingForSelectedCountry();
        }


        /// <summary>
        /// Reverses ShowBusyImage. SearchSuccess calls it when the presenter finishes a postal-code
        /// search.
        /// </summary>
        public void HideBusyImage()
        {
            waitImg.Visible = false;
            cbCountries.Enabled = true;
            cbStates.Enabled = true;
            btnPlzSearch.Enabled = true;
            tbPlzSearch.Enabled = true;
        }

        /// <summary>
        /// Disables the inputs that could start or change a search while a postal-code lookup is
        /// running.
        /// </summary>
        private void ShowBusyImage()
        {
            tbPlzSearch.Enabled = false;
            cbCountries.Enabled = false;
            cbStates.Enabled = false;
            waitImg.Visible = true;
            btnPlzSearch.Enabled = false;
        }

        private void mapBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            
        }

        /// <summary>
        /// ExecuteScript is detached for as long as ShowInterpolation runs, so scripts on the bus
        /// do not reach this browser meanwhile. It is then reattached, the cities model is
        /// refreshed and the country and location selections are restored.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            MessageBus<Script>.Instance.MessageReceiver -= ExecuteScript;
            CreateView view = MeteoIoC.Resolve<CreateView>();
            view.ShowInterpolation(this);
            MessageBus<Script>.Instance.MessageReceiver += ExecuteScript;
            _presenter.RefreshCitiesModel();
            _presenter.SetSelectedCountryInView();
            _presenter.SetSelectedLocationInView();
            DomainEvents.Raise(new SetHelpId() { Id = "4000" });
        }

        public void ShowInterpolationButton(bool withInterpolation)
        {
           btnNew.Visible = withInterpolation;
        }

        private void cbCountries_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        


    }
}
