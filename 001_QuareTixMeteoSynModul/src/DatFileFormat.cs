/*
 * Builds, reads and writes weather .dat text files. Each file has a four-line header with the
 * location name, coordinates, altitude and time zone, then one tab-separated line per hour of a
 * 365-day year with the columns Ta, Gh, FF and RH. One builder reads from MeteonormHours accessor
 * methods and the other from MeteoTestHours collections, and both use CreateHeader. Files are read
 * and written as ISO-8859-1, one list entry per line. ChangeFirstLineAndGetFilename takes the file
 * name and subfolder from the quoted first line, so Content must already be filled, for example by
 * GetContent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using QuareTix.MeteoSynModul;

namespace QuareTix.MeteoSynModul
{
    public class DatFileFormat
    {
        /// <summary>
        /// Set by the instance GetDatFileFormat and read by GetLine, so GetLine only works during
        /// or after that call.
        /// </summary>
        private MeteonormHours hours;

        /// <summary>
        /// Changes the passed DatFile in place and returns it. A two-capital-letter suffix inside
        /// the closing quote becomes a subfolder of FilePath and is cut from the first line.
        /// </summary>
        public static DatFile ChangeFirstLineAndGetFilename(DatFile datfile)
        {
            string newstring = datfile.Content[0];
            // The pattern has two groups, so Split returns the text before the match, both
            // captures and the text after; split[1] is the quoted name without its closing quote
            // and split[2] the code.
            System.Text.RegularExpressions.Regex expr = new System.Text.RegularExpressions.Regex("(\".*) ([A-Z][A-Z])\"");

            if(expr.IsMatch(newstring))
            {
                String[] split = expr.Split(newstring);
                // Example: "Bern CH" gives split[1] = "Bern with its opening quote, so the line
                // becomes "Bern" again, the folder becomes FilePath\CH and the file Bern.dat.
                datfile.Content[0] = String.Format("{0}\"", split[1]);
                datfile.SetPath(Path.Combine(datfile.FilePath,split[2]));
                datfile.SetFileName(split[1].Replace("\"",String.Empty)+".dat");
            }
            else
            {
                // With no suffix, the whole first line without quotes names the file and the path
                // stays as it was.
                datfile.SetFileName(newstring.Replace("\"",String.Empty)+".dat");
            }

            return datfile;
        }

        public static DatFile GetContent(DatFile dat)
        {
            // Cleared first, so if the file is missing and StreamReader throws, Content is left
            // empty rather than holding old lines.
            dat.Content.Clear();
            using (StreamReader reader = new StreamReader(Path.Combine(dat.FilePath, dat.FileName), Encoding.GetEncoding("iso-8859-1")))
            {
                while (!reader.EndOfStream)
                  dat.Content.Add(reader.ReadLine());
            }

            return dat;
        }

        /// <summary>
        /// Writes Content to FilePath\FileName, creating the folder when it is missing and
        /// overwriting any existing file. The finally block closes the writer even if a write
        /// throws.
        /// </summary>
        public static DatFile SaveDat(DatFile dat)
        {
            StreamWriter stream = null;
            try
            {
                DirectoryInfo info = new DirectoryInfo(dat.FilePath);
                if (!info.Exists)
                {
                    info.Create();
                }
                stream = new StreamWriter(Path.Combine(dat.FilePath, dat.FileName),
                                          false, Encoding.GetEncoding("iso-8859-1"));
                

                foreach (string line in dat.Content)
                {
                    stream.WriteLine(line);
                }
            }
            finally
            {
                if(stream != null)
                    stream.Close();
            }

            return dat;
        }

        /// <summary>
        /// Stores the hours source in the field for GetLine, then appends one formatted line per
        /// hour after the header.
        /// </summary>
        public List<string> GetDatFileFormat(ILocation location, MeteonormHours _hours)
        {
            hours = _hours;
            List<string> datFile = CreateHeader(location);

            // 8760 = 365 × 24, so indices 0 to 8759 are requested and the hours source must cover
            // a full non-leap year.
            for (int i = 0; i < 8760; i++)
            {
                string line = GetLine(i);
                datFile.Add(line);
            }

            return datFile;
        }

        /// <summary>
        /// Writes hour i as four tab-terminated fields in the invariant culture, so decimals use a
        /// dot on any system locale. For example, T 12.34, G 501.6, F 3 and H 80 give
        /// "12.3\t502\t3.0\t80.0\t".
        /// </summary>
        private string GetLine(int i)
        {
            string temperatur = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}\t", hours.T(i));
            string radiation = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0}\t", hours.G(i));
            string wind = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}\t", hours.F(i));
            string humidity = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}\t", hours.H(i)); 

            return String.Format("{0}{1}{2}{3}",temperatur,radiation,wind,humidity);
        }

        /// <summary>
        /// Produces the same line layout as GetLine from the indexed collections Ta, Gh, FF and RH.
        /// Each needs at least 8760 entries or indexing fails.
        /// </summary>
        public static List<string> GetDatFileFormat(ILocation location, MeteoTestHours hours)
        {
            List<string> datFile = CreateHeader(location);

            for (int i = 0; i < 8760; i++)
            {
                datFile.Add(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}\t{1:0}\t{2:0.0}\t{3:0.0}\t", hours.Ta[i], hours.Gh[i], hours.FF[i], hours.RH[i]));
            }

            return datFile;
        }

        /// <summary>
        /// Same reading loop as the DatFile overload, but for any path and into a new list.
        /// </summary>
        public static List<string> GetContent(string file)
        {
            List<string> content = new List<string>();
            using(StreamReader reader = new StreamReader(file, Encoding.GetEncoding("iso-8859-1")))
            {
                while(!reader.EndOfStream)
                    content.Add(reader.ReadLine());
            }

            return content;
        }

        public static string PrepareDatFile(string file)
        {
            return "nix";
        }

        /// <summary>
        /// Overwrites filePath as ISO-8859-1. Unlike the DatFile overload it creates no folder, so
        /// a missing directory makes StreamWriter throw.
        /// </summary>
        public static void SaveDat(string filePath, List<string> datFile)
        {
            StreamWriter stream = null;
            try
            {
                stream = new StreamWriter(filePath, false, Encoding.GetEncoding("iso-8859-1"));

                foreach (string line in datFile)
                {
                    stream.WriteLine(line);
                }
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Longitude and time zone are negated before formatting, so east and UTC+ are written as
        /// negative values.
        /// </summary>
        private static List<string> CreateHeader(ILocation location)
        {
           List<string> datFile = new List<string>();

            // Quoted name line, which ChangeFirstLineAndGetFilename later parses for the file
            // name.
            datFile.Add(String.Format("\"{0}\"", location.Name));
            // Latitude and negated longitude go through GetDecimalToGradString, so latitude 46.95
            // is written as 46.57. Altitude and the negated time zone are written with no
            // decimals, then a constant -30.
            datFile.Add(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2:0},{3:0},-30", GeoHelper.GetDecimalToGradString(location.Lat), GeoHelper.GetDecimalToGradString(-1 * location.Lon), location.Alt, -1 * location.TZone));
            // An empty third line separates the header from the column names.
            datFile.Add(String.Empty);
            datFile.Add("Ta\tGh\tFF\tRH");

            return datFile;
        }
    }
}
