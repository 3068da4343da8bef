/*
 * A Windows Forms dialog that lets the user pick a climate location on a map, list, import or
 * optional new-map tab, and on OK records the choice through IMeteoSynApi and closes. The
 * constructor fixes the UI culture, builds the controls, subscribes to domain events and installs
 * an application-wide message filter. Load starts a BackgroundWorker that sets up MeteoIoC and, on
 * a new installation, fills the database while a splash form shows progress. Its completion
 * handler restores the last country and location and opens a tab. Each tab change resolves a fresh
 * presenter and hosts it in that tab page. OK may first build a missing location file on a second
 * worker before the selection is written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using QuareTix.MeteoSynModul.Properties;
using log4net;
using log4net.Config;

namespace QuareTix.MeteoSynModul
{
    [ComVisible(true)]
    public class MeteoSynModul : Form, IMessageFilter
    {
        /// <summary>
        /// Shared by every instance; it is only written to after the constructor's
        /// XmlConfigurator.Configure call has set up log4net.
        /// </summary>
        public static ILog Log = LogManager.GetLogger(typeof (MeteoSynModul));
        /// <summary>
        /// Win32 call used once initialization finishes, so the read-only message box shows no
        /// blinking caret.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern long HideCaret(IntPtr hwnd);
        private readonly UserSettings _userSettings;
        /// <summary>
        /// Read once from the "interpolation" toggle in the constructor, then passed to each
        /// presenter and to ConfigObj during initialization.
        /// </summary>
        private readonly bool _withInterpolation;
        private CultureInfo _ci;
        private ICitiesModel _citiesModel;
        private ICountryModel _cm;
        private GMapPresenter _gMapPresenter;
        /// <summary>
        /// Topic ID opened by the help key and the Help button; each Show*View method overwrites
        /// it, and the SetHelpId event can too.
        /// </summary>
        private string _helpId;
        private Form _helpForm;
        private ListPresenter _listPresenter;
        private MapPresenter _map;
        private IMeteoSynApi _meteoSynApi;
        /// <summary>
        /// Replaced by a new SplashForm each time OK starts a file creation, so later progress and
        /// close calls target the newest one.
        /// </summary>
        private SplashForm _splash = new SplashForm();
        private WbvImportPresenter _wbvImport;
        private WebHelper _webHelper;
        /// <summary>
        /// Set inside InitializeApplication from the sender; it is the startup worker only, not the
        /// one OK starts.
        /// </summary>
        private BackgroundWorker _worker;

        private IContainer components = null;
        private Label SelectedWbv;
        private TabControl tabControl1;
        private TabPage tbSelect;
        private TabPage tbImport;
        private GroupBox groupBox1;
        private TextBox MessageContainer;
        private GroupBox groupBox2;
        private Button btnCancel;
        private Button btnOK;
        private TabPage tbList;
        private Button btnHelp;
        private Button btnShowLogFile;
        private TabPage tbNewMap;

        public MeteoSynModul()
        {
            // Names the thread only if no name exists yet, because a thread's name can be set just
            // once.
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = "Main";
            }

            XmlConfigurator.Configure();
            Log.Info(Info.GetVersionString());

            _userSettings = new UserSettings();
            _withInterpolation = FeatureToggle.IsOn("interpolation");

            // Must run before InitializeComponent, because ApplyResources there reads the current
            // UI culture to choose localized texts and layout.
            SetGuiLanguage();
            InitializeComponent();
            RegisterEvents();

            GuiConfigurator.Instance.ConfigureControls(this);

            // The filter sees messages from the whole application's message loop, not only this
            // form, so the help key works whichever control has focus.
            Application.AddMessageFilter(this);

            // tbNewMap is created in InitializeComponent but never added there; this toggle is the
            // only place the tab joins the control.
            if (FeatureToggle.IsOn("newmap"))
                tabControl1.Controls.Add(tbNewMap);
        }

        /// <summary>
        /// Watches for message 0x100 carrying WParam 0x70 and opens context help for the current
        /// _helpId. Returning true swallows that message so no control handles it; false lets every
        /// other message through.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x100:
                    if ((int) m.WParam == 0x70)
                    {
                        ShowContextHelp();
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Handlers run on the thread that raises the event, so each handler that touches controls
        /// marshals through BeginInvoke. DomainMessage is registered separately in Load.
        /// </summary>
        private void RegisterEvents()
        {
            DomainEvents.Register<LocationIsSelected>(s => SetSelectedLocation(s.Location));
            DomainEvents.Register<ShowHelpId>(s => ShowContextHelp(s.Id));
            DomainEvents.Register<SetHelpId>(s => SetContextHelp(s.Id));
            DomainEvents.Register<ErrorOccured>(s => MessageNotifier(s.Message));
            DomainEvents.Register<Notice>(s => MessageNotifier(s.Message));
        }

        private void EnableButtons()
        {
            btnCancel.Enabled = true;
            btnHelp.Enabled = true;
            btnShowLogFile.Enabled = true;
        }

        /// <summary>
        /// Turns the configured language into a CultureInfo for the UI thread. A three-letter code
        /// is mapped first, e.g. "deu" gives "de". An unknown code such as "ger" maps to null, the
        /// CultureInfo constructor then throws, and the catch falls back to English. Any other
        /// failure, including a null key before Trim, also ends in English.
        /// </summary>
        private void SetGuiLanguage()
        {
            try
            {
                string languageKey = ConfigurationHelper.GetLang();

                languageKey = languageKey.Trim();
                if (languageKey.Length == 3)
                {
                    var mapping =
                        new System.Collections.Generic.
                            Dictionary<string, string>
                            {
                                {"ita", "it"},
                                {"deu", "de"},
                                {"fra", "fr"},
                                {"spa", "es"},
                                {"esp", "es"},
                                {"eng", "en"}
                            };

                    string key;
                    mapping.TryGetValue(languageKey, out key);
                    languageKey = key;
                }
                _ci = new CultureInfo(languageKey);
                Thread.CurrentThread.CurrentUICulture = _ci;
            }
            catch (Exception exception)
            {
                Log.Error("ui culture", exception);
                _ci = new CultureInfo("en");
                Thread.CurrentThread.CurrentUICulture = _ci;
            }
        }

        /// <summary>
        /// Stores the location even when it is null, but only a non-null one updates the label and
        /// enables OK.
        /// </summary>
        private void SetSelectedLocation(Location loc)
        {
            _citiesModel.SelectedLocationHolder = loc;
            if (loc != null)
            {
                BeginInvoke(new MethodInvoker(() => SelectedWbv.Text = loc.Name));
                BeginInvoke(new MethodInvoker(() => { btnOK.Enabled = true; }));
            }
        }

        private void ShowMessage(string message)
        {
            BeginInvoke(new MethodInvoker(() => MessageContainer.Text = message));
        }

        /// <summary>
        /// Replaces the box text rather than appending; only the newest message is shown, after a
        /// leading line break.
        /// </summary>
        private void MessageNotifier(string message)
        {
            BeginInvoke(
                new MethodInvoker(
                    () =>
                    MessageContainer.Text = Environment.NewLine + message
                    ));
        }

        /// <summary>
        /// The presenter is resolved anew on every call, so each visit to the tab builds a fresh
        /// view inside tbSelect.
        /// </summary>
        private void ShowMapView()
        {
            MessageContainer.Text = "";
            _helpId = "4000";
            _map = MeteoIoC.Resolve<MapPresenter>();
            _map.AllowInterpolation(_withInterpolation);
            _map.SetParent(tbSelect);
            _map.ShowView();
        }

        private void ShowImportView()
        {
            MessageContainer.Text = "";
            _helpId = "4020";
            _wbvImport = MeteoIoC.Resolve<WbvImportPresenter>();
            _wbvImport.AllowInterpolation(_withInterpolation);
            _wbvImport.SetParent(tbImport);
            _wbvImport.ShowView();
        }

        private void ShowGmapView()
        {
            MessageContainer.Text = "";
            _helpId = "4020";
            _gMapPresenter = MeteoIoC.Resolve<GMapPresenter>();
            _gMapPresenter.SetParent(tbNewMap);
            _gMapPresenter.ShowView();
        }

        /// <summary>
        /// Copies the master database on the UI thread before the worker starts. Setting nosplash
        /// only hides the splash, while progress is still sent to it.
        /// </summary>
        private void MeteoSynModul_Load(object sender, EventArgs e)
        {
            DomainEvents.Register<DomainMessage>(s => ShowMessage(s.Content));
            // Initialization runs on a worker so the splash keeps repainting. The worker is
            // created on the UI thread, so its progress and completion events come back on that
            // thread.
            Maintenance.CopyMasterDBIfNecessary();

            var worker = new BackgroundWorker();
            if (!FeatureToggle.IsOn("nosplash"))
            {
                _splash.TopMost = true;
                _splash.Show();
            }
            worker.DoWork += InitializeApplication;
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += ProgressChanged;
            worker.RunWorkerCompleted += InitializeCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread and passes the percentage and optional text from ReportProgress to
        /// the splash.
        /// </summary>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var userState = e.UserState as string;
            _splash.ProgressChanged(e.ProgressPercentage, userState);
        }

        /// <summary>
        /// Runs on the UI thread once InitializeApplication returns. Errors inside DoWork are
        /// caught there, so this code runs even after a failed setup.
        /// </summary>
        private void InitializeCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Log.Info("Initialized Completed");

            try
            {
                _webHelper = MeteoIoC.Resolve<WebHelper>();
                _meteoSynApi = MeteoIoC.Resolve<IMeteoSynApi>();
                _citiesModel = MeteoIoC.Resolve<ICitiesModel>();

                // Clears the "last selection OK" flag first; it is set again only if a stored
                // location is found below or OK confirms one.
                _meteoSynApi.SetLastSelectionFalse();

                SetSelectedCountry();

                // The single | evaluates both sides, so the map server is always checked. An
                // unreachable server forces the list tab even when the map was last used.
                if (_userSettings.LastSelectedTab == "list" |
                    _webHelper.MapServerIsReachable() == false)
                {
                    tabControl1.SelectedTab = tbList;
                    ShowListView();
                }
                else
                {
                    // SelectedIndex starts at 0, so choosing tbSelect raises no change event; the
                    // explicit ShowMapView call is what builds the map view.
                    tabControl1.SelectedTab = tbSelect;
                    ShowMapView();
                }

                _splash.Close();
                tabControl1.Enabled = true;
                if (_citiesModel.SelectedLocationHolder != null)
                {
                    SelectedWbv.Text = _citiesModel.SelectedLocationHolder.Name;
                    _meteoSynApi.SetLastSelectionOk();
                }
            }
            catch (Exception exception)
            {
                Log.Error("init failed", exception);
                BeginInvoke(new MethodInvoker(() => { _splash.Close(); }));
                BeginInvoke(new MethodInvoker(() => MessageContainer.Text = exception.Message));
            }
            // Runs whether or not setup failed, so Cancel, Help and the log button stay usable
            // after an error.
            EnableButtons();
            HideCaret(MessageContainer.Handle);
        }

        /// <summary>
        /// Loads the last country from the API, using "DEU" when none is stored, and enables OK. A
        /// failure shows the message and reveals the log-folder button.
        /// </summary>
        public void SetSelectedCountry()
        {
            try
            {
                _cm = MeteoIoC.Resolve<ICountryModel>();
                string lastSelectedCountry = _meteoSynApi.GetSelectedCountry();
                if (string.IsNullOrEmpty(lastSelectedCountry)) lastSelectedCountry = "DEU";
                _cm.SetSelectedCountryHolder(lastSelectedCountry);
                btnOK.Enabled = true;
            }
            catch (Exception exception)
            {
                Log.Error("setSelectedCountry failed", exception);
                Log.Error(exception.ToString());
                BeginInvoke(new MethodInvoker(() => MessageContainer.Text = exception.Message));
                btnShowLogFile.Visible = true;
                btnShowLogFile.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on the worker thread, so it copies the UI culture for localized resource texts. It
        /// reaches controls only through BeginInvoke.
        /// </summary>
        private void InitializeApplication(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = _ci;
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = "Initialize";
            }
            try
            {
                _worker = sender as BackgroundWorker;
                MeteoIoC.Initialize();

                var configObj = MeteoIoC.Resolve<ConfigObj>();
                configObj.WithInterPolation = _withInterpolation;

                // A path shorter than five characters counts as missing. The five-second sleep
                // keeps that splash message readable before setup goes on.
                if (Maintenance.IsNewInstallation())
                {
                    string meteoPath = ConfigurationHelper.GetMeteoPath(configObj.IniKey);

                    if (meteoPath.Length < 5)
                    {
                        _worker.ReportProgress(80,
                                               Resources.
                                                   WbvImportPresenter_ImportWbv_Meteo_installation_is_missing__please_install);
                        Thread.Sleep(5000);
                    }
                    else
                    {
                        _worker.ReportProgress(80,
                                               Resources.MeteoSynModul_initializeApplication_Erstelle_Datenbank);

                        // Counts the messages that RefillDatabase yields and reports the count mod
                        // 100. The 150th message shows 50%, so the bar wraps around on long
                        // imports.
                        int progressValue = 0;
                        foreach (string message in Maintenance.RefillDatabase(meteoPath))
                        {
                            progressValue++;
                            _worker.ReportProgress(progressValue % 100, Resources.MeteoSynModul_initializeApplication_Erstelle_Datenbank);
                        }
                    }
                    _worker.ReportProgress(90,
                                           Resources.MeteoSynModul_initializeApplication_Datenbankerstellung_beendet);

                    // Clears the new-installation marker even when the path was missing, so this
                    // setup branch does not run on the next start.
                    Maintenance.RemoveNewFileIndikator();

                    _citiesModel = MeteoIoC.Resolve<ICitiesModel>();

                    // Makes Berlin the default selection on a new installation, but only if it
                    // exists in the freshly built data.
                    ILocation city = _citiesModel.GetCity("DEU", "Berlin");
                    if (city != null)
                    {
                        _meteoSynApi = MeteoIoC.Resolve<IMeteoSynApi>();
                        _meteoSynApi.SetLastSelectionOk();
                        _meteoSynApi.WriteSelectedLocation(city);
                    }
                }
            }
            catch (Exception exception)
            {
                // The indicator removal and registry check here run on the worker thread; only the
                // control updates are marshalled.
                Log.Error("init failed", exception);
                BeginInvoke(new MethodInvoker(() => _splash.Close()));
                BeginInvoke(new MethodInvoker(() => btnShowLogFile.Visible = true));
                BeginInvoke(new MethodInvoker(() => btnShowLogFile.Enabled = true));
                Maintenance.RemoveNewFileIndikator();
                Maintenance.CheckForCscRegistryEntries();
            }
        }

        private void tbImport_Click(object sender, EventArgs e)
        {
            ShowImportView();
        }

        /// <summary>
        /// Each branch also records the tab for the next start, except Import, which leaves
        /// LastSelectedTab unchanged.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tbSelect)
            {
                _userSettings.LastSelectedTab = "map";
                ShowMapView();
            }

            if (tabControl1.SelectedTab == tbImport)
            {
                ShowImportView();
            }

            if (tabControl1.SelectedTab == tbList)
            {
                _userSettings.LastSelectedTab = "list";
                ShowListView();
            }

            if (tabControl1.SelectedTab == tbNewMap)
            {
                _userSettings.LastSelectedTab = "gmap";
                ShowGmapView();
            }
        }

        /// <summary>
        /// Four outcomes. A changed selection with an existing file is written and the form closes.
        /// One with a missing file and a non-empty WmoId is built in the background first. A
        /// missing file with an empty WmoId does nothing and leaves the form open. An unchanged
        /// selection is marked OK or not by whether its file exists, then the form closes.
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            Log.Debug("ok clicked");
            if (_citiesModel.SelectedLocationsIsChanged)
            {
                Log.Debug("selection changed");
                ILocation location = _citiesModel.SelectedLocationHolder;

                if (!File.Exists(location.FileName))
                {
                    Log.Debug("file not exist");
                    if (location.WmoId != string.Empty)
                    {
                        // Kept off until WmoCreated, so a second click starts no second creation.
                        btnOK.Enabled = false;
                        var worker = new BackgroundWorker();
                        _splash = new SplashForm();
                        _splash.TopMost = true;
                        _splash.Show();
                        worker.DoWork += (s, l) => CreateWbvForWmo(worker, location);
                        worker.WorkerReportsProgress = true;
                        worker.ProgressChanged += WmoProgressChanged;
                        worker.RunWorkerCompleted += WmoCreated;
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    Log.Debug("write selected location");
                    _meteoSynApi.WriteSelectedLocation(location);
                    _meteoSynApi.SetLastSelectionOk();
                    CleanUp();
                }
            }
            else
            {
                Log.Debug("selection not changed");
                if (_citiesModel.SelectedLocationHolder != null &&
                    File.Exists(_citiesModel.SelectedLocationHolder.FileName))
                {
                    _meteoSynApi.SetLastSelectionOk();
                }
                else
                {
                    _meteoSynApi.SetLastSelectionFalse();
                }
                CleanUp();
            }
        }

        /// <summary>
        /// Runs on the UI thread after CreateWbvForWmo; e.Error holds any exception that method
        /// threw. OK is enabled again whatever the outcome.
        /// </summary>
        private void WmoCreated(object sender, RunWorkerCompletedEventArgs e)
        {
            Log.Debug("write selected location");
            btnOK.Enabled = true;
            ICitiesModel citiesModel = MeteoIoC.Resolve<ICitiesModel>();
            // A failed creation leaves no file: nothing is written, the form stays open and says so.
            if (e.Error != null || !File.Exists(citiesModel.SelectedLocationHolder.FileName))
            {
                Log.Error("wbv for wmo failed", e.Error);
                _splash.Close();
                MessageNotifier(Resources.InterpolationPresenter_CreateWbvInBackground_Klimadaten_konnten_nicht_erzeugt_werden_);
                return;
            }
            if (citiesModel.SelectedLocationsIsChanged)
            {
                ILocation location = citiesModel.SelectedLocationHolder;
                _meteoSynApi.WriteSelectedLocation(location);
                _meteoSynApi.SetLastSelectionOk();
                _splash.Close();
                CleanUp();
            }
        }

        /// <summary>
        /// Same splash forwarding as at startup, aimed at the splash created in OK_Click.
        /// </summary>
        private void WmoProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _splash.ProgressChanged(e.ProgressPercentage, e.UserState as string);
        }

        /// <summary>
        /// Runs on the worker. It fixes the data period to 1981–2000 and the source text, reports
        /// 0% once, and replaces FileName with the creator's result. The location model is updated
        /// only when that file exists, and WmoCreated checks the same condition.
        /// </summary>
        private void CreateWbvForWmo(BackgroundWorker worker, ILocation location)
        {
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = "CreateWbvForWmo";
            }
            IWbvCreator wbvCreator = MeteoIoC.Resolve<IWbvCreator>();
            location.GStart = 1981;
            location.GEnd = 2000;
            location.DSource = "Meteonorm 6.1";
            int progressPercentage = 0;
            worker.ReportProgress(progressPercentage, "");
            location.FileName = wbvCreator.CreateWbv(location);
            if (File.Exists(location.FileName))
            {
                var locationModel = new WbvLocationModel();
                locationModel.UpdateLocation(location as Location);
            }
        }

        private void CancelClick(object sender, EventArgs e)
        {
            _meteoSynApi.SetLastSelectionFalse();
            CleanUp();
        }

        /// <summary>
        /// Saves user settings, such as the last tab, before closing. The "noexit" toggle keeps the
        /// form open after OK or Cancel.
        /// </summary>
        private void CleanUp()
        {
            _userSettings.Save();
            if (!FeatureToggle.IsOn("noexit")) Close();
        }

        private void tbList_Click(object sender, EventArgs e)
        {
            ShowListView();
        }

        /// <summary>
        /// Help topic "4010" belongs to this view; like the others, it clears old messages before
        /// building its presenter.
        /// </summary>
        private void ShowListView()
        {
            MessageContainer.Text = "";
            _helpId = "4010";
            _listPresenter = MeteoIoC.Resolve<ListPresenter>();
            _listPresenter.AllowInterpolation(_withInterpolation);
            _listPresenter.SetParent(tbList);
            _listPresenter.ShowView();
        }

        private void MeteoSynModul_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// zeigt die Hilfe auf der letzten focussierten Komponente
        /// </summary>
        private void ShowContextHelp()
        {
            ShowContextHelp(_helpId);
        }

        /// <summary>
        /// setzt die Hilfe für die aktuelle ID
        /// </summary>
        /// <param name="id"></param>
        private void SetContextHelp(string id)
        {
            _helpId = id;
        }

        /// <summary>
        /// zeigt die Hilfe auf der letzten focussierten Komponente
        /// ruft die Hilfe über den Aufrsuf eines Dummy Form im Hintergrund auf
        /// </summary>
        private void ShowContextHelp(string id)
        {
            //Get the path of the .chm file
            string exeFolder = Path.GetDirectoryName(Application.ExecutablePath);
            // Chooses the help file by UI language, e.g. culture "de" opens help\MeteoSyn_de.chm
            // next to the executable.
            string helpFile = string.Format("help\\MeteoSyn_{0}.chm",
                                            Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);

            helpFile = Path.Combine(exeFolder, helpFile);
            //Creates a "dummy" form once and keeps it for every later call. It can be any form.
            if (_helpForm == null)
            {
                // CreateControl gives the hidden form a window handle to own the help window,
                // without ever showing it.
                _helpForm = new Form();
                _helpForm.CreateControl();
            }
                //Initializes the creation of the window of the control, without (show it)
            Help.ShowHelp(_helpForm, helpFile, HelpNavigator.TopicId, id);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowContextHelp();
        }

        private void btnShowLogFile_Click(object sender, EventArgs e)
        {
            // Opens Explorer on the logs folder under the all-users application data directory,
            // where the log files are expected.
            string path =
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "gardazo dalrerel\\meteosyn\\logs\\");
            System.Diagnostics.Process.Start("explorer.exe", path);
        }

        /// <summary>
        /// Unlike ShowGmapView, this handler passes the interpolation setting but leaves _helpId as
        /// it was.
        /// </summary>
        private void tbNewMap_Click(object sender, EventArgs e)
        {
            MessageContainer.Text = "";
            _gMapPresenter = MeteoIoC.Resolve<GMapPresenter>();
            _gMapPresenter.AllowInterpolation(_withInterpolation);
            _gMapPresenter.SetParent(tbNewMap);
            _gMapPresenter.ShowView();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The hidden help form is not in components, so it is released here.
            if (disposing && (_helpForm != null))
            {
                _helpForm.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds all controls with texts and layout from the localized resource set for the
        /// current UI culture. Only three tabs are added here; tbNewMap depends on the toggle in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof (MeteoSynModul));
            this.SelectedWbv = new Label();
            this.tabControl1 = new TabControl();
            this.tbSelect = new TabPage();
            this.tbList = new TabPage();
            this.tbImport = new TabPage();
            this.tbNewMap = new TabPage();
            this.btnShowLogFile = new Button();
            this.groupBox1 = new GroupBox();
            this.MessageContainer = new TextBox();
            this.groupBox2 = new GroupBox();
            this.btnHelp = new Button();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.tabControl1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // SelectedWbv
            // 
            resources.ApplyResources(this.SelectedWbv, "SelectedWbv");
            this.SelectedWbv.ForeColor = Color.Green;
            this.SelectedWbv.Name = "SelectedWbv";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tbSelect);
            this.tabControl1.Controls.Add(this.tbList);
            this.tabControl1.Controls.Add(this.tbImport);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += this.tabControl1_SelectedIndexChanged;
            // 
            // tbSelect
            // 
            this.tbSelect.BackColor = SystemColors.Control;
            resources.ApplyResources(this.tbSelect, "tbSelect");
            this.tbSelect.Name = "tbSelect";
            // 
            // tbList
            // 
            resources.ApplyResources(this.tbList, "tbList");
            this.tbList.Name = "tbList";
            this.tbList.UseVisualStyleBackColor = true;
            this.tbList.Click += this.tbList_Click;
            // 
            // tbImport
            // 
            this.tbImport.BackColor = Color.Transparent;
            resources.ApplyResources(this.tbImport, "tbImport");
            this.tbImport.Name = "tbImport";
            this.tbImport.UseVisualStyleBackColor = true;
            this.tbImport.Click += this.tbImport_Click;
            // 
            // tbNewMap
            // 
            resources.ApplyResources(this.tbNewMap, "tbNewMap");
            this.tbNewMap.Name = "tbNewMap";
            this.tbNewMap.UseVisualStyleBackColor = true;
            this.tbNewMap.Click += this.tbNewMap_Click;
            // 
            // btnShowLogFile
            // 
            resources.ApplyResources(this.btnShowLogFile, "btnShowLogFile");
            this.btnShowLogFile.Name = "btnShowLogFile";
            this.btnShowLogFile.UseVisualStyleBackColor = true;
            this.btnShowLogFile.Click += this.btnShowLogFile_Click;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.MessageContainer);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // MessageContainer
            // 
            this.MessageContainer.Cursor = Cursors.Default;
            resources.ApplyResources(this.MessageContainer, "MessageContainer");
            this.MessageContainer.Name = "MessageContainer";
            this.MessageContainer.ReadOnly = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnShowLogFile);
            this.groupBox2.Controls.Add(this.btnHelp);
            this.groupBox2.Controls.Add(this.SelectedWbv);
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnOK);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += this.btnHelp_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += this.CancelClick;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += this.OK_Click;
            // 
            // MeteoSynModul
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MeteoSynModul";
            this.FormClosing += this.MeteoSynModul_FormClosing;
            this.Load += this.MeteoSynModul_Load;
            this.tabControl1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
