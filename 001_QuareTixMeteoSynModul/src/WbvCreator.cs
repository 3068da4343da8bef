/*
 * WbvCreator turns hourly climate data for a location into a .wbv file. It fetches the data from
 * the repository, averages T and sums G over 8760 hours, and rejects the set when the G sum is
 * negative. It then maps the location to a header, copies four hourly series into the single
 * shared WbvContent, ensures the folder <wbv path>/_userfiles/<country> exists, builds the file
 * name from postal code, name and GStart/GEnd, and passes everything to the writer. Because
 * _wbvContent is overwritten by every call, concurrent calls on one instance would mix data.
 */
using System;
using System.Linq;
using System.IO;
using QuareTix.Common;
using System.Diagnostics;
using log4net;

namespace QuareTix.MeteoSynModul
{
    public class WbvCreator : IWbvCreator
    {
        private readonly ConfigObj _configObj;
        private readonly IMeteoSynRepository _MeteoSynRepository;
        private readonly WbvContent _wbvContent;
        private readonly IWBVFileWriter _writer;

        public WbvCreator(ConfigObj configObj, IMeteoSynRepository meteoSynRepository, WbvContent wbvContent, IWBVFileWriter writer)
        {
            _writer = writer;
            _wbvContent = wbvContent;
            _MeteoSynRepository = meteoSynRepository;
            _configObj = configObj;
        }

        /// <summary>
        /// Calls the repository and discards the returned data.
        /// </summary>
        public void CreateData(Location location)
        {
           _MeteoSynRepository.GetHourlyClimateData(location);
        }
        public void CreateData(LocationWithMonthlyValues location)
        {
            
            _MeteoSynRepository.GetHourlyClimateDataForMeasuredData(location);
        }

        public string CreateWbv(ILocation loc)
        {
            return CreateWbv(loc, false);
        }

        private string CreateWbv(ILocation loc, Boolean CorrectTZone)
        {
            // Country becomes a subfolder name below, so an empty value fails this assertion.
            Trace.Assert(!string.IsNullOrEmpty(loc.Country));
 
            MeteonormHours data = _MeteoSynRepository.GetHourlyClimateData(loc);
            // Both start at zero because CalcMeanTandG adds into them.
            double Tm = 0.0, Gm = 0.0;
            CalcMeanTandG(data, ref Tm, ref Gm);
            // Gm here is the annual sum of G; an empty string instead of a path tells the caller
            // the set was rejected.
            if (Gm < 0)
                return ""; // Datensatz ungültig
            // Changes the caller's object before the header is built, e.g. 1.0 becomes -1.0, and
            // the change stays on loc.
            if (CorrectTZone) // beim Runden werden die TZone auf die richtige Seite gedreht
                loc.TZone = loc.TZone * -1.0;

            WbvHeader wbvHeader = WbvLocationMapper.LocationToWbvHeader(loc);
            wbvHeader.Gm = Gm;
            wbvHeader.Tm = Tm;
            // Must run before Write, which reads the shared _wbvContent.
            MoveDataToWbvContent(data);
            string filepath = Path.Combine(_configObj.GetWbvPath(), "_userfiles");
            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }
            filepath = Path.Combine(filepath, loc.Country);

            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }

