/*
 * Writes generated hourly data as .dat text files and reads them back, through DatFile's chained
 * calls and through DatFileFormat's static ones. A file holds four lines ahead of 8760 hours: the
 * quoted name first, the coordinates second. A country code at the end of the name moves into a
 * subfolder.
 */
using System.IO;
using System.Linq;
using QuareTix.MeteoSynModul;
using Xunit;

namespace Tests.PublicCalls
{
    public class DatFileTests
    {
        [Fact]
        public void DatFileMovesTheCountryIntoAFolderAndReadsBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var paris = new Location { Name = "Paris FR", Lat = 48.85, Lon = 2.35, Alt = 35, TZone = 1, GStart = 1991, GEnd = 2010 };

            // The code must leave "Paris FR" before SaveDat for the file to land in FR as
            // Paris.dat.
            DatFile dat = new DatFile().SetPath(folder).GetDatFileFormatFrom(paris).MoveCountryFromNameToFilename().SaveDat();
            DatFile read = new DatFile().GetContent(Path.Combine(folder, "FR", "Paris.dat"));

            Assert.Equal(Path.Combine(folder, "FR", "Paris.dat"), dat.File);
            Assert.Equal("\"Paris\"", read.Content[0]);
            // Degrees and minutes, longitude sign flipped, time zone negated: 48.85 → "48.51",
            // 2.35 → "-2.21", TZone 1 → "-1".
            Assert.Equal("48.51,-2.21,35,-1,-30", read.Content[1]);
            Assert.Equal(8764, read.Content.Count);
            MeteonormHours hours = new MeteoSynRepository().GetHourlyClimateData(paris);
            // A second generation for the same place must give the same hours, so noon of day 171
            // (row 4 + 171 × 24 + 12) matches column 1, rounded to whole numbers.
            Assert.Equal(hours.G(171 * 24 + 12).ToString("0"), read.Content[4 + 171 * 24 + 12].Split('\t')[1]);
        }

        [Fact]
        public void DatFileFormatWritesTheGeneratedHoursAndReadsThemBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var location = new Location { Name = "Zürich", Country = "CHE", Lat = 47.37, Lon = 8.54, Alt = 408, TZone = 1, GStart = 1991, GEnd = 2010 };
            MeteonormHours hours = new MeteoSynRepository().GetHourlyClimateData(location);

            var lines = new DatFileFormat().GetDatFileFormat(location, hours);
            var dat = new DatFile { FilePath = folder, FileName = "z.dat", Content = lines };
            DatFileFormat.SaveDat(dat);

            Assert.Equal("47.22,-8.32,408,-1,-30", lines[1]);
            Assert.Equal(8764, lines.Count);
            string[] noon = lines[4 + 171 * 24 + 12].Split('\t');
            Assert.Equal(hours.G(171 * 24 + 12).ToString("0"), noon[1]);
            Assert.Equal(5, noon.Length);
            // Both reads agree; dat.File joins FilePath and FileName, and the ü survives.
            Assert.Equal("\"Zürich\"", DatFileFormat.GetContent(dat.File)[0]);
            Assert.Equal("\"Zürich\"", DatFileFormat.GetContent(dat).Content[0]);
        }

        [Fact]
        public void ChangeFirstLineMovesATrailingCountryCodeIntoTheFolder()
        {
            var withCode = new DatFile { FilePath = "/data" };
            withCode.Content.Add("\"Paris FR\"");
            var withoutCode = new DatFile { FilePath = "/data" };
            withoutCode.Content.Add("\"Lyon\"");

            DatFileFormat.ChangeFirstLineAndGetFilename(withCode);
            DatFileFormat.ChangeFirstLineAndGetFilename(withoutCode);

            // Nothing is written; only Content[0] and File change, and a name without a code keeps
            // the file directly in FilePath.
            Assert.Equal("\"Paris\"", withCode.Content[0]);
            Assert.Equal(Path.Combine("/data", "FR", "Paris.dat"), withCode.File);
            Assert.Equal(Path.Combine("/data", "Lyon.dat"), withoutCode.File);
        }
    }
}
