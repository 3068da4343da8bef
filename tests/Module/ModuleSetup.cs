using System;
using System.IO;
using QuareTix.MeteoSynModul;

namespace Tests.Module
{
    /// <summary>
    /// Starts the module as the program does, on a copy of the shipped database, with ves_config.ini
    /// pointing at a WBV folder of the test's own. The ini file that was there comes back at exit.
    /// </summary>
    internal static class ModuleSetup
    {
        private static string _savedIni;
        private static byte[] _savedDb;

        public static string WbvFolder { get; private set; }
        public static string DbPath { get; private set; }

        public static void Start()
        {
            MeteoIoC.Dispose();
            DomainEvents.ClearCallbacks();
            string folder = Path.Combine(Path.GetTempPath(), "meteosyn-tests-" + Path.GetRandomFileName());
            WbvFolder = Path.Combine(folder, "wbv");
            Directory.CreateDirectory(WbvFolder);
            DbPath = Path.Combine(folder, "meteosyn.sdf");
            File.Copy(ConfigurationHelper.GetFallBackDbPath(), DbPath);
            WriteIni(string.Format("[MeteoSyn]\nDBPath={0}\nWBV={1}\n", DbPath, WbvFolder));
            MeteoIoC.SetDatabasePathAndInitialize(DbPath);
        }

        /// <summary>
        /// Makes the next start of the main window a first one: a new container, no database path in
        /// ves_config.ini, only the WBV folder. The database that start copies into the shared folder
        /// replaces one that was there, which comes back at exit.
        /// </summary>
        public static void NewInstallation()
        {
            MeteoIoC.Dispose();
            DomainEvents.ClearCallbacks();
            string db = Path.Combine(ConfigurationHelper.GetGardazoPath(), "MeteoSynModul", "meteosyn.sdf");
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            if (_savedDb == null)
            {
                _savedDb = File.Exists(db) ? File.ReadAllBytes(db) : new byte[0];
                AppDomain.CurrentDomain.DomainUnload += (s, e) => { if (_savedDb.Length > 0) File.WriteAllBytes(db, _savedDb); };
            }
            WriteIni(string.Format("[MeteoSyn]\nWBV={0}\n", WbvFolder));
        }

        public static void WriteIni(string content)
        {
            string ini = ConfigurationHelper.GetVesConfigPath();
            if (_savedIni == null)
            {
                Directory.CreateDirectory(ConfigurationHelper.GetGardazoPath());
                _savedIni = File.Exists(ini) ? File.ReadAllText(ini) : "";
                AppDomain.CurrentDomain.DomainUnload += (s, e) => File.WriteAllText(ini, _savedIni);
            }
            File.WriteAllText(ini, content);
        }

        public static string ReadIni()
        {
            return File.ReadAllText(ConfigurationHelper.GetVesConfigPath());
        }

        public static Location Berlin()
        {
            return new Location
            {
                Name = "Berlin", Country = "DEU", State = "Berlin", Lat = 52.52, Lon = 13.40, Alt = 34, TZone = 1,
                PCode = "10115", DSource = "MeteoSyn", GStart = 1991, GEnd = 2010
            };
        }
    }
}
