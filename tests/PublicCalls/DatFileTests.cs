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
            var paris = new Location { Name = "Paris FR", Lat = 48.85, Lon = 2.35, Alt = 35, TZone = 1 };

            DatFile dat = new DatFile().SetPath(folder).GetDatFileFormatFrom(paris).MoveCountryFromNameToFilename().SaveDat();
            DatFile read = new DatFile().GetContent(Path.Combine(folder, "FR", "Paris.dat"));

            Assert.Equal(Path.Combine(folder, "FR", "Paris.dat"), dat.File);
            Assert.Equal("\"Paris\"", read.Content[0]);
            Assert.Equal("48.51,-2.20,35,-1,-30", read.Content[1]);
            Assert.Equal(8764, read.Content.Count);
        }

        [Fact]
        public void DatFileFormatWritesTheGeneratedHours()
        {
            var location = new Location { Name = "Potsdam", Country = "DEU", Lat = 52.38, Lon = 13.06, Alt = 81, TZone = 1, GStart = 1991, GEnd = 2010 };
            MeteonormHours hours = new MeteoSynRepository().GetHourlyClimateData(location);

            var lines = new DatFileFormat().GetDatFileFormat(location, hours);

            Assert.Equal("52.22,-13.03,81,1,-30", lines[1]);
            Assert.Equal(8764, lines.Count);
            string[] noon = lines[4 + 171 * 24 + 12].Split('\t');
            Assert.Equal(hours.G(171 * 24 + 12).ToString("0"), noon[1]);
            Assert.Equal(5, noon.Length);
        }
    }
}
