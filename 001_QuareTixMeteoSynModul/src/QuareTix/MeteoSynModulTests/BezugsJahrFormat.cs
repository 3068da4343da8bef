/*
 * Parses a list of cells from a reference-year export into location records with monthly
 * irradiation. The constructor finds the first "Jan" cell and counts every "Jan" cell as one
 * station, then ConvertContent reads each station's block at fixed offsets from that start, with
 * blocks spaced Next (39) cells apart. When "Jan" is missing or is the very first cell, nothing is
 * parsed and DataSets stays null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using QuareTix.MeteoSynModul;

namespace QuareTix.MeteoSynModulTests
{
    public class BezugsJahrFormat
    {
        private readonly List<string> _content;
        private readonly int _start;
                              
        private const string Marker = "Jan";
        private const int Bezugsjahr = -2;
        private const int GStart = 17;
        private const int Name = 16;
        private const int Coordinates = 30;
        private const int Next = 39;

        public List<LocationWithMonthlyValues> DataSets;
        private int _count;
        string doublepattern = @"(\d){1,3},(\d){0,5}";

        public BezugsJahrFormat()
        {
        }

        public BezugsJahrFormat(List<string> content)
        {
            _content = content;
            _start = _content.IndexOf(Marker);

            if (_start > 0)
            {                
                _count = content.FindAll(FindBase).Count;
                DataSets = new List<LocationWithMonthlyValues>();
                ConvertContent();
            }
        }

        void ConvertContent()
        {
            for (int i = 0; i < _count; i++)
            {
                LocationWithMonthlyValues dataset = new LocationWithMonthlyValues();
                // Station i's name cell is start + 16 + 39i, e.g. start 10 and station 1 give cell
                // 65; the part after ':' drops its first four characters to become PCode.
                var name = _content[_start + Name + i * Next].Trim();
                var names = name.Split(new[] { ':' });
                dataset.location.Name = names[0].Trim();
                dataset.location.PCode = names[1].Remove(0, 4).Trim();

                // The reference year sits two cells before the marker as the second
                // space-separated token, either one year or a range "a-b".
                var bezugsjahr = _content[_start + Bezugsjahr + i * Next].Trim().Split(new[] { ' ' })[1];
                var baseYears = bezugsjahr.Split(new[] { '-' });
                dataset.location.GStart = Convert.ToInt16(baseYears[0]);
                dataset.location.GEnd = (baseYears.Length == 2) ? Convert.ToInt16(baseYears[1]) : dataset.location.GStart;

                for (int m = 0; m < 12; m++)
                {
                    // Monthly values sit at start + 17 to start + 28 and use a dot decimal point.
                    dataset.G[m] = Convert.ToDouble(_content[_start + GStart + m + i * Next], CultureInfo.InvariantCulture);
                }

                // Coordinates are split at '/' and each half is read with a decimal comma.
                var coords = _content[_start + Coordinates + i * Next].Trim().Split(new[] { '/' });
                dataset.location.Lat = GetCoordinate(coords[0]);
                dataset.location.Lon = GetCoordinate(coords[1]);

                DataSets.Add(dataset);
            }
        }

        public static bool FindBase(string cell)
        {
            return cell == Marker;
        }

        public double GetCoordinate(string input)
        {
            Regex regex = new Regex(doublepattern);
            Match match = regex.Match(input);
            // Takes the first number of one to three digits, a comma and up to five digits, e.g.
            // "52,45" becomes 52.45 under de-DE.
            return Convert.ToDouble(match.Value, CultureInfo.GetCultureInfo("de-DE"));
        }
    }
}
