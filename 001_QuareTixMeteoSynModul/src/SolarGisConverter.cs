using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace QuareTix.MeteoSynModul
{
    public class SolarGisConverter : IClimaConverter
    {
        LocationWithMonthlyValues _loc = new LocationWithMonthlyValues();

        public List<LocationWithMonthlyValues> ConvertString(string fileContent)
        {
            // Only '\n' splits lines; the fields read are trimmed, which drops any stray '\r'.
            var  temp = fileContent.Split('\n');
            return ConvertArrayToLocation(temp);
        }

        public List<LocationWithMonthlyValues> ConvertFile(string file)
        {
            _loc = new LocationWithMonthlyValues();
            var temp = File.ReadAllLines(file, Encoding.UTF8);

            return ConvertArrayToLocation(temp);
        }

        List<LocationWithMonthlyValues> ConvertArrayToLocation(string[] content)
        {
            _loc = new LocationWithMonthlyValues();
            if (content.Length > 58) throw new ArgumentException();

            ReadHeader(content);
            ReadData(content);

            return new List<LocationWithMonthlyValues> {_loc}; 
        }

        private void ReadData(string[] content)
        {
            for (int i = 0; i < 12; i++)
            {
                var row = content[44 + i].Split(new[] { ';' });
                // Column 1 is scaled by 1000, e.g. 4.2 becomes 4200; column 3 is taken as is.
                _loc.G[i] = Convert.ToDouble(row[1].Trim(), CultureInfo.InvariantCulture) * 1000;
                _loc.T[i] = Convert.ToDouble(row[3].Trim(), CultureInfo.InvariantCulture);
            }
        }

        private void ReadHeader(string[] content)
        {
            _loc.location.Lat = Convert.ToDouble(content[5].Split(new[] {' '})[1].Trim(), CultureInfo.InvariantCulture);
            _loc.location.Lon = Convert.ToDouble(content[6].Split(new[] {' '})[1].Trim(), CultureInfo.InvariantCulture);
            _loc.location.Alt = Convert.ToDouble(content[7].Split(new[] { ' ' })[1].Trim(), CultureInfo.InvariantCulture);
            _loc.location.Name = content[4].Split(new[] { ' ' })[2].Trim().Trim(new[] { ',' });
            _loc.location.Country = content[4].Split(new[] { ' ' })[3].Trim().Trim(new[] { ',' });
        }
    }
}
