/*
 * Drives the main window through start-up, OK, Cancel, the help key and the remembered tab. The
 * constructor writes weather files for Berlin and Hamburg and marks a new installation. It also
 * installs a Windows Forms synchronization context, so work posted to the UI thread runs while the
 * tests pump messages. Start shows the window and pumps messages until the private splash form is
 * disposed, which ends start-up here. The tab test runs the real program in an AppDomain of its
 * own, where a helper thread presses OK.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuareTix.MeteoSynModul;
using Tests.Module;
using Xunit;

namespace Tests.Screens
{
    /// <summary>
    /// The main window as Program starts it, on a new installation: no database path in
    /// ves_config.ini, and a Meteo folder of the test's own with Berlin and Hamburg.
    /// </summary>
    public class MainWindowTests
    {
        private readonly string _berlin;
        private readonly string _hamburg;

        public MainWindowTests()
        {
            ModuleSetup.Start();
            var creator = MeteoIoC.Resolve<IWbvCreator>();
            _berlin = creator.CreateWbv(ModuleSetup.Berlin());
            // Hamburg is the Berlin location with a new name and latitude, so both files share the
            // rest of their data.
            Location hamburg = ModuleSetup.Berlin();
            hamburg.Name = "Hamburg";
            hamburg.Lat = 53.55;
            _hamburg = creator.CreateWbv(hamburg);
            ModuleSetup.NewInstallation();
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        private static QuareTix.MeteoSynModul.MeteoSynModul Start()
        {
            var window = new QuareTix.MeteoSynModul.MeteoSynModul();
            window.Show();
            // Runs at most 600 rounds of 50 ms, about 30 seconds, and DoEvents lets start-up work
            // posted to the UI thread run in between.
            for (int wait = 0; wait < 600 && !Field<Form>(window, "_splash").IsDisposed; wait++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Application.DoEvents();
            return window;
        }

        private static T Field<T>(Form window, string name)
        {
            // GetField returns null when no private instance field has that name, and GetValue on
            // that null throws.
            return (T)window.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        [Fact]
        public void FirstStartCopiesTheDatabaseRebuildsTheLocationsAndConfirmsBerlin()
        {
            Start().Close();

            Assert.True(File.Exists(ConfigurationHelper.GetDbPath()));
            Assert.False(Maintenance.IsNewInstallation());
            // The first start confirms Berlin, writes LastSelectionOk=true and rebuilds the
            // location list with both files' places in order.
            Assert.Contains("SelectedLocation=" + _berlin, ModuleSetup.ReadIni());
            Assert.Contains("LastSelectionOk=true", ModuleSetup.ReadIni());
            Assert.Equal(new[] { "Berlin", "Hamburg" }, MeteoIoC.Resolve<ICitiesModel>().GetCitiesFor("DEU").ConvertAll(c => c.Name));
        }

        [Fact]
        public void OkWritesTheSelectedLocationAndCancelWithdrawsTheConfirmation()
        {
            QuareTix.MeteoSynModul.MeteoSynModul window = Start();
            // Selection arrives as a LocationIsSelected event, and DoEvents lets the window handle
            // it before OK is pressed.
            DomainEvents.Raise(new LocationIsSelected { Location = (Location)MeteoIoC.Resolve<ICitiesModel>().GetCity("DEU", "Hamburg") });
            Application.DoEvents();

            Field<Button>(window, "btnOK").PerformClick();

            Assert.True(window.IsDisposed);
            Assert.Contains("SelectedLocation=" + _hamburg, ModuleSetup.ReadIni());
            Assert.Contains("LastSelectionOk=true", ModuleSetup.ReadIni());
            window = Start();
            // Cancel on a second start also closes the window, but sets LastSelectionOk to false.
            Field<Button>(window, "btnCancel").PerformClick();
            Assert.True(window.IsDisposed);
            Assert.Contains("LastSelectionOk=false", ModuleSetup.ReadIni());
        }

        [Fact]
        public void OkOnAStationWhoseFileCannotBeMadeConfirmsNothing()
        {
            QuareTix.MeteoSynModul.MeteoSynModul window = Start();
            string before = ModuleSetup.ReadIni();
            // With an empty FileName, OK goes through the splash again. The file cannot be made,
            // so the window stays open and the ini is left as it was.
            var station = new Location { Name = "Berlin-Tempelhof", Country = "DEU", WmoId = "10384", FileName = "", Lat = 52.47, Lon = 13.40, TZone = 1 };
            DomainEvents.Raise(new LocationIsSelected { Location = station });
            Application.DoEvents();

            Field<Button>(window, "btnOK").PerformClick();
            for (int wait = 0; wait < 600 && !Field<Form>(window, "_splash").IsDisposed; wait++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Application.DoEvents();

            Assert.False(window.IsDisposed);
            Assert.Equal(before, ModuleSetup.ReadIni());
            window.Close();
        }

        [Fact]
        public void F1IsTakenForTheHelpAndOtherKeysPassOn()
        {
            QuareTix.MeteoSynModul.MeteoSynModul window = Start();
            // Two key messages, one that the test treats as F1 and one for another key.
            // PreFilterMessage returns true only for the message it takes.
            Message f1 = Message.Create(window.Handle, 0x100, (IntPtr)0x70, IntPtr.Zero);
            Message other = Message.Create(window.Handle, 0x100, (IntPtr)0x41, IntPtr.Zero);

            Assert.True(window.PreFilterMessage(ref f1));
            Assert.False(window.PreFilterMessage(ref other));
            Field<Button>(window, "btnHelp").PerformClick();
            window.Close();
        }

        [Fact]
        public void TheLastTabComesBackInTheNextStart()
        {
            // The first run stores tbList as the last tab. The second run must show tbList at
            // start before it switches away.
            RunProgramAndPressOk("tbList");

            Assert.Equal("tbList", RunProgramAndPressOk("tbSelect"));
        }

        /// <summary>
        /// Runs the program's Main in a domain of its own, so that the program's configuration and
        /// user settings apply. Once the window has started, the tab named pick is chosen and OK
        /// pressed; gives the name of the tab that the start showed.
        /// </summary>
        private static string RunProgramAndPressOk(string pick)
        {
            string exe = typeof(QuareTix.MeteoSynModul.MeteoSynModul).Assembly.Location;
            // ApplicationBase and the exe's .config file make the program read its own
            // configuration and user settings, not the test runner's.
            AppDomain program = AppDomain.CreateDomain("program", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(exe), ConfigurationFile = exe + ".config" });
            program.SetData("pick", pick);
            // DoCallBack starts the watcher thread inside the new domain before ExecuteAssembly
            // blocks in Main. Pressing OK from that thread lets Main return.
            program.DoCallBack(PressOkWhenStarted);
            program.ExecuteAssembly(exe);
            // The shown tab's name comes back as domain data, since the watcher ran in the other
            // domain.
            var shown = (string)program.GetData("shown");
            AppDomain.Unload(program);
            return shown;
        }

        private static void PressOkWhenStarted()
        {
            new Thread(() =>
            {
                Form window = null;
                // Polls every 100 ms until the first open form is the main window and its splash
                // is disposed. The loop has no time limit.
                while (window == null || !Field<Form>(window, "_splash").IsDisposed)
                {
                    Thread.Sleep(100);
                    window = Application.OpenForms.Count > 0 ? Application.OpenForms[0] as QuareTix.MeteoSynModul.MeteoSynModul : window;
                }
                // Invoke runs the tab switch and the click on the thread that owns the window's
                // controls.
                window.Invoke(new MethodInvoker(() =>
                {
                    var tabs = Field<TabControl>(window, "tabControl1");
                    AppDomain.CurrentDomain.SetData("shown", tabs.SelectedTab.Name);
                    tabs.SelectedTab = Field<TabPage>(window, (string)AppDomain.CurrentDomain.GetData("pick"));
                    Field<Button>(window, "btnOK").PerformClick();
                }));
            }).Start();
        }
    }
}
