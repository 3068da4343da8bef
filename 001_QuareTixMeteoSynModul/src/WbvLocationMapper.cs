using System;
using System.Windows.Forms;
using QuareTix.Common;
namespace QuareTix.MeteoSynModul
{
    public class WbvLocationMapper
    {
        /// <summary>
        /// Create a Location form given WbvHeader
        /// </summary>
        /// <param name="wbvHeader">Loaded Wbv Header</param>
        public static Location WbvToLocation(WbvHeader wbvHeader)
        {
            Location location = new Location
            {
                Name = wbvHeader.Name,
                PCode = wbvHeader.PCode,
                Lat = wbvHeader.Lat,
                Lon = wbvHeader.Lon*-1,   // convert to ISO WGS84 West positiv 
                Country = wbvHeader.Country,
                Gm = wbvHeader.Gm,
                Tm = wbvHeader.Tm,
                DSource = wbvHeader.DSource,
                TZone = wbvHeader.TZone,
                Alt = wbvHeader.Alt,
                GStart = wbvHeader.ZeitraumVon.Year,
                GEnd = wbvHeader.ZeitraumBis.Year,
                State = wbvHeader.Bundesland
            };
            return location;
        }
        /// <summary>
        /// Corrects the TimeZone for the LON=0  location. WBV must have negativ Time Zone for LON<0 (West)
        /// </summary>
        /// <param name="lon">Longitude</param>
        /// <param name="timezone">TimeZone</param>
        /// <returns>Corrected Time Zone</returns>
        public static double CorrectTimeZoneForWbv(double lon, double timezone)
        { 
            int sign = 1;
            if (lon > 0)
            {
                sign = -1;
            }
            return sign * Math.Abs(timezone);
        }
        /// <summary>
        /// Create a new WBV Header form a given Location
        /// </summary>
        /// <param name="loc">Location</param>
        /// <returns>WBV Header</returns>
        public static WbvHeader LocationToWbvHeader(ILocation loc)
        {
            WbvHeader wbvHeader = new WbvHeader();

            wbvHeader.Lat = loc.Lat;
            // lon in wbv is always negativ, so multiply by -1
            wbvHeader.Lon = loc.Lon * -1;
            wbvHeader.Country = loc.Country;
            wbvHeader.Alt = loc.Alt;
            wbvHeader.PCode = loc.PCode;
            wbvHeader.Name = loc.Name;
            wbvHeader.DSource = loc.DSource;
            wbvHeader.Bundesland = loc.State;
            wbvHeader.Inhalt = "T;G;WGS";
            wbvHeader.Kennung = "Sample Office";

            wbvHeader.NMin = 1;
            wbvHeader.TZone = loc.TZone;
            // Convert.ToInt32 rounds to the nearest even integer, so a zone of 5.5 becomes 6 and
            // 4.5 becomes 4.
            wbvHeader.Ztznint = Convert.ToInt32(wbvHeader.TZone);
            wbvHeader.NMax = 8760;
            wbvHeader.Tm = loc.Tm;
            wbvHeader.Gm = loc.Gm;
            // Years outside 1 to 9999, such as unset zeros, make DateTime throw; both dates then
            // fall back to 1899-12-30.
            try
            {
                wbvHeader.ZeitraumVon = new DateTime(loc.GStart, 1, 1);
                wbvHeader.ZeitraumBis = new DateTime(loc.GEnd, 12, 31);
            }
            catch (Exception)
            {

                wbvHeader.ZeitraumVon = new DateTime(1899, 12, 30);
                wbvHeader.ZeitraumBis = new DateTime(1899, 12, 30);
            }

            return wbvHeader;
        }
    }
}
