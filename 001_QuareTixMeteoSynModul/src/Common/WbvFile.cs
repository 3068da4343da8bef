using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace QuareTix.Common
{
    public interface IWbvHeader
    {
    }

    /// <summary>
    /// The header of a weather file (.wbv): where, what and for which period.
    /// </summary>
    public class WbvHeader : IWbvHeader
    {
        public string Name { get; set; }
        public string PCode { get; set; }
        public string Country { get; set; }
        public string Bundesland { get; set; }
        public string DSource { get; set; }
        public string Inhalt { get; set; }
        public string Kennung { get; set; }
        public double Lat { get; set; }
        /// <summary>Longitude with west positive, as the file keeps it.</summary>
        public double Lon { get; set; }
        public double Alt { get; set; }
        public double TZone { get; set; }
        public int Ztznint { get; set; }
        public double Gm { get; set; }
        public double Tm { get; set; }
        public int NMin { get; set; }
        public int NMax { get; set; }
        public DateTime ZeitraumVon { get; set; }
        public DateTime ZeitraumBis { get; set; }

        internal static PropertyInfo[] Fields
        {
            get { return typeof(WbvHeader).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly); }
        }
    }

    /// <summary>
    /// Reads the header of a .wbv file: one "Field=value" line per header field (invariant culture)
    /// up to the data marker. Fields that the file lacks keep their defaults.
    /// </summary>
    public class WbvHeaderReader : WbvHeader
    {
        public WbvHeaderReader()
        {
        }

        public WbvHeaderReader(string file)
        {
            GetHeader(file);
        }

        public WbvHeader GetHeader(string file)
        {
            foreach (string line in File.ReadLines(file))
            {
                if (line == WBVFileWriter.DataMarker)
                {
                    break;
                }
                int separator = line.IndexOf('=');
                PropertyInfo field = separator < 0 ? null : Array.Find(Fields, f => f.Name == line.Substring(0, separator));
                if (field != null)
                {
                    field.SetValue(this, Convert.ChangeType(line.Substring(separator + 1), field.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            return this;
        }
    }

    public struct TimeStep
    {
        /// <summary>Global irradiance in W/m2.</summary>
        public float G;
        /// <summary>Air temperature in °C.</summary>
        public float T;
        /// <summary>Wind speed in m/s.</summary>
        public float F;
        /// <summary>Relative humidity in percent.</summary>
        public float H;
    }

    /// <summary>
    /// The 8760 hours of a year.
    /// </summary>
    public class WbvContent
    {
        public readonly TimeStep[] TimeSteps = new TimeStep[8760];
    }

    public interface IWBVFileWriter
    {
        void Write(string file, WbvHeader header, WbvContent content);
    }

    /// <summary>
    /// Writes a .wbv file as text: the header fields, the data marker, then one line
    /// "G;T;F;H" per hour.
    /// </summary>
    public class WBVFileWriter : IWBVFileWriter
    {
        internal const string DataMarker = "[Data]";

        public void Write(string file, WbvHeader header, WbvContent content)
        {
            using (var writer = new StreamWriter(file))
            {
                foreach (PropertyInfo field in WbvHeader.Fields)
                {
                    object value = field.GetValue(header);
                    if (value is DateTime)
                    {
                        value = ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    }
                    if (value != null)
                    {
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}={1}", field.Name, value));
                    }
                }
                writer.WriteLine(DataMarker);
                foreach (TimeStep step in content.TimeSteps)
                {
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3}", step.G, step.T, step.F, step.H));
                }
            }
        }
    }
}
