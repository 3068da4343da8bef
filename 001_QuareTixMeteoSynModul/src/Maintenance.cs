/*
 * Static startup and repair helpers. They test for the database file, a new-installation marker
 * file, the weather-data folder and a registry key. When the configured database is missing, they
 * copy a bundled database into the common application data folder, and they can rebuild the
 * database from the weather folder. Paths come from ConfigurationHelper. RefillDatabase is lazy:
 * its rebuild and the removal of the marker file run only as its result is enumerated to the end,
 * which RepairDb does.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuareTix.MeteoSynModul.Properties;
using Microsoft.Win32;
using System.IO;
using Rhino.Commons;
using System.Reflection;
using NHibernate.Util;
using log4net;

namespace QuareTix.MeteoSynModul
{
    public class Maintenance
    {

        /// <summary>
        /// Returns false at the first location whose FileName does not exist. An empty list gives
        /// true.
        /// </summary>
        public static bool AllFilesExists(List<ILocation> locations)
        {
            foreach (ILocation location in locations)
            {
                if (!File.Exists(location.FileName))
                    return false;
            }

            return true;
        }

        public static bool CheckDbFile()
        {
            string dbPath = ConfigurationHelper.GetDbPath();

            return File.Exists(dbPath);
        }

        /// <summary>
        /// A new installation is signalled by the marker file existing. RefillDatabase deletes the
        /// marker after a full rebuild.
        /// </summary>
        public static bool IsNewInstallation()
        {
            string indifilePath = ConfigurationHelper.GetNewIndicatorFilePath();
            return File.Exists(indifilePath);
        }

        public static void RemoveNewFileIndikator()
        {
            // File.Delete does nothing when the marker is already gone.
            File.Delete(ConfigurationHelper.GetNewIndicatorFilePath());
        }

        private static string _meteosynmodulSdf = String.Empty;
        private static string _meteosynmodul2Sdf = String.Empty;
        /// <summary>
        /// Runs only when the configured database file is missing. It copies meteosyn.sdf from the
        /// db folder beside this assembly into a folder under CommonApplicationData, along with
        /// copies named _new and _new2, and points the configuration at the copy. Any exception is
        /// shown in a message box instead of being thrown.
        /// </summary>
        public static void CopyMasterDBIfNecessary()
        {
            try
            {
               if (!CheckDbFile())
               {
                   string location = Assembly.GetExecutingAssembly().Location;
                   string directory = Path.GetDirectoryName(location);
                   directory = Path.Combine(directory, "db");

                   string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                   string meteosynmodulPath = Path.Combine(commonAppData, @"Gardazo DalreRel\MeteoSynModul");

                   _meteosynmodulSdf = "meteosyn.sdf";
                   if (File.Exists(Path.Combine(directory, _meteosynmodulSdf)))
                   {
                       File.Copy(Path.Combine(directory, _meteosynmodulSdf), Path.Combine(meteosynmodulPath, _meteosynmodulSdf), true);
                       File.Copy(Path.Combine(directory, _meteosynmodulSdf), Path.Combine(meteosynmodulPath, @"_new"), true);
                       ConfigurationHelper.SetDbPath(Path.Combine(meteosynmodulPath, _meteosynmodulSdf));
                   }
                   _meteosynmodul2Sdf = "meteosyn.sdf";
                   if (File.Exists(Path.Combine(directory, _meteosynmodul2Sdf)))
                   {
                       File.Copy(Path.Combine(directory, _meteosynmodul2Sdf), Path.Combine(meteosynmodulPath, _meteosynmodulSdf), true);
                       File.Copy(Path.Combine(directory, _meteosynmodul2Sdf), Path.Combine(meteosynmodulPath, @"_new2"), true);
                       ConfigurationHelper.SetDbPath(Path.Combine(meteosynmodulPath, _meteosynmodul2Sdf));
                   }
               }                
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// The empty loop body is what drives the lazy RefillDatabase iterator. Without it no
        /// rebuild would run.
        /// </summary>
        public static void RepairDb()
        {
            string meteoFolder = ConfigurationHelper.GetMeteoPath("Meteo");

            foreach (string log in RefillDatabase(meteoFolder))
            {
            }
        }

        public static IEnumerable<string> RefillDatabase(string meteoFolder)
        {
            // An empty folder path shows a message and ends the sequence before any rebuild, so
            // the marker file is kept.
            if (meteoFolder.Length == 0)
            {
                MessageBox.Show(Resources.MeteoSynModul_initializeApplication_Es_sind_keine_Klimadaten_installiert_);
                yield break;
            }

            WbvLocationModel model = new WbvLocationModel();
            // Each log line from ReCreateDatabase is passed on as it arrives, so a caller can show
            // progress during the rebuild.
            foreach (var log in model.ReCreateDatabase(meteoFolder))
            {
                yield return log;
            }
            // Reached only when the caller enumerates every item. A caller that stops early leaves
            // the marker file in place.
            RemoveNewFileIndikator();     
        }

        /// <summary>
        /// A configured Meteo path counts as installed without checking that the folder exists.
        /// Only an empty setting triggers the guess.
        /// </summary>
        public static bool CheckMeteoInstallation()
        {
            string meteoFolder = ConfigurationHelper.GetMeteoPath("Meteo");

            if (meteoFolder == String.Empty)
            {
                return GuessMeteoPath();
            }
            return true;
        }

        /// <summary>
        /// Tries a Meteo subfolder of the configured base path. If that folder exists, the method
        /// returns whether saving it as the Meteo path succeeded; otherwise it returns false.
        /// </summary>
        private static bool GuessMeteoPath()
        {
            string meteo = Path.Combine(ConfigurationHelper.GetGardazoPath(),"Meteo");

            if (Directory.Exists(meteo))
            {
                return ConfigurationHelper.WriteMeteoPath(meteo);
            }
            return false;
        }

        public static bool CheckForRegistryEntry(string entry)
        {
            // OpenSubKey opens the key read-only and returns null when it is absent. The using
            // block disposes it.
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(entry))
            {
                if (regKey != null)
                    return true;
                return false;
            }
        }


        /// <summary>
        /// Only the key's existence is checked, not any values inside it. A warning is logged when
        /// the key is found.
        /// </summary>
        public static bool CheckForCscRegistryEntries()
        {
            ILog log = LogManager.GetLogger(typeof(Maintenance));

            bool result = CheckForRegistryEntry(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options\csc.exe");


            if (result)
            {
                log.Warn("\n\n ############ Warning: Registry entry for CSC in Image File Execution Options #################\n\n");
            }

            return result;
        }

    }
}