            string wbvFilename = NormalizeWbvFilename(loc);
            // E.g. wbv path "wbv", Country "CH", name "8001_Bern_1991_2010" gives
            // wbv/_userfiles/CH/8001_Bern_1991_2010.wbv.
            string wbvFile = Path.Combine(filepath, wbvFilename + ".wbv");
            _writer.Write(wbvFile, wbvHeader, _wbvContent);
            return wbvFile;
        }

        public string CreateWbvAndCorrectTZone(ILocation loc)
        {
            return CreateWbv(loc, true);
        }

        /// <summary>
        /// create a proper filename to build up a valid wbv-File
        /// </summary>
        /// <param name="loc">the location containing starting year and end year</param>
        /// <returns>the filename created from the location object</returns>
        /// <remarks>
        /// currently it concatenates the normalized location name
        /// with the start and end year retreived from the location object.
        /// </remarks>
        public static string NormalizeWbvFilename(ILocation loc)
        {
            //Rauspammen aller nicht erlaubte Zeichen
            string LegalizedFilename = FileHelper.GetLegalizedFileName(loc.Name);

            //Umlaute aus der Datei rausschmeissen
            LegalizedFilename = FileHelper.RemoveDiacritics(LegalizedFilename);

            //Vorne die PCode dazu
            LegalizedFilename = PrependPCodeToFilename(loc, LegalizedFilename);

            //jetzt die letzten beiden sachen ans Ende haengen, das _Jahr
            LegalizedFilename = AppendYearToFilename(loc, LegalizedFilename);

            // Order matters: postal code is prefixed before the years are appended, e.g.
            // "8001_Bern_1991_2010".
            return LegalizedFilename;
        }

        /// <summary>
        /// Same steps as the private overload, but uses the measured-data query and reads the site
        /// from loc.location, with no Country assertion and no time-zone negation.
        /// </summary>
        public string CreateWbv(LocationWithMonthlyValues loc) 
        {
            MeteonormHours data = _MeteoSynRepository.GetHourlyClimateDataForMeasuredData(loc);
            double Tm = 0.0, Gm = 0.0;
            CalcMeanTandG(data, ref Tm, ref Gm);
            if (Gm < 0)
                return ""; // Datensatz ungültig

            WbvHeader wbvHeader = WbvLocationMapper.LocationToWbvHeader(loc.location);
            wbvHeader.Gm = Gm;
            wbvHeader.Tm = Tm;
            MoveDataToWbvContent(data);
            string filepath = Path.Combine(_configObj.GetWbvPath(), "_userfiles");
            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }
            filepath = Path.Combine(filepath, loc.location.Country);

            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }

            string wbvFilename = NormalizeWbvFilename(loc.location);
            string wbvFile = Path.Combine(filepath, wbvFilename + ".wbv");
            _writer.Write(wbvFile, wbvHeader, _wbvContent);
            return wbvFile;
        }

        public static String AppendYearToFilename(ILocation loc, String filename)
        {
            // GStart 1991, GEnd 2010 gives "_1991_2010"; GStart 0 or GStart equal to GEnd, with
            // GEnd 2010, gives "_2010"; GEnd 0 leaves the name unchanged.
            if (loc.GEnd > loc.GStart & loc.GStart > 0)
            {
                filename = String.Format("{0}_{1}_{2}", filename, loc.GStart, loc.GEnd);
            }
            else if (loc.GEnd > 0)
            {
                filename = String.Format("{0}_{1}", filename, loc.GEnd);
            }

            return filename;
        }

        public static string PrependPCodeToFilename(ILocation loc, string filename)
        {
            // A null or empty PCode leaves the name without a prefix.
            return String.IsNullOrEmpty(loc.PCode) ? filename : String.Format("{0}_{1}", loc.PCode, filename);
        }

        /// <summary>
        /// Adds onto the incoming t and g, so callers pass zeros; only t is divided, making it the
        /// hourly mean while g stays the annual sum. The data must cover hours 0 to 8759.
        /// </summary>
        public void CalcMeanTandG(MeteonormHours data, ref Double t, ref Double g)
        {
            for (int hour = 0; hour < 8760; hour++)
            {
                t += data.T(hour);
                g += data.G(hour);
            }
            t = t / 8760;
            // Gm könnte auch noch berechnet werden
        }

        /// <summary>
        /// Rows 0 to 3 of fd become G, T, F and H; TimeSteps must hold at least 8760 entries.
        /// </summary>
        public void MoveDataToWbvContent(MeteonormHours data)
        {
            for (int hour = 0; hour < 8760; hour++)
            {
                _wbvContent.TimeSteps[hour].G = data.hours.fd[0, hour];
                _wbvContent.TimeSteps[hour].T = data.hours.fd[1, hour];
                _wbvContent.TimeSteps[hour].F = data.hours.fd[2, hour];
                _wbvContent.TimeSteps[hour].H = data.hours.fd[3, hour];
            }
        }
    }
}
