using System;
using System.Collections;
using System.Globalization;
using Infragistics.Win.UltraWinGrid;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Orders grid cells by their numeric value; cells without a number come first.
    /// </summary>
    public class DoubleComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return NumberIn((UltraGridCell)x).CompareTo(NumberIn((UltraGridCell)y));
        }

        private static double NumberIn(UltraGridCell cell)
        {
            double number;
            string text = Convert.ToString(cell.Value, CultureInfo.InvariantCulture);
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : double.MinValue;
        }
    }
}
