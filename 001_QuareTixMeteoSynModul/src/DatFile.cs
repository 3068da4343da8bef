/*
 * Holds a weather data file as a list of text lines, read from and written to disk in ISO-8859-1.
 * Content is filled either by reading an existing file or by formatting generated hourly climate
 * data for a location. MoveCountryFromNameToFilename can then shorten the first line and send the
 * output into a per-country subfolder, and SaveDat writes the lines out. FilePath and FileName are
 * state shared by all of these steps, and every method returns the same instance so calls can be
 * chained.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace QuareTix.MeteoSynModul
{
    public class DatFile
    {
        /// <summary>
        /// Public and mutable: GetContent clears and refills this list, while GetDatFileFormatFrom
        /// replaces it with a new one.
        /// </summary>
        public IList<string> Content = new List<string>();
        private string _filename;
        private string _filepath;

        public string File
        {
            // Path.Combine throws ArgumentNullException while either part is still null.
            get { return Path.Combine(FilePath, FileName); }
        }
        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }        
        public string FilePath
        {
            get { return _filepath; }
            set { _filepath = value; }
        }

        /// <summary>
        /// Splits the full path into directory and name so that the parameterless GetContent and
        /// SaveDat can reuse them.
        /// </summary>
        public DatFile GetContent(string datFile)
        {
            var fi = new FileInfo(datFile);
            FilePath = fi.DirectoryName;
            FileName = fi.Name;
            return GetContent();
        }

        public DatFile GetContent()
        {
            // Cleared first so that reading again replaces the lines instead of appending to them.
            Content.Clear();

            using (var reader = new StreamReader(Path.Combine(FilePath, FileName), Encoding.GetEncoding("iso-8859-1")))
            {
                while (!reader.EndOfStream)
                {
                    Content.Add(reader.ReadLine());
                }
            }
            return this;
        }

        public DatFile GetDatFileFormatFrom(ILocation location)
        {
            // The generator's 8760 hours for the location, in DatFileFormat's header and row layout.
            MeteonormHours hours = new MeteoSynRepository().GetHourlyClimateData(location);
            Content = new DatFileFormat().GetDatFileFormat(location, hours);
            return this;
        }

        /// <summary>
        /// Example: a first line "Bern CH" splits into the groups "Bern and CH, so the line becomes
        /// "Bern", the path gains a CH subfolder and the name becomes Bern.dat; text outside the
        /// quotes is dropped, and an empty Content throws.
        /// </summary>
        public DatFile MoveCountryFromNameToFilename()
        {
            string firstLine = Content[0];
            var regex = new Regex("(\".*) ([A-Z][A-Z])\"");
            if (regex.IsMatch(firstLine))
            {
                var matches = regex.Split(firstLine);
                Content[0] = string.Format("{0}\"", matches[1]);
                FilePath = Path.Combine(FilePath, matches[2]);
                FileName = matches[1].Replace("\"", string.Empty) + ".dat";
            }
            return this;
        }

        public DatFile SaveDat()
        {
            StreamWriter writer = null;
            try
            {
                // Create also makes any missing parent folders, including the country folder added
                // above.
                var dirInfo = new DirectoryInfo(FilePath);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                // The cleaned name is stored back, so FileName and File then give the name
                // actually written.
                FileName = FileHelper.RemoveDiacritics(FileName);
                writer = new StreamWriter(Path.Combine(FilePath, FileName), false, Encoding.GetEncoding("iso-8859-1"));
                foreach (string s in Content)
                {
                    writer.WriteLine(s);
                }
            } finally
            {
                // Closes the file even when writing fails; writer stays null if creating the
                // folder or the file throws.
                if (writer != null) writer.Close();
            }
            return this;
        }

        public DatFile SetFileName(string filename)
        {
            FileName = filename;
            return this;
        }

        public DatFile SetPath(string path)
        {
            FilePath = path;
            return this;
        }
    }
}
