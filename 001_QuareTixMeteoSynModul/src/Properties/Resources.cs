/*
 * Gives typed access to the module's localised texts: each property looks up the entry whose key
 * equals the property name, in the culture held by Culture. Nothing is cached here, so every read
 * asks the ResourceManager again, and a change to Culture applies to the next read. MapPresenter
 * reads RS_ZipNotFound and WbvImportPresenter reads the missing-installation text through this
 * class.
 */
using System.Globalization;
using System.Resources;

namespace QuareTix.MeteoSynModul.Properties
{
    /// <summary>
    /// The module's texts, from Properties/Resources.resx in the UI culture.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// The base name must match the name of the embedded resources; with a wrong name, lookups
        /// throw MissingManifestResourceException on first use.
        /// </summary>
        private static readonly ResourceManager Manager = new ResourceManager("QuareTix.MeteoSynModul.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// While Culture is null, GetString uses the current thread's UI culture; a culture without
        /// its own entries falls back to the neutral resources.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString gives null rather than throwing when no resource holds the key, so a key that
        /// does not match the resource file shows up as a null text.
        /// </summary>
        internal static string Bundesland { get { return Manager.GetString("Bundesland", Culture); } }
        internal static string CurrentLanguageISO3Code { get { return Manager.GetString("CurrentLanguageISO3Code", Culture); } }
        internal static string Datasource { get { return Manager.GetString("Datasource", Culture); } }
        internal static string FileHelper_GetFilesRecursive_Path_not_Found { get { return Manager.GetString("FileHelper_GetFilesRecursive_Path_not_Found", Culture); } }
        internal static string Filename { get { return Manager.GetString("Filename", Culture); } }
        internal static string InterpolationPresenter_CreateWbvInBackground_Calling_Webservice { get { return Manager.GetString("InterpolationPresenter_CreateWbvInBackground_Calling_Webservice", Culture); } }
        internal static string InterpolationPresenter_CreateWbvInBackground_Creating_WBV { get { return Manager.GetString("InterpolationPresenter_CreateWbvInBackground_Creating_WBV", Culture); } }
        /// <summary>
        /// The key must match the resource entry character for character, including the trailing
        /// underscore.
        /// </summary>
        internal static string InterpolationPresenter_CreateWbvInBackground_Klimadaten_konnten_nicht_erzeugt_werden_ { get { return Manager.GetString("InterpolationPresenter_CreateWbvInBackground_Klimadaten_konnten_nicht_erzeugt_werden_", Culture); } }
        internal static string InterpolationPresenter_CreateWbvInBackground_Moving_WBV { get { return Manager.GetString("InterpolationPresenter_CreateWbvInBackground_Moving_WBV", Culture); } }
        internal static string Latitude { get { return Manager.GetString("Latitude", Culture); } }
        internal static string ListView_Delete { get { return Manager.GetString("ListView_Delete", Culture); } }
        internal static string Longitude { get { return Manager.GetString("Longitude", Culture); } }
        internal static string MeteoIoC_Initialize_Initialisiere_Logik { get { return Manager.GetString("MeteoIoC_Initialize_Initialisiere_Logik", Culture); } }
        internal static string MeteoIoC_Initialize_Initialisiere_Views { get { return Manager.GetString("MeteoIoC_Initialize_Initialisiere_Views", Culture); } }
        internal static string MeteoIoC_Initialize_Initialisierung_abgeschlossen { get { return Manager.GetString("MeteoIoC_Initialize_Initialisierung_abgeschlossen", Culture); } }
        internal static string MeteoIoC_Initialize_Karte_initialisiert { get { return Manager.GetString("MeteoIoC_Initialize_Karte_initialisiert", Culture); } }
        internal static string MeteoIoC_Initialize_Models_initialisiert { get { return Manager.GetString("MeteoIoC_Initialize_Models_initialisiert", Culture); } }
        internal static string MeteoIoC_Initialize_Verbinde_mit_Datenbank { get { return Manager.GetString("MeteoIoC_Initialize_Verbinde_mit_Datenbank", Culture); } }
        internal static string MeteoSynModul_initializeApplication_Datenbankerstellung_beendet { get { return Manager.GetString("MeteoSynModul_initializeApplication_Datenbankerstellung_beendet", Culture); } }
        internal static string MeteoSynModul_initializeApplication_Erstelle_Datenbank { get { return Manager.GetString("MeteoSynModul_initializeApplication_Erstelle_Datenbank", Culture); } }
        /// <summary>
        /// The trailing underscore is part of the key and has to stay when the entry is renamed.
        /// </summary>
        internal static string MeteoSynModul_initializeApplication_Es_sind_keine_Klimadaten_installiert_ { get { return Manager.GetString("MeteoSynModul_initializeApplication_Es_sind_keine_Klimadaten_installiert_", Culture); } }
        internal static string RS_NothingFound { get { return Manager.GetString("RS_NothingFound", Culture); } }
        internal static string RS_WebserviceNotAvailable { get { return Manager.GetString("RS_WebserviceNotAvailable", Culture); } }
        internal static string RS_ZipNotFound { get { return Manager.GetString("RS_ZipNotFound", Culture); } }
        internal static string Standort { get { return Manager.GetString("Standort", Culture); } }
        internal static string WbvImportModel_ImportWbv_File_existiert_nicht { get { return Manager.GetString("WbvImportModel_ImportWbv_File_existiert_nicht", Culture); } }
        /// <summary>
        /// The key contains a non-ASCII character, so the resource file and this literal must agree
        /// on it exactly.
        /// </summary>
        internal static string WbvImportModel_ImportWbv_Kein_gültiger_Pfad { get { return Manager.GetString("WbvImportModel_ImportWbv_Kein_gültiger_Pfad", Culture); } }
        internal static string WbvImportPresenter_ImportWbv_Meteo_installation_is_missing__please_install { get { return Manager.GetString("WbvImportPresenter_ImportWbv_Meteo_installation_is_missing__please_install", Culture); } }
        /// <summary>
        /// Key spelling is kept exactly as in the resource file; correcting it here alone would
        /// make the property return null.
        /// </summary>
        internal static string WbvLocationModel_ImportWbv_Import_failed___File_allready_exists { get { return Manager.GetString("WbvLocationModel_ImportWbv_Import_failed___File_allready_exists", Culture); } }
        internal static string WbvLocationModel_ImportWbv_import_failed_ { get { return Manager.GetString("WbvLocationModel_ImportWbv_import_failed_", Culture); } }
        internal static string WbvLocationModel_ImportWbv_import_successful { get { return Manager.GetString("WbvLocationModel_ImportWbv_import_successful", Culture); } }
        internal static string Zeitraum_Bis { get { return Manager.GetString("Zeitraum_Bis", Culture); } }
        internal static string Zeitraum_Von { get { return Manager.GetString("Zeitraum_Von", Culture); } }
        internal static string no_country_selected { get { return Manager.GetString("no_country_selected", Culture); } }
        /// <summary>
        /// Keys are case-sensitive in the default lookup, so this lower-case key and
        /// no_country_selected must stay lower case in the resource file too.
        /// </summary>
        internal static string zipcode { get { return Manager.GetString("zipcode", Culture); } }
    }
}
