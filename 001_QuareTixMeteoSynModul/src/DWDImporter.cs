/*
 * Turns a measured-data file into WBV weather files. For each station the converter yields, hourly
 * climate data is generated from its monthly values and written to a .wbv file under the temp
 * folder's "_userfiles/<country>" directory. The written header is then read back, mapped to a
 * Location with its FileName set, and saved to the database. One content buffer is reused for
 * every station.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuareTix.Common;
using log4net;

namespace QuareTix.MeteoSynModul
{
  public class DWDImporter
  {
    static ILog _log = LogManager.GetLogger(typeof(DWDImporter));
    /// <summary>
    /// Shared by all stations; MoveDataToWbvContent overwrites all 8760 hours before each write.
    /// </summary>
    WbvContent _wbvContent = new WbvContent();


    public DWDImporter()
    {
    }

    public string Convert(string file)
    {
      DwdConverter dc = new DwdConverter();

      List<LocationWithMonthlyValues> stations = dc.ConvertFile(file);
      String wbvFilename = "";
      foreach (LocationWithMonthlyValues loc in stations)
      {
        IMeteoSynRepository rep = new MeteoSynRepository();
        MeteonormHours data = rep.GetHourlyClimateDataForMeasuredData(loc);

        Console.WriteLine(data.GMean);
        wbvFilename = createWbv(data, loc.location);

        WbvHeaderReader wbv = new WbvHeaderReader();
        WbvHeader wbvHeader = wbv.GetHeader(wbvFilename);
        Location location = WbvLocationMapper.WbvToLocation(wbvHeader);
        location.FileName = wbvFilename;
        SaveLocationsToDatabase(new List<Location>() { location });

      }
      // With several stations only the last file path is returned; with none the result is "".
      return wbvFilename;
    }

    public void SaveLocationsToDatabase(IList<Location> locations)
    {
      new WbvLocationModel().SaveLocationsToDatabase(locations);
    }

    /// <summary>
    /// Adds onto the values passed in, so callers start both at zero; over 8760 hours t ends as the
    /// hourly mean while g stays the summed total.
    /// </summary>
    public void CalcMeanTandG(MeteonormHours data, ref double t, ref double g)
    {
      for (int h=0; h<8760; h++)
      {
        t += data.T(h);
        g += data.G(h);
      }
      t /= 8760.0;
    }

    public void MoveDataToWbvContent(MeteonormHours data)
    {
      for (int h=0; h<8760; h++)
      {
        // Rows 0 to 3 of fd supply G, T, F and H, in that order.
        _wbvContent.TimeSteps[h].G = data.hours.fd[0,h];
        _wbvContent.TimeSteps[h].T = data.hours.fd[1,h];
        _wbvContent.TimeSteps[h].F = data.hours.fd[2,h];
        _wbvContent.TimeSteps[h].H = data.hours.fd[3,h];
      }
    }

    public string createWbv(MeteonormHours data, Location loc)
    {
      double t = 0.0;
      double g = 0.0;
      CalcMeanTandG(data, ref t, ref g);

      WbvHeader wbvHeader = WbvLocationMapper.LocationToWbvHeader(loc);

      wbvHeader.Gm = g;
      wbvHeader.Tm = t;
      MoveDataToWbvContent(data);

      // Creates the folders one level at a time: first "_userfiles", then the country subfolder.
      string sPath = Path.Combine(Path.GetTempPath(), "_userfiles");
      if(!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }
      sPath = Path.Combine(sPath, loc.Country);
      if (!Directory.Exists(sPath))
      {
        Directory.CreateDirectory(sPath);
      }

      string filename = FileHelper.GetLegalizedFileName(wbvHeader.Name);
      // Example: PCode "10384", name "Berlin", years 1991 and 2010 give
      // "10384_Berlin_1991_2010.wbv".
      filename = string.Format("{0}_{1}_{2}_{3}",loc.PCode, filename, loc.GStart, loc.GEnd );
      string wbvFilename = Path.Combine(sPath, filename + ".wbv");

      IWBVFileWriter writer = new WBVFileWriter();
      writer.Write(wbvFilename,wbvHeader, _wbvContent);
      return wbvFilename;
    }
  }
}
