/*
 * Hosts a GMap.NET map beside country and state pickers, a filterable location list and a postal
 * code search. It passes user actions to a GMapPresenter and receives lists, bounds and markers
 * through its public Set and Mark methods. AttachPresenter has to run before the user interacts,
 * because most handlers call _presenter directly. The ListenToMapLoadCompleted flag ties the flow
 * together: choosing a country or going online sets it, and the next MapLoadCompleted consumes it
 * to fit the country's bounds and pick a city.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;


namespace QuareTix.MeteoSynModul
{
    public class GMapView : UserControl, IView
    {
        /// <summary>
        /// Set only by AttachPresenter; of the handlers here, only MapLoadCompleted and timer1_Tick
        /// tolerate it being null.
        /// </summary>
        private GMapPresenter _presenter;

        private PointLatLng center = new PointLatLng(52.52, 13.40);
        /// <summary>
        /// The one overlay that MarkLocation adds markers to; code here only adds, so markers
        /// accumulate.
        /// </summary>
        private GMapOverlay overlay;

        private System.Windows.Forms.ComboBox cbCountries;
        private System.Windows.Forms.TextBox search;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.BindingSource CountriesBinding;
        private System.Windows.Forms.BindingSource CitiesBinding;
        private System.Windows.Forms.Timer filterTimer;
        private System.Windows.Forms.ComboBox cbStates;
        private System.Windows.Forms.ListBox LocationList;
        private System.Windows.Forms.TextBox tbPlzSearch;
        private System.Windows.Forms.Button btnPlzSearch;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ContextMenuStrip LocationsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem showInFolder;
        private System.Windows.Forms.PictureBox waitImg;
        private System.Windows.Forms.Button btnCheckConnection;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnNew;
        private GMap.NET.WindowsForms.GMapControl gmap;
        private System.Windows.Forms.TrackBar trZoom;

        /// <summary>
        /// One-shot switch: while true, the next MapLoadCompleted fits the selected country's
        /// bounds and selects a city, then turns it false.
        /// </summary>
        public bool ListenToMapLoadCompleted = true;

        private System.ComponentModel.IContainer components = null;


        public GMapView()
        {
            InitializeComponent();
            GuiConfigurator.Instance.ConfigureControls(this);

            gmap.MapProvider = GMap.NET.MapProviders.GMapProviders.BingMap;

            gmap.SetCurrentPositionByKeywords("Berlin, Germany");
            // center is Berlin, so the start stays there also when no geocoder answers the
            // keywords above.
            gmap.Position = center;
            // InitializeComponent left MinZoom and MaxZoom both at 2; these lines widen the range
            // to 1 through 17, the same top as trZoom.Maximum, and start at zoom 6.
            gmap.MinZoom = 1;
            gmap.MaxZoom = 17;
            gmap.Zoom = 6;

            gmap.MarkersEnabled = true;

            overlay = new GMapOverlay(gmap, "marker");

            gmap.Overlays.Add(overlay);
        }
        public void AttachPresenter(GMapPresenter presenter)
        {
            _presenter = presenter;
        }


        /// <summary>
        /// Reduces the location text to its city part via MapBrowserLocation and lets the presenter
        /// mark the cities nearest to it.
        /// </summary>
        public void GetNearest(string location)
        {
            var city = new MapBrowserLocation(location).city;
            _presenter.MarkNearestCities(city);
        }

        public void InitMap()
        {
          
        }

        public void Notify(string message)
        {
            DomainEvents.Raise<Notice>(new Notice() { Message = message });
        }

        public void SelectedLocation(string ID)
        {
            _presenter.GetCity(ID);
        }

        public void SetActualBorders(string jsBborder)
        {
            _presenter.SetActualBorders(jsBborder);
        }

        public void SetCities(IList<ILocation> cities)
        {
           
            // The binding source and the list box get the same list; ValueMember ID is what lets
            // SetSelectedLocation pick an entry by its Guid.
            CitiesBinding.DataSource = cities;
            LocationList.DataSource = cities;
            LocationList.ValueMember = "ID";
            LocationList.DisplayMember = "Name";
        }

        public void SetCountries(List<Country> countries)
        {
            CountriesBinding.DataSource = countries;
            // The combo reads countries through CountriesBinding, keyed by wmo3 so
            // SetSelectedCountry can select by that code; the display property comes from the
            // presenter.
            cbCountries.DataSource = CountriesBinding;
            cbCountries.ValueMember = "wmo3";
            cbCountries.DisplayMember = _presenter.GetDisplayMember();

        }

        /// <summary>
        /// Hides the states combo unless the list has a non-empty entry: for a null or all-empty
        /// list it stays hidden and keeps its old DataSource; for a list like "", "A" it is shown
        /// and bound to the whole list, empty entry included.
        /// </summary>
        public void SetStates(List<string> states)
        {
            cbStates.Visible = false;
            if(states != null)
                for (int i = 0; i < states.Count; i++)
                {
                    if(!String.IsNullOrEmpty(states[i]))
                    {
                        cbStates.Visible = true;
                        cbStates.DataSource = states;
                        break;
                    }
                    
                }
                
        }

        public void MapLoadCompleted()
        {
            if (_presenter != null)
            {
                // Fits the selected country's bounds, clears the flag so later map-load calls do
                // nothing, then passes the current list selection to the presenter.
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

        /// <summary>
        /// Disables the search inputs and shows the wait image; they come back only when
        /// HideBusyImage runs, directly or through SearchSuccess. The selected combo item must be a
        /// Country for the cast.
        /// </summary>
        private void PostalCodeSearch()
        {
            ShowBusyImage();
            var c = (Country) cbCountries.SelectedItem;
            _presenter.PostalCodeSearch(c, tbPlzSearch.Text);
        }

        private void LocationListChanged(object sender, EventArgs e)
        {
            SetSelectedCity();
        }

        /// <summary>
        /// Debounce: each change restarts the timer, so three quick keystrokes give one filter call
        /// 500 ms after the last one; the 500 replaces the designer's 200.
        /// </summary>
        private void SearchTextChanged(object sender, EventArgs e)
        {
            filterTimer.Stop();
            filterTimer.Interval = 500;
            filterTimer.Enabled = true;
        }

        private void FilterTimerTick(object sender, EventArgs e)
        {
            // Disabling first makes the timer fire once per pause instead of every 500 ms.
            filterTimer.Enabled = false;
            SetCities(_presenter.FilterCities(this.search.Text, (string)cbStates.SelectedItem));
        }

        private void StatesList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            List<ILocation> cities = _presenter.GetCitiesForState((string)cbStates.SelectedItem);

            SetCities(cities);
        }

        private void LocationList_KeyUp(object sender, KeyEventArgs e)
        {
            SetSelectedCity();
        }

        private void SetSelectedCity()
        {
            // Skips an empty list; otherwise the selected item, which must be a Location for the
            // cast and may be null, goes to the presenter.
            if (LocationList.Items.Count > 0)
            {
                var city = (Location) LocationList.SelectedItem;
                _presenter.SetSelectedCity(city);
            }
        }

        public void SetSelectedCountry(Country c)
        {
            // Works only after SetCountries has set ValueMember to wmo3.
            cbCountries.SelectedValue = c.wmo3;
        }

        /// <summary>
        /// Hides groupBox1, which holds the location list, its search box and btnNew; SetMapMode
        /// shows it again.
        /// </summary>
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

        private void cbCountries_SelectionChangeCommitted(Object sender, EventArgs e)
        {
            // Re-arms the flag so the next map load fits the new country; clearing a non-empty
            // search box also fires SearchTextChanged, so the list is refiltered 500 ms later.
            ListenToMapLoadCompleted = true;
            search.Text = "";
            var c = (Country) cbCountries.SelectedItem;
            _presenter.CountrySelected(c.wmo3);
        }

        public void SetSelectedLocation(ILocation selected)
        {
            // Relies on ValueMember ID from SetCities, so the Guid selects the matching list
            // entry.
            LocationList.SelectedValue = selected.ID;
        }

        public void SearchSuccess()
        {
            HideBusyImage();
        }

        public void SetOffLine()
        {
            // Swaps the map for the check-connection button; SetOnline reverses this and re-arms
            // the flag so the first load after reconnecting fits bounds.
            gmap.Visible = false;
            btnCheckConnection.Visible = true;

        }

        private void btnCheckConnection_Click(object sender, EventArgs e)
        {
            _presenter.ShowView();
        }

        public void SetOnline()
        {
            gmap.Visible = true;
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
            if(e.KeyCode == Keys.Return)
                PostalCodeSearch();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled first, so each start of timer1 gives a single bounds fit 2000 ms later.
            timer1.Enabled = false;
            if (_presenter != null)
                _presenter.SetBoundingForSelectedCountry();
        }

        public void HideBusyImage()
        {
            waitImg.Visible = false;
            cbCountries.Enabled = true;
            cbStates.Enabled = true;
            btnPlzSearch.Enabled = true;
            tbPlzSearch.Enabled = true;
        }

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

        private void btnNew_Click(object sender, EventArgs e)
        {
            // As on the list and map tabs: the dialog over this view, then the cities are
            // refetched and the selected country is pushed again, so a new location appears.
            CreateView view = MeteoIoC.Resolve<CreateView>();
            view.ShowInterpolation(this);
            _presenter.RefreshCitiesModel();
            _presenter.SetSelectedCountryInView();
        }

        public void ShowInterpolationButton(bool withInterpolation)
        {
            btnNew.Visible = withInterpolation;
        }

        private void cbCountries_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        public void CenterMap(string wmo3)
        {
            // The wmo3 code goes to the map as geocoding keywords, not as coordinates.
            gmap.SetCurrentPositionByKeywords(wmo3);
        }

        public void SetBounds(Bounding bounding)
        {
            // Top-left is North/West and the size is the absolute spans: North 55, South 47, West
            // 6, East 15 give corner (55, 6) and a size of 8 by 9, which the map then zooms to
            // fit.
            var rec = new RectLatLng();
            rec.LocationTopLeft = new PointLatLng(bounding.North, bounding.West);
            var size = new SizeLatLng();
            double height = Math.Abs(bounding.North - bounding.South);
            double width = Math.Abs(bounding.East - bounding.West);
            size.HeightLat = height;
            size.WidthLng = width;
            rec.Size = size;
            gmap.SetZoomToFitRect(rec);

        }

        public void MarkLocation(ILocation city)
        {
            // Adds a green marker with the name as tooltip and moves the map centre onto it;
            // earlier markers stay.
            PointLatLng pl = new PointLatLng(){Lat = city.Lat, Lng = city.Lon};
            GMapMarker markergreenbig = new GMapMarkerGoogleGreen(pl);
            markergreenbig.ToolTipText = city.Name;
            overlay.Markers.Add(markergreenbig);
            gmap.Position = pl;
            gmap.CanDragMap = true;
        }


        private void gmap_OnMarkerClick(GMapMarker item, MouseEventArgs e)
        {
            // For markers from MarkLocation the tooltip is the location name.
            MessageBox.Show(item.ToolTipText);

        }

        private void trZoom_ValueChanged(object sender, EventArgs e)
        {
            // The trackbar tops out at 17, the map's MaxZoom, so its value is used directly as the
            // zoom level.
            gmap.Zoom = trZoom.Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring; the gmap zoom limits set here are replaced in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMapView));
            this.cbCountries = new System.Windows.Forms.ComboBox();
            this.search = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.LocationList = new System.Windows.Forms.ListBox();
            this.LocationsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showInFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.waitImg = new System.Windows.Forms.PictureBox();
            this.tbPlzSearch = new System.Windows.Forms.TextBox();
            this.btnPlzSearch = new System.Windows.Forms.Button();
            this.cbStates = new System.Windows.Forms.ComboBox();
            this.CountriesBinding = new System.Windows.Forms.BindingSource(this.components);
            this.CitiesBinding = new System.Windows.Forms.BindingSource(this.components);
            this.filterTimer = new System.Windows.Forms.Timer(this.components);
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnCheckConnection = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gmap = new GMap.NET.WindowsForms.GMapControl();
            this.trZoom = new System.Windows.Forms.TrackBar();
            this.groupBox1.SuspendLayout();
            this.LocationsContextMenu.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountriesBinding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CitiesBinding)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // cbCountries
            // 
            resources.ApplyResources(this.cbCountries, "cbCountries");
            this.cbCountries.FormattingEnabled = true;
            this.cbCountries.Name = "cbCountries";
            this.cbCountries.SelectedIndexChanged += new System.EventHandler(this.cbCountries_SelectedIndexChanged);
            this.cbCountries.SelectionChangeCommitted += new System.EventHandler(this.cbCountries_SelectionChangeCommitted);
            // 
            // search
            // 
            resources.ApplyResources(this.search, "search");
            this.search.Name = "search";
            this.search.TextChanged += new System.EventHandler(this.SearchTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnNew);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.LocationList);
            this.groupBox1.Controls.Add(this.search);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // LocationList
            // 
            this.LocationList.ContextMenuStrip = this.LocationsContextMenu;
            this.LocationList.FormattingEnabled = true;
            resources.ApplyResources(this.LocationList, "LocationList");
            this.LocationList.Name = "LocationList";
            this.LocationList.Click += new System.EventHandler(this.LocationListChanged);
            this.LocationList.SelectedIndexChanged += new System.EventHandler(this.LocationList_SelectedIndexChanged);
            this.LocationList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.LocationList_KeyUp);
            // 
            // LocationsContextMenu
            // 
            this.LocationsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showInFolder});
            this.LocationsContextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.LocationsContextMenu, "LocationsContextMenu");
            this.LocationsContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.LocationsContextMenu_ItemClicked);
            // 
            // showInFolder
            // 
            this.showInFolder.Name = "showInFolder";
            resources.ApplyResources(this.showInFolder, "showInFolder");
            this.showInFolder.Click += new System.EventHandler(this.showInFolder_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.waitImg);
            this.groupBox3.Controls.Add(this.tbPlzSearch);
            this.groupBox3.Controls.Add(this.btnPlzSearch);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // waitImg
            // 
            resources.ApplyResources(this.waitImg, "waitImg");
            this.waitImg.Name = "waitImg";
            this.waitImg.TabStop = false;
            // 
            // tbPlzSearch
            // 
            resources.ApplyResources(this.tbPlzSearch, "tbPlzSearch");
            this.tbPlzSearch.Name = "tbPlzSearch";
            this.tbPlzSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPlzSearch_KeyDown);
            // 
            // btnPlzSearch
            // 
            this.btnPlzSearch.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.btnPlzSearch, "btnPlzSearch");
            this.btnPlzSearch.Name = "btnPlzSearch";
            this.btnPlzSearch.UseVisualStyleBackColor = true;
            this.btnPlzSearch.Click += new System.EventHandler(this.btnPlzSearch_Click);
            // 
            // cbStates
            // 
            this.cbStates.FormattingEnabled = true;
            resources.ApplyResources(this.cbStates, "cbStates");
            this.cbStates.Name = "cbStates";
            this.cbStates.SelectionChangeCommitted += new System.EventHandler(this.StatesList_SelectionChangeCommitted);
            // 
            // filterTimer
            // 
            this.filterTimer.Interval = 200;
            this.filterTimer.Tick += new System.EventHandler(this.FilterTimerTick);
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox5.Controls.Add(this.cbCountries);
            this.groupBox5.Controls.Add(this.cbStates);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // btnCheckConnection
            // 
            resources.ApplyResources(this.btnCheckConnection, "btnCheckConnection");
            this.btnCheckConnection.Name = "btnCheckConnection";
            this.btnCheckConnection.UseVisualStyleBackColor = true;
            this.btnCheckConnection.Click += new System.EventHandler(this.btnCheckConnection_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // gmap
            // 
            this.gmap.Bearing = 0F;
            this.gmap.CanDragMap = true;
            this.gmap.GrayScaleMode = false;
            this.gmap.LevelsKeepInMemmory = 5;
            resources.ApplyResources(this.gmap, "gmap");
            this.gmap.MarkersEnabled = true;
            this.gmap.MaxZoom = 2;
            this.gmap.MinZoom = 2;
            this.gmap.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
            this.gmap.Name = "gmap";
            this.gmap.NegativeMode = false;
            this.gmap.PolygonsEnabled = true;
            this.gmap.RetryLoadTile = 0;
            this.gmap.RoutesEnabled = true;
            this.gmap.ShowTileGridLines = false;
            this.gmap.Zoom = 0D;
            this.gmap.OnMarkerClick += new GMap.NET.WindowsForms.MarkerClick(this.gmap_OnMarkerClick);
            // 
            // trZoom
            // 
            resources.ApplyResources(this.trZoom, "trZoom");
            this.trZoom.Maximum = 17;
            this.trZoom.Name = "trZoom";
            this.trZoom.ValueChanged += new System.EventHandler(this.trZoom_ValueChanged);
            // 
            // GMapView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trZoom);
            this.Controls.Add(this.gmap);
            this.Controls.Add(this.btnCheckConnection);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox1);
            this.Name = "GMapView";
            this.Enter += new System.EventHandler(this.MapView_Enter);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.LocationsContextMenu.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountriesBinding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CitiesBinding)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trZoom)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
