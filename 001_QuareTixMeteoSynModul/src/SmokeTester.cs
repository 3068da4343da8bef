/*
 * Runs an end-to-end check of the module. It counts the cities of a test country, saves a new
 * location, refreshes and counts again, then creates a weather file for that location and reads
 * back its header coordinates. The file is deleted, and the results are saved as XML beside the
 * assembly and also returned.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using QuareTix.Common;

namespace QuareTix.MeteoSynModul
{
    public class SmokeTester 
    {
        public SmokeRings Smoke()
        {
            var res = new SmokeRings();
            MeteoIoC.Initialize();
            var cm = MeteoIoC.Resolve<ICitiesModel>();
            cm.GetCitiesFor("xxx");
            res.count1 = cm.Cities.Count;
            var loc = new Location();
            // A random name keeps this run's location from clashing by name with locations saved
            // by earlier runs.
            loc.Name = Path.GetRandomFileName();
            loc.Country = "xxx";
            loc.Lat = 53;
            loc.Lon = 13;
            var wbvLocationModel = MeteoIoC.Resolve<WbvLocationModel>();
            wbvLocationModel.SaveLocationsToDatabase(new List<Location>
                                                         {
                                                             loc
                                                         }
                );
            cm.Refresh();
            res.count2 =cm.Cities.Count;
            
            var wbvCreator = MeteoIoC.Resolve<IWbvCreator>();
            var file = wbvCreator.CreateWbv(loc);
            res.File = file;
            res.FileExists = File.Exists(file);
            // The header is read before the file is deleted, and its coordinates are kept so they
            // can be compared with 53 and 13.
            var header = new WbvHeaderReader(file);
            File.Delete(file);
            res.loc = new Location();
            res.loc.Lat = header.Lat;
            res.loc.Lon = header.Lon;
            Write(res);
            return res;
        }
        /// <summary>
        /// Although the file is named smokerings.txt, its content is the XML form of SmokeRings.
        /// </summary>
        private void Write(SmokeRings smokeRings)
        {
            string resultFile = Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(SmokeRings)).Location),"smokerings.txt");
            //Datei überschreiben, wenn vorhanden 

             XmlSerializer serializer = new XmlSerializer(smokeRings.GetType());
             var sw = new StringWriter();
             serializer.Serialize(sw, smokeRings);
             File.WriteAllText(resultFile, sw.ToString());
        }
    }
    /// <summary>
    /// Public fields, so XmlSerializer writes them all: count1 is taken before the location is
    /// saved and count2 after the refresh.
    /// </summary>
    public class SmokeRings
    {
        public int count1;
        public int count2;
        public Location loc;
        public string File;
        public bool FileExists;
    }




}
