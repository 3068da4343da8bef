/*
 * Turns a climate table exported as XML into location records with twelve monthly irradiation
 * values each. The XML is loaded into a DataSet with DTDs ignored and no resolver, then the second
 * column of every row in the "Data" table is flattened into one list of strings. All further
 * parsing is positional: the rows holding "Januar", "Februar" and "Deutscher Wetterdienst" anchor
 * the station header, the reference-year rows and the month blocks. The anchor indexes live in
 * instance fields that each conversion overwrites, so one instance should not convert two inputs
 * at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using QuareTix.MeteoSynModul;

namespace QuareTix.MeteoSynModul
{
    public class DwdConverter : IClimaConverter
    {
        private const string Januar = "Januar";
        private const string Februar = "Februar";
        private const string DeutscherWetterdienst = "Deutscher Wetterdienst";

        int _datasetcount;
        int _dwdRow;
        int _februarRow;
        int _januarRow;

        public List<LocationWithMonthlyValues> ConvertString(string content)
        {
            var reader = new StringReader(content);
            var dataSet = new DataSet();
            using (var xmlReader = XmlReader.Create(reader, CreateSafeXmlSettings()))
            {
                dataSet.ReadXml(xmlReader);
            }
            return ConvertToListofLocations(dataSet);
        }

        public List<LocationWithMonthlyValues> ConvertFile(string file)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            if (!File.Exists(file))
            {
                throw new Exception(string.Format("file {0} does not exist ", file));
            }

            var dataSet = new DataSet();
            using (var xmlReader = XmlReader.Create(file, CreateSafeXmlSettings()))
            {
                dataSet.ReadXml(xmlReader);
            }
            var result = ConvertToListofLocations(dataSet);
            return result;
        }

        private static XmlReaderSettings CreateSafeXmlSettings()
        {
            // DTD content is skipped and no external resources are fetched while reading.
            return new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
        }

        private List<LocationWithMonthlyValues> ConvertToListofLocations(DataSet dataSet)
        {
            DataTable table = dataSet.Tables["Data"];
            var sts = new List<string>();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow dataRow = table.Rows[i];
                // Column 1 carries both labels and values; other columns are not read.
                sts.Add(dataRow.ItemArray[1].ToString());
            }
            _januarRow = sts.IndexOf(Januar);
            _februarRow = sts.IndexOf(Februar);
            _dwdRow = sts.IndexOf(DeutscherWetterdienst);

            // Stations are the rows between the Januar and Februar markers, e.g. Januar at 100 and
            // Februar at 104 gives 3 stations.
            _datasetcount = _februarRow - _januarRow - 1;

            var list = new List<LocationWithMonthlyValues>();

            for (int i = 0; i < _datasetcount; i++)
            {
                var loc = new Location();
                loc.DSource = "DWD";
                loc.Country = "DEU";
                loc.TZone = 1; // funktioniert nur in deutschland und im winter

                // The header row four below the DWD marker is read for every station, so all
                // locations share its name, code and coordinates; the code is token 2 of the text
                // after ':' split on spaces.
                string staList = sts[_dwdRow + 4];
                var staListe = staList.Split(new[] {':'});
                loc.Name = staListe[0].Trim();
                loc.PCode = staListe[1].Split(new[] { ' ' })[2];

                var gehoehe = staListe[1].Split(new[] { '(' });
                // Coordinates come from the text after '(' with ')' trimmed; the first two
                // decimal-comma numbers, e.g. "52,45" and "13,31", become Lat and Lon after ',' is
                // swapped for '.'.
                var rgx = new Regex(@"(\d{1,3},\d{0,5})");
                MatchCollection match = rgx.Matches(gehoehe[1].Trim(new[] {')'}));

                loc.Lat = Convert.ToDouble(match[0].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);
                loc.Lon = Convert.ToDouble(match[1].ToString().Replace(',', '.'), CultureInfo.InvariantCulture);

                var value = new LocationWithMonthlyValues();
                // Reference years start eight rows below the DWD marker, one per station; text
                // longer than five characters is read as a range like "1981-2010", otherwise the
                // single year fills both ends.
                var bzj = sts[_dwdRow + 8 + i].Trim();
                if (bzj.Length > 5)
                {
                    var bzjList = bzj.Split(new[] { '-' });

                    loc.GStart = Convert.ToInt16(bzjList[0].Trim());
                    loc.GEnd = Convert.ToInt16(bzjList[1].Trim());
                }
                else
                {
                    loc.GStart = Convert.ToInt16(bzj.Trim());
                    loc.GEnd = Convert.ToInt16(bzj.Trim());
                }

                value.location = loc;

                list.Add(value);

                for (int m = 0; m < 12; m++)
                {
                    // Each month block holds a label row plus one value per station, so the stride
                    // is count + 1; with Januar at 100 and 3 stations, station 1's February is row
                    // 100 + 1 + 4 + 1 = 106.
                    int index = _januarRow + 1 + (m * (_datasetcount + 1)) + i;
                    value.G[m] = Convert.ToDouble(sts[index].Replace("\"", "").Replace(',', '.').Trim(), CultureInfo.InvariantCulture);
                }
            }

            return list;
        }
    }
}
