/*
 * Centralises where the module keeps its settings: the shared ves_config.ini in the common
 * application data folder, a per-user registry key, and the assembly's own folder. The static
 * getters build a new IniFileHelper over that INI on each call and read or write single values,
 * some with a default. Creating an instance attaches the process to its parent's console, so
 * messages from SetAppPath, InstallComInterface and TestTheApi appear in the console that launched
 * it through WriteMessageToConsole.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace QuareTix.MeteoSynModul
{
    public class ConfigurationHelper
    {
        /// <summary>
        /// -1 tells AttachConsole to use the console of the parent process.
        /// </summary>
        const int ATTACH_PARENT_PROCESS = -1;

        [DllImport("kernel32.dll")]
        static extern bool AttachConsole(int dwProcessId);

        private const string RegPath = @"Software\GardazoDalreRel\MeteoSynModul";

        public ConfigurationHelper()
        {
            // The result is ignored, so construction succeeds whether or not a parent console
            // exists.
            AttachConsole(ATTACH_PARENT_PROCESS);
        }

        public static IniFileHelper GetIniFileHelper()
        {
            string vesConfigPath = GetVesConfigPath();
            return new IniFileHelper(vesConfigPath);
        }

        public void SetAppPath(string location)
        {
            IniFileHelper helper = GetIniFileHelper();
            try
            {
                helper.IniWriteValue("MeteoSyn", "ExePath", location);
                WriteMessageToConsole(String.Format("setting exePath to {0}", location));
            }
            catch (Exception e)
            {
                Console.WriteLine("please execute as admin");
            }
        }

        public static string GetNewIndicatorFilePath()
        {
            var path = GetDbPath();

            // The indicator file "_new" sits beside the configured database; with the default
            // "MeteoSyn" the directory part is empty, so the result is the relative path "_new".
            return Path.Combine(Path.GetDirectoryName(path), "_new");
        }

        public static string GetDbPath()
        {
            var vesConfigPath = GetVesConfigPath();
            var iniConfig = new IniFileHelper(vesConfigPath);
            // Falls back to "MeteoSyn" when no database path is stored.
            var dbPath = iniConfig.ReadValue("MeteoSyn", "dbPath", "MeteoSyn");
            return dbPath;
        }

        public static string GetVesConfigPath()
        {
            var specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            return Path.Combine(specialFolder, @"Gardazo DalreRel\ves_config.ini");
        }

        public static string GetGardazoPath()
        {
            var specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            return Path.Combine(specialFolder, "Gardazo DalreRel");            
        }

        public static string GetMeteoPath(string meteoKey)
        {
            IniFileHelper helper = new IniFileHelper(GetVesConfigPath());
            
            var path = helper.ReadValue(meteoKey, "WBV");
            // Only an empty read triggers the fallback: the folder named after the key under the
            // Gardazo data folder is used if it exists, e.g. key "MeteoSyn" gives ...\Gardazo
            // DalreRel\MeteoSyn; otherwise the empty string is returned.
            if (path == string.Empty )
            {
                var p = Path.Combine(GetGardazoPath(), meteoKey);
                if(Directory.Exists(p))
                {
                    path = p;
                }
            }
            return path;
        }

        public static void SetDbPath(string dbPath)
        {
            IniFileHelper helper = GetIniFileHelper();
            helper.IniWriteValue("MeteoSyn", "DBPath", dbPath);
        }

        public void WriteMessageToConsole(string msg)
        {
            Console.WriteLine(msg);
        }

        public void InstallComInterface(string exepath)
        {
            using (var process = new System.Diagnostics.Process())
            {
                // Runs RegAsm from the .NET 2.0 framework folder with /codebase so the
                // registration records the assembly's file path; the process is not waited on and
                // only whether it started is printed.
                process.StartInfo.FileName = @"C:\WINDOWS\Microsoft.NET\Framework\v2.0.50727\RegAsm.exe";
                process.StartInfo.Arguments = string.Format ( "/codebase \"{0}\"",exepath);
                bool success = process.Start();
                WriteMessageToConsole(success.ToString());
            }
        }

        public void TestTheApi()
        {
            WriteMessageToConsole("TestTheApi");
            try
            {
                // CreateSubKey opens the key under HKEY_CURRENT_USER or creates it; the current
                // SelectedCountry (empty if unset) is copied into SelectedLocation before
                // SelectedCountry is set to "DEU".
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegPath))
                {
                    string meteoLoc = (string)key.GetValue("SelectedCountry", "");

                    key.SetValue("SelectedLocation", meteoLoc);
                    key.SetValue("SelectedCountry", "DEU");

                    WriteMessageToConsole(meteoLoc);
                }
            }
            catch (Exception e)
            {
                WriteMessageToConsole(e.Message);
            }
            
        }

        public static bool WriteMeteoPath(string guess)
        {
            IniFileHelper helper = GetIniFileHelper();
            try
            {
                // Writes to section "Meteo", not "MeteoSyn", and reports a failed write as false
                // instead of throwing.
                helper.IniWriteValue("Meteo", "WBV", guess);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetFallBackDbPath()
        {
            // Resolved relative to the executing assembly's folder, e.g. ...\bin\db\meteosyn.sdf.
            string basepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(basepath, @"db\meteosyn.sdf");
        }

        public static string GetLang()
        {
            var iniHelper = GetIniFileHelper();

            // Defaults to "en" when no language is stored.
            return iniHelper.ReadValue("MeteoSyn", "lang", "en");
        }
    }
}
