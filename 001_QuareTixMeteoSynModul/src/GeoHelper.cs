/*
 * Converts coordinates between decimal degrees and degree-minute text. It parses five-character
 * strings such as 4730S, formats degree.minute strings for the .dat header, and builds zero-padded
 * degree-minute codes with a hemisphere letter.
 */
namespace QuareTix.MeteoSynModul
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class GeoHelper
    {
        /// <summary>
        /// Reads two degree digits, two minute digits and one hemisphere letter, so "4730S" gives
        /// -(47 + 30/60) = -47.5. Any other length keeps both 999 defaults and the sign 1,
        /// returning 1998.
        /// </summary>
        public static double StringToCoordinates(string coordinate)
        {
            double result = 999;
            double grad = 999;
            
            int vorzeichen = 1;

            Dictionary<string, int> posibilities = new Dictionary<string, int>();
            posibilities.Add("N", 1);
            posibilities.Add("S", -1);
            posibilities.Add("W", -1);
            posibilities.Add("E", 1);
            posibilities.Add("O", 1);
            
            if(coordinate.Length == 5)
            {
                grad = Convert.ToDouble(coordinate.Substring(0,2));
                result = Convert.ToDouble(coordinate.Substring(2,2))/60;
                // An unlisted letter makes TryGetValue set the sign to 0, so the result is 0.
                posibilities.TryGetValue(coordinate.Substring(4,1), out vorzeichen);
            }

            return vorzeichen * (grad +result); 
        }

        public static string GetDecimalToGradString(double coord)
        {
            //Paris hack: away from zero, so that a negative value is not pulled toward it
            coord = coord + (coord < 0 ? -0.00001 : 0.00001);

            // Fixed-point, so a value near zero keeps its decimal point instead of an exponent.
            string[] rs = coord.ToString("F5", System.Globalization.CultureInfo.InvariantCulture).Split('.');

            if(rs[1].Length == 1)
            {
                rs[1] = rs[1] + "0";
            }

            // The first two decimal digits are read as hundredths of a degree and scaled to
            // minutes by 0.6, so .75 gives 45. Only the integer part is kept, so .99 gives 59.4
            // and writes 59.
            string[] ms = (Convert.ToInt16(rs[1].Substring(0, 2))*0.6).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

            // Single-digit minutes get a leading zero: .05 gives 3, written as 03.
            if (ms[0].Length == 1)
            {
                ms[0] = "0" + ms[0];
            }
        
            // The sign stays on the degree part, so -7.5 gives "-7.30".
            return String.Format("{0}.{1}", rs[0], ms[0]);
        }

        public static string DecimalToBreitengrad(double geo)
        {
            if(geo >=0) return DecimalToGeoGrad(geo)+"N";
            else return DecimalToGeoGrad(geo*(-1))+"S";
        }

        public static string DecimalToLaengengrad(double geo)
        {
            if (geo >= 0) return DecimalToGeoGrad(geo) + "E";
            else return DecimalToGeoGrad(geo*(-1)) + "W";
        }

        /// <summary>
        /// Expects a non-negative value, and both callers flip the sign first. It returns two-digit
        /// degrees and two-digit minutes with no separator, the minutes being the floor of the
        /// fraction × 0.6 × 100. For example, 8.05 gives degrees 8 and minutes 3, both padded to
        /// "0803".
        /// </summary>
        public static string DecimalToGeoGrad(double geo)
        {
            double grad = Math.Abs(Math.Floor(geo));
            double min = (geo - Math.Floor(geo))*0.6;

            string minutes = Math.Floor(min * 100).ToString();
            string minutesPadding = min < 0.1 ? "0": String.Empty;
           string degreesPadding = grad < 10 ? "0" : String.Empty;

            return degreesPadding +grad + minutesPadding + minutes;
        }
    }
}
