/*
 * Keeps the location database in step with .wbv weather files. It reads a file's header, maps it
 * to a Location and saves it through the repository inside a Rhino Commons unit of work. An import
 * can first copy the file into a per-country folder, and ReCreateDatabase rebuilds the location
 * table from a whole folder tree. Results reach the user through DomainEvents, the log and
 * LastMessage rather than through exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using Rhino.Commons;
using QuareTix.Common;
using QuareTix.MeteoSynModul.Properties;
using NHibernate;
using NHibernate.Criterion;

namespace QuareTix.MeteoSynModul
{
    public class WbvLocationModel
    {
		private static ILog _log = LogManager.GetLogger(typeof(WbvLocationModel));
		private IRepository<Location> rep;
		/// <summary>
		/// Takes the repository to use; the parameterless constructor below creates an NHRepository
		/// instead.
		/// </summary>
		public WbvLocationModel(IRepository<Location> _rep)
        {
            rep = _rep;
        }

        public WbvLocationModel()
        {
            rep = new NHRepository<Location>();
        }
		
		/// <summary>
		/// Set by the import methods; the two-argument ImportWbv ends with the message of the
		/// single-file import it calls.
		/// </summary>
		public string LastMessage { get; private set; }

		public string LastImportedCountry { get; private set; }

        public void UpdateLocation(Location location)
        {
            using (UnitOfWork.Start())
            {
                rep.Update(location);
                UnitOfWork.CurrentSession.Flush();
            }
        }

        /// <summary>
        /// All locations are saved in one unit of work with one flush. The event that follows
        /// carries the last one, or null for an empty list.
        /// </summary>
        public void SaveLocationsToDatabase(IList<Location> locations)
		{
		    Location lastLocation = null;
			using (UnitOfWork.Start())
			{
                foreach (var location in locations)
                {
                    rep.Save(location);
                    lastLocation = location;
                }
                UnitOfWork.CurrentSession.Flush();
			}
            DomainEvents.Raise(new LocationIsSelected {Location = lastLocation });
		}
		
		/// <summary>
		/// An empty path or a missing file raises ErrorOccured and returns false. Any exception
		/// while reading, mapping or saving is logged and reported as a Notice with the exception's
		/// message.
		/// </summary>
		public bool ImportWbv(string wbvfile)
		{
			if (String.IsNullOrEmpty(wbvfile)) {
				_log.Error("wbvfile is empty");
				DomainEvents.Raise(new ErrorOccured() {Message = Resources.WbvImportModel_ImportWbv_Kein_gültiger_Pfad });
				return false;
			}

			if (! File.Exists(wbvfile)) {
				_log.Error("wbvfile does not exist");
				DomainEvents.Raise(new ErrorOccured() {Message = Resources.WbvImportModel_ImportWbv_File_existiert_nicht });
				return false;
			}
			try {
				var reader = new WbvHeaderReader();
				var header = reader.GetHeader(wbvfile);
				var loc = WbvLocationMapper.WbvToLocation(header);
                loc.FileName = wbvfile;
				SaveLocationsToDatabase(new List<Location>() { loc });
                LastMessage = Resources.WbvLocationModel_ImportWbv_import_successful;
                DomainEvents.Raise(new Notice() {Message = LastMessage});
				return true;
			} catch (Exception e) {
				_log.Error("importWbv failed", e);
				LastMessage = e.Message;
                DomainEvents.Raise(new Notice() {Message = LastMessage});
				return false;
			}
		}
		/// <summary>
		/// GetDestinationFileName is called outside the try, so an exception while reading the
		/// header there reaches the caller.
		/// </summary>
		public bool ImportWbv(string wbv, string destinationPath)
		{
			string destFileName = GetDestinationFileName(wbv, destinationPath);
			if (string.IsNullOrEmpty(destFileName)) {
                DomainEvents.Raise(new ErrorOccured(){ Message = "Import failed"});
                _log.Error("ImportWbv failed");
				LastMessage = Resources.WbvLocationModel_ImportWbv_import_failed_;
				return false;
			}

			if (File.Exists(destFileName)) {
                DomainEvents.Raise(new ErrorOccured(){Message = Resources.WbvLocationModel_ImportWbv_Import_failed___File_allready_exists });
                _log.Error("Import failed - File allready exists");
                LastMessage = Resources.WbvLocationModel_ImportWbv_Import_failed___File_allready_exists;
				return false;
			}

            try
            {
                // A file of the same name in the country folder was refused above.
                File.Copy(wbv, destFileName, true);
                LastMessage = Resources.WbvLocationModel_ImportWbv_import_successful;
                // The copy, not the source, is imported, so the saved FileName points into the
                // country folder.
                return ImportWbv(destFileName);
            }
            catch(Exception e)
            {
                _log.Error("ImportWbv failed",e);
                LastMessage = Resources.WbvLocationModel_ImportWbv_import_failed_;
                return false;
            }

		}

		/// <summary>
		/// Creates the country folder as a side effect. For destinationPath D:\meteo, country "che"
		/// and source C:\in\x.wbv it returns D:\meteo\CHE\x.wbv. It returns null when the header
		/// has no country.
		/// </summary>
		public String GetDestinationFileName(String sourceFileName, String destinationPath)
		{
			var weatherHeaderReader = new WbvHeaderReader();
			weatherHeaderReader.GetHeader(sourceFileName);
		
			Location loc = WbvLocationMapper.WbvToLocation(weatherHeaderReader);

			if (loc.Country != null) {
                string folder = Path.Combine(destinationPath, loc.Country.ToUpper());
    			
				if (!Directory.Exists(folder))
				{				
					Directory.CreateDirectory(folder);
				}

			    var fileName = Path.GetFileName(sourceFileName);
			    LastImportedCountry = loc.Country;
			    return Path.Combine(folder, fileName);
			    
			}
            return null;

		}
		/// <summary>
		/// Runs lazily: nothing happens until enumeration starts. The first value is the number of
		/// .wbv files found, and each later value names one processed file. The unit of work spans
		/// all yields, so its final flush runs only when the caller enumerates to the end.
		/// </summary>
		public IEnumerable<string> ReCreateDatabase(string meteoFolder)
		{
			var meteoDirectory = new DirectoryInfo(meteoFolder);
			var files = meteoDirectory.GetFiles("*.wbv", SearchOption.AllDirectories);
			yield return files.Length.ToString();
			
		    using (UnitOfWork.Start()){
		        // Locations with a WmoId are kept, but a stored file path that no longer exists is
		        // cleared.
		        var newLocations = (List<Location>)UnitOfWork.CurrentSession.CreateCriteria(typeof(Location)).Add(Restrictions.IsNotNull("WmoId")).List<Location>();
                foreach (var location in newLocations)
		        {
                   if (!string.IsNullOrEmpty(location.FileName)&!File.Exists(location.FileName))
                    {
                        location.FileName = "";
                        rep.Update(location);
                    }                   
		        }
		        // Locations without a WmoId are deleted; matching files are saved again below.
		        var deleteLocations = (List<Location>)UnitOfWork.CurrentSession.CreateCriteria(typeof(Location)).Add(Restrictions.IsNull("WmoId")).List<Location>();
                foreach (var location in deleteLocations)
                {
                   rep.Delete(location);
                }
		     
		        var file = "";
		        foreach (var fi in files)
		        {
		            try
		            {
		                var reader = new WbvHeaderReader();
		                var header = reader.GetHeader(fi.FullName);
		                Location loc = WbvLocationMapper.WbvToLocation(header);
		                file = fi.FullName;
		                loc.FileName = fi.FullName;
		                // Only named locations without a WmoId whose DSource is neither WMO nor
		                // Meteonorm 6.1 are saved; the value yielded is then the name instead of
		                // the path.
		                if (loc.Name != null && (string.IsNullOrEmpty(loc.WmoId) && loc.DSource != "WMO" && loc.DSource != "Meteonorm 6.1"))
		                {
		                    file = loc.Name;
		                    rep.Save(loc);
		                }
		            }
		            catch (Exception e)
		            {
		                _log.Error("recreate database failed", e);
		                DomainEvents.Raise(new ErrorOccured() { Message = file });
		            }

		            yield return file;
		        }
		        UnitOfWork.CurrentSession.Flush();
		    }
		}

        /// <summary>
        /// The file is deleted first, and the row only when DSource contains MeteoSyn. Any
        /// exception is only logged, such as the one from a null DSource after the file is already
        /// gone.
        /// </summary>
        public void DeleteLocation(Location loc)
        {
            try
            {
                if (File.Exists(loc.FileName))
                {
                    File.Delete(loc.FileName);
                }
                if (loc.DSource.Contains("MeteoSyn"))
                {
                    using (UnitOfWork.Start())
                    {
                        var location = rep.Get(loc.ID);
                        if (location != null)
                        {
                            rep.Delete(location);
                            UnitOfWork.CurrentSession.Flush();
                        }
                    }
                }
            }
            catch(Exception e)
            {
                _log.Error("Delete failed", e);
            }
        }
    }
}
