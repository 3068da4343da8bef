/*
 * A WinForms control where the user picks a country and then finds a location by city name, by
 * postal code, or by clicking the embedded web map, and finally starts data creation for that
 * location. User actions go to the InterpolationPresenter set through AttachPresenter. The
 * presenter calls back the public methods to fill the country list, show found locations and
 * progress, and switch between map and offline mode. The map page calls public methods of this
 * control through ObjectForScripting, and script messages from the message bus are run inside the
 * map page. Most handlers use _presenter without a null check, so AttachPresenter must run before
 * user interaction.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul
{
    
    public partial class InterpolationView : UserControl, IView
    {
        
        /// <summary>
        /// Static logger shared by all instances; only the OK handler writes to it.
        /// </summary>
        public static log4net.ILog log = log4net.LogManager.GetLogger(typeof(InterpolationView));
        private InterpolationPresenter _presenter;
        private System.Windows.Forms.ComboBox cbCountries;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnPlzSearch;
        private System.Windows.Forms.BindingSource CountriesBinding;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox tbSelectedLocation;
        private System.Windows.Forms.TextBox tbPCode;
        private System.Windows.Forms.TextBox tbState;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.WebBrowser mapBrowser;
        /// <summary>
        /// Set at construction and by SetOnline, cleared by the first MapLoadCompleted that reaches
        /// the presenter, so only that first load notification triggers CountrySelected.
        /// </summary>
        private bool _listenToMapLoadCompleted = true;
        private System.Windows.Forms.Label lbProgress;
        private NewProgressBar progressBar;
        private System.Windows.Forms.PictureBox waitImg;
        private System.Windows.Forms.Button btnCheckConnection;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.RadioButton rbCitySearch;
        private System.Windows.Forms.RadioButton rbPlz;
        private System.Windows.Forms.TextBox MessageContainer;

        public InterpolationView()
        {
            InitializeComponent();
            // Every Script message published on the bus is run against the map page by
            // ExecuteScript.
            MessageBus<Script>.Instance.MessageReceiver +=
                ExecuteScript;
            GuiConfigurator.Instance.ConfigureControls(this);
            // Lets scripts in the map page call this control's public methods, such as
            // NewMapLocationClicked and MapLoadCompleted.
            mapBrowser.ObjectForScripting = this;
            // A Notice raised anywhere replaces the text of the read-only message box.
            DomainEvents.Register<Notice>((s) => MessageNotifier(s.Message));
        }

        private void MessageNotifier(string message)
        {
            try
            {
                // BeginInvoke moves the update onto the UI thread, so notices can be raised from
                // any thread. If the control has no window handle yet, BeginInvoke throws, and the
                // empty catch drops the message.
                BeginInvoke((MethodInvoker) (() => MessageContainer.Text = Environment.NewLine + message));
            }
            catch
            {}
        }
        #region"Interface Implements"
        public void AttachPresenter(InterpolationPresenter presenter)
        {
            _presenter = presenter;
        }
        public void SetCountries(System.Collections.Generic.ICollection<Country>  countries)
        {
            // Sort is cleared before DataSource is swapped so the old sort is not applied to the
            // new list, whose property set may differ. The list comes sorted by the display
            // column from the country model; a List<T> cannot be sorted by the binding.
            CountriesBinding.Sort = null;
            CountriesBinding.DataSource = countries;
            cbCountries.DataSource = CountriesBinding;
            // SelectedValue is the country's wmo3 property, and SetSelectedCountry selects a
            // country by that value.
            cbCountries.ValueMember = "wmo3";
            // The display property name comes from the presenter, so this call fails if no
            // presenter is attached.
            cbCountries.DisplayMember = _presenter.GetDisplayMember();
        }
        private void ExecuteScript(object sender, MessageBusEventArgs<Script> e)
        {
            try
            {
                // Scripts are dropped while the control is hidden or before any page has loaded.
                if (Visible && mapBrowser.Document != null)
                {
                    // Command names the page's script function and Args holds its arguments; an
                    // InvalidCastException from this call is swallowed.
                    mapBrowser.Document.InvokeScript(e.Message.Command, e.Message.Args);
                }
            }
            catch (InvalidCastException)
            {
                // nothing to do
            }
        }
        public void SelectedLocation(string id)
        {
            _presenter.SelectedLocation(id);
            // OK stays disabled until some path supplies a location: this method, a map click or a
            // postal code result.
            btnOk.Enabled = true;
        }
        private void ClearTextFields()
        {
            tbSelectedLocation.Text = string.Empty;
            tbPCode.Text = string.Empty;
            tbState.Text = string.Empty;
            // Tag holds the chosen ILocation. Clearing it makes btnOk_Click do nothing until a new
            // location is set.
            tbSelectedLocation.Tag = null;
        }
        private void BtnPlzSearchClick(object sender, EventArgs e)
        {
            Search();
        }
        private void Search()
        {
            // Empty text starts no search. City search is the default because the designer checks
            // rbCitySearch.
            if (!string.IsNullOrEmpty(tbSearch.Text))
            {
                if (rbPlz.Checked)
                {
                    PostalCodeSearch();
                }
                else
                {
                    CitySearch();
                }
            }
        }
        private void CitySearch()
        {
            ClearTextFields();
            // The busy state disables country, search box and button until the presenter calls
            // HideBusyImage.
            ShowBusyImage();
            // SelectedItem is null when no country is selected, and the presenter then receives
            // null.
            var country = (Country) cbCountries.SelectedItem;
            _presenter.CitySearch(country, tbSearch.Text);
        }
        private void PostalCodeSearch()
        {
            ClearTextFields();
            ShowBusyImage();
            var country = (Country)cbCountries.SelectedItem;
            _presenter.PostalCodeSearch(country, tbSearch.Text);
        }
        public void SetLocation(ILocation location)
        {
            EnableLocationFields();
            tbSelectedLocation.Text = location.Name;
            tbSelectedLocation.Tag = location;
        }

        public void MapLoadCompleted()
        {
            // Both conditions must hold. The flag is cleared only after CountrySelected has been
            // called, so later page loads are ignored until SetOnline re-arms it.
            if(_presenter != null)
                if (_listenToMapLoadCompleted)
                {
                    _presenter.CountrySelected();
                    _listenToMapLoadCompleted = false;
                }
        }
        #region "Javascript"
        // called from map
        public void NewMapLocationClicked(string newloc)
        {
            // called from map on (new) clicked
            EnableLocationFields();
            // The map passes its location as a plain string, and the presenter turns it into a
            // location.
            _presenter.NewMapLocation(newloc);
            btnOk.Enabled = true;
            tbSelectedLocation.Focus();
        }
        #endregion

        public void SetSelectedCountry(string selectedCountry)
        {
            cbCountries.SelectedValue = selectedCountry;
        }
        /// <summary>
        /// Shows the bar on the first report; CreateCompleted hides it and resets it to zero.
        /// </summary>
        public void ReportProcess(int progressPercentage, string s)
        {
            progressBar.Visible = true;
            progressBar.Value = progressPercentage;
            lbProgress.Text = s;
        }

        public void CreateCompleted()
        {
            progressBar.Visible = false;
            progressBar.Value = 0;
            lbProgress.Text = "";
        }

        public void SearchSuccess()
        {
            // Only the image is hidden. The controls disabled by ShowBusyImage stay disabled until
            // HideBusyImage runs.
            waitImg.Visible = false;
        }

        public void SetOffLine()
        {
            mapBrowser.Visible = false;
            btnCheckConnection.Visible = true;
        }

        public void SetOnline()
        {
            mapBrowser.Visible = true;
            btnCheckConnection.Visible = false;
            // Re-arms the flag so the next MapLoadCompleted applies the selected country again.
            _listenToMapLoadCompleted = true;

            // With the "local" toggle, the map reloads in the UI language. For example, a UI
            // culture of de-CH puts "de" into the URL.
            if (FeatureToggle.IsOn("local"))
            {
                string locale = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                var url = string.Format("http://maps/map/lang/{0}/new", locale);
                mapBrowser.Url = new Uri(url);
                mapBrowser.Refresh();
            }
            
        }
        #endregion
        
        private void BtnCheckConnectionClick(object sender, EventArgs e)
        {
            _presenter.ShowView();
        }
        private void TbSearchPhrase(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the search box starts the same search as the button.
            if (e.KeyCode == Keys.Return)
            {
                Search();
            }                
        }
        private void Timer1Tick(object sender, EventArgs e)
        {
            // The timer is stopped before the call, so each tick calls CountrySelected once. The
            // designer sets the delay after DocumentCompleted to 4000 ms.
            timer1.Enabled = false;
            _presenter.CountrySelected();            
        }
        public void HideBusyImage()
        {
            waitImg.Visible = false;
            cbCountries.Enabled = true;
            btnPlzSearch.Enabled = true;
            tbSearch.Enabled = true;
        }
        private void ShowBusyImage()
        {
            waitImg.Visible = true;
            cbCountries.Enabled = false;
            btnPlzSearch.Enabled = false;
            tbSearch.Enabled = false;
        }
        private void mapBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            timer1.Enabled = true;
        }
        public void SetBrowserUri(string url)
        {

            // The Uri constructor throws UriFormatException for a relative or malformed string.
            var uri = new Uri(url);

            mapBrowser.Url = uri;
        }
        public void SetPostalCodeSearchResult(System.Collections.Generic.IList<ILocation>  foundLocations)
        {
            // Only the first hit is used; an empty list throws ArgumentOutOfRangeException here.
            ILocation location = foundLocations[0];
            EnableLocationFields();
            tbSelectedLocation.Text = location.Name;
            tbSelectedLocation.Tag = location;
            tbPCode.Text = location.PCode;
            btnOk.Enabled = true;       
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Raises a help request with a fixed topic id for whatever handler is registered.
            DomainEvents.Raise(new ShowHelpId(){Id = "4030"});

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _presenter.CloseParent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            log.Debug("start creating data");
            // An empty name only focuses and highlights the field; no data is created.
            if (string.IsNullOrEmpty(tbSelectedLocation.Text))
            {
                log.Debug("SelectedLocation text is empty");
                tbSelectedLocation.Focus();
                tbSelectedLocation.BackColor = System.Drawing.Color.LightBlue;
                return;                
            }
            // Text typed without a selected location leaves Tag null, and the click then does
            // nothing.
            if (tbSelectedLocation.Tag != null)
            {
                // The Tag must hold a concrete Location, not just an ILocation, or this cast
                // throws.
                var loc = (Location) tbSelectedLocation.Tag;
                var country = (Country) cbCountries.SelectedItem;
                if (country != null)
                {
                    // The same data source and start and end years are stamped on every created
                    // location. State, postal code and name come from the editable fields, so any
                    // user edits to them override the looked-up values.
                    loc.DSource = "Meteonorm 6.1 (i)";
                    loc.GStart = 1981;
                    loc.GEnd = 2000;
                    loc.State = tbState.Text;
                    loc.PCode = tbPCode.Text;
                    loc.Name = tbSelectedLocation.Text;
                    log.Debug("call create wbv for loc" + loc);
                    _presenter.CreateWbv(loc);
                }
                else
                {
                    log.Debug("country is null");
                    MessageBox.Show(Properties.Resources.no_country_selected);
                }                
            }          
        }
        public void ConfigGui()
        {
            ClearTextFields();
            tbSearch.Text = string.Empty;
            btnOk.Enabled = false;
            DisableLocationFields();
            tbSelectedLocation.Text = "";
            tbPCode.Text = "";
            tbState.Text = "";
            // set the current culture to be shipped to the worker threads.
            _presenter.CultureInfo = Thread.CurrentThread.CurrentUICulture;
        }

       

        private void DisableLocationFields()
        {
            tbSelectedLocation.Enabled = false;
            tbState.Enabled = false;            
            tbPCode.Enabled = false;
        }
        private void EnableLocationFields()
        {
            tbSelectedLocation.Enabled = true;
            tbState.Enabled = true;            
            tbPCode.Enabled = true;                
        }


        public void ClearMessageContainer()
        {
            MessageContainer.Text = "";
        }

        private void cbCountries_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Rufe Presenter, um Kartenausschnitt z. B. zu ändern
            _presenter.CountrySelected(cbCountries.SelectedItem as Country);
        }

        private void tbSelectedLocation_KeyUp(object sender, KeyEventArgs e)
        {

            // Each key release sends the current name text to the presenter, which passes it to
            // the map popup.
            _presenter.SetTextInPopup(tbSelectedLocation.Text);
        }

        public void RefreshMapBrowser()
        {
            mapBrowser.Refresh();
        }
    }
}
