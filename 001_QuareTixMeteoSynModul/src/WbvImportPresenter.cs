/*
 * Presenter of the import tab. It copies and stores weather files on the UI thread, converts DWD
 * tables, and rebuilds the database on a BackgroundWorker whose progress and completion events
 * update the view. After a file import it raises CountryIsUpdated, to which MapPresenter responds
 * by reloading the cities of that country.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using log4net;
using QuareTix.MeteoSynModul.Properties;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Presenter for the import tab: imports weather files and DWD tables, and rebuilds the
    /// database from the WBV folder on a worker thread.
    /// </summary>
    public class WbvImportPresenter : IPresenter
    {
        private const string CopyrightLink = "http://www.meteo-host.example/copyright";
        private static readonly ILog Log = LogManager.GetLogger(typeof(WbvImportPresenter));
        private readonly WbvImportView _view;
        private readonly WbvLocationModel _model;
        private readonly ConfigObj _configObj;

        public WbvImportPresenter(WbvImportView view, WbvLocationModel model, ConfigObj configObj)
        {
            _view = view;
            _model = model;
            _configObj = configObj;
            _view.AttachPresenter(this);
        }

        public void SetParent(TabPage parent)
        {
            _view.Parent = parent;
        }

        public void ShowView()
        {
            _view.Show();
        }

        public void HideView(object s, EventArgs e)
        {
            _view.Hide();
        }

        public void AllowInterpolation(bool withInterpolation)
        {
            _view.ShowMeteoSyn(withInterpolation);
        }

        /// <summary>Copies each file into &lt;WBV path&gt;/_userfiles/&lt;COUNTRY&gt;/ and stores it.</summary>
        public void ImportWbv(string[] files)
        {
            // An empty path means no weather installation is configured; nothing is copied and
            // only a message is shown.
            string wbvPath = ConfigurationHelper.GetMeteoPath(_configObj.IniKey);
            if (string.IsNullOrEmpty(wbvPath))
            {
                _view.SetMessage(Resources.WbvImportPresenter_ImportWbv_Meteo_installation_is_missing__please_install);
                return;
            }
            foreach (string file in files)
            {
                // Files are stored one at a time, and the view gets the model's message after each
                // one, so it ends up showing the last file's result.
                _model.ImportWbv(file, Path.Combine(wbvPath, "_userfiles"));
                _view.SetMessage(_model.LastMessage);
            }
            // This is raised once after the loop, carrying only the country of the last file
            // stored.
            DomainEvents.Raise(new CountryIsUpdated { CountryCode = _model.LastImportedCountry });
        }

        /// <summary>Rebuilds the database from the WBV folder; the first value is the file count.</summary>
        public void ReCreateDatabase()
        {
            // The path is read on the UI thread before the worker starts.
            string wbvPath = ConfigurationHelper.GetMeteoPath(_configObj.IniKey);
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.DoWork += (s, e) =>
            {
                int count = 0;
                // Each message from the refill becomes one progress report, numbered 0, 1, 2 and
                // so on.
                foreach (string message in Maintenance.RefillDatabase(wbvPath))
                {
                    worker.ReportProgress(count++, message);
                }
            };
            // ProgressChanged and RunWorkerCompleted run on the thread that started the worker,
            // here the UI thread, so they may touch the view.
            worker.ProgressChanged += (s, e) => _view.ReportProgress(e.ProgressPercentage, (string)e.UserState);
            worker.RunWorkerCompleted += (s, e) => _view.ImportFinished();
            worker.RunWorkerAsync();
        }

        public void ImportDwd(string[] files)
        {
            foreach (string file in files)
            {
                // Each file gets its own importer, and the text returned by Convert is shown as
                // the message.
                _view.SetMessage(new DWDImporter().Convert(file));
            }
        }

        public void SetWbvPath(string path)
        {
            // The path is stored first, and the database is then rebuilt in the background.
            _configObj.SetWbvPath(path);
            ReCreateDatabase();
        }

        public void OpenMeteonormLink()
        {
            try
            {
                // With shell execute, which is the default for Process.Start under .NET Framework,
                // a web address opens in the default browser.
                Process.Start(CopyrightLink);
            }
            catch (Exception e)
            {
                // The failure is only logged; the user sees no message.
                Log.Error("no browser for " + CopyrightLink, e);
            }
        }
    }
}
