using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace QuareTix.MeteoSynModul
{
    public class MeteonormFileConverter
    {
        public ImportValues ConvertFile(string file)
        {
            string[] info = File.ReadAllLines(file, Encoding.UTF8);
            Location loc = new Location();
            loc.Name = info[0].Trim(new [] { '"' });
            var coords = info[1].Split(new[] {','});
            loc.Lat = Convert.ToDouble(coords[0], CultureInfo.InvariantCulture);
            loc.Lon = Convert.ToDouble(coords[1], CultureInfo.InvariantCulture);
            loc.Alt = Convert.ToDouble(coords[2], CultureInfo.InvariantCulture);
            loc.TZone = Convert.ToDouble(coords[3], CultureInfo.InvariantCulture);

            var temp = new List<string>(info[3].Split(new[] { '\t' }));

            // IndexOf gives -1 for a missing header, which makes the row lookup below throw.
            var TaIndex = temp.IndexOf("Ta");
            var GhIndex = temp.IndexOf("Gh");
            var FFIndex = temp.IndexOf("FF");
            var RHIndex = temp.IndexOf("RH");

            Data dataset = new Data();
            // Exactly 8760 rows are read; a shorter file throws and further lines are ignored.
            for (int i = 0; i < 8760; i++)
            {
                var row = info[i + 4];
                var rows = row.Split(new [] { '\t' });
                dataset.G[i] = Convert.ToDouble(rows[GhIndex], CultureInfo.InvariantCulture);
                dataset.T[i] = Convert.ToDouble(rows[TaIndex], CultureInfo.InvariantCulture);
                dataset.H[i] = Convert.ToDouble(rows[RHIndex], CultureInfo.InvariantCulture);
                dataset.F[i] = Convert.ToDouble(rows[FFIndex], CultureInfo.InvariantCulture);
        }

            return new ImportValues { Location = loc, Data = dataset };
        }

 
    }

    public class ImportValues
    {
        private Location loc;
        private Data dataset;

        public Location Location { get { return loc; } set { loc = value; } }
        public Data Data { get { return dataset; } set { dataset = value; } }
    }

    public class Data
    {
        /// <summary>
        /// Hourly arrays sized for 365 × 24 = 8760 hours.
        /// </summary>
        public double[] G = new double[8760];
        public double[] T = new double[8760];
        public double[] F = new double[8760];
        public double[] H = new double[8760];
    }
}
