/*
 * Provides country data for location selection: Bounding is a stored per-country box,
 * CountryBoundingBoxSearchResult wraps a JSON "geonames" array, and CountryModel keeps lists
 * loaded from repositories. CountryModel loads all countries sorted by the UI-language column, the
 * subset that has stored locations, and all boundings, together in one unit of work. This load
 * runs in the main constructor and again on every LocationIsSelected message. Lookups convert
 * between two- and three-letter codes through the wmo2 and wmo3 fields and resolve a country's
 * bounding from the boundings list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Rhino.Commons;
using NHibernate.Criterion;

namespace QuareTix.MeteoSynModul
{
  public class Bounding {
    private Guid _id;
    private Double _west;
    private Double _east; 
    private Double _north;
    private Double _south;
    private String _iso2;

    /// <summary>
    /// Members are virtual so that NHibernate can create proxies for this entity.
    /// </summary>
    public virtual Guid ID {
      get { return _id; }
      set { _id = value; }
    }

    public virtual Double West {
      get { return _west; }
      set { _west = value; }
    }
    public virtual Double East {
      get { return _east; }
      set { _east = value; }
    }

    public virtual Double North {
      get { return _north; }
      set { _north = value; }
    }

    public virtual Double South {
      get { return _south; }
      set { _south = value; }
    }
    public virtual String Iso2 {
      get { return _iso2; }
      set { _iso2 = value; }
    }

  }

  public class CountryBoundingBoxSearchResult {
		
    private CountryBoundingBox[] _countryBoundings;

    [Newtonsoft.Json.JsonProperty(PropertyName="geonames")]
    public CountryBoundingBox[] CountryBoundings {
      get { return _countryBoundings; }
      set { _countryBoundings = value; }
    }

  }

  public class CountryModel : Handles<LocationIsSelected>, ICountryModel
  {
    /// <summary>
    /// A public field that FillBoundings clears and refills in place, so holders of this same list
    /// object see the reloaded data.
    /// </summary>
    public List<Bounding> Boundings = new List<Bounding>();
    private readonly IRepository<Bounding> _repBounding;
    private readonly IRepository<Country> _repCountry;
    private readonly IRepository<Location> _repLocation;
    private bool _selectedLocationChanged;
    private Location _selectedLocationHolder;

    public CountryModel(IRepository<Bounding> repBounding, IRepository<Country> repCountry, IRepository<Location> repLocation)
    {
      _selectedLocationChanged = false;

      _repLocation = repLocation;
      _repBounding = repBounding;
      _repCountry = repCountry;

      RefreshMembers();

    }

    /// <summary>
    /// Skips RefreshMembers, so AllCountries and CountriesWithWeatherFiles stay null and Boundings
    /// stays empty until Handle runs; the code-conversion methods dereference AllCountries and need
    /// that load first.
    /// </summary>
    public CountryModel(IRepository<Bounding> repBounding, IRepository<Country> repCountry, IRepository<Location> repLocation, bool debug)
    {
      _selectedLocationChanged = false;

      _repLocation = repLocation;
      _repBounding = repBounding;
      _repCountry = repCountry;
    }

    /// <summary>
    /// Each location-selection message reloads all three lists from the database.
    /// </summary>
    public void Handle(LocationIsSelected args)
    {
      RefreshMembers();
    }
    #region implementation of ICountryModel
    private Country _selectedCountryHolder;
    public Country SelectedCountryHolder
    {
      get { return _selectedCountryHolder; }  
      set
      {
        _selectedCountryHolder = value;
      }
    }

    public Location SelectedLocationHolder
    {
      get { return _selectedLocationHolder; }
      set
      {
        _selectedLocationHolder = value;
        // Set on every assignment, null included, and nothing in this class resets it.
        _selectedLocationChanged = true;
      }
    }

    public bool SelectedLocationChanged {
      get { return _selectedLocationChanged; }
    }

    private List<Country> _allCountries;
    public List<Country> AllCountries
    {
      get { return _allCountries; }
      set { _allCountries = value; }
    }

    private List<Country> _countriesWithWeatherFiles;
    public List<Country> CountriesWithWeatherFiles
    {
      get { return _countriesWithWeatherFiles; }
      set { _countriesWithWeatherFiles = value; }
    }

    public virtual Bounding GetBounding(string iso2)
    {
      if (string.IsNullOrEmpty(iso2))
      {
        iso2 = "";
      }
      // Matches codes ignoring case; a null or empty code only matches boundings with an empty
      // code, and a miss yields a new Bounding with default values instead of null.
      return Boundings.Find(b => b.Iso2.ToLower() == iso2.ToLower()) ?? new Bounding();
    }

    /// <summary>
    /// Returns "---" when the two-letter code is unknown.
    /// </summary>
    public string Iso2ToIso3(string iso2)
    {
      var find = AllCountries.Find(l => l.wmo2 == iso2);
      if(find != null)
        return find.wmo3;
      return "---";
    }

    public string Iso3ToIso2(string iso3)
    {
      var find = AllCountries.Find(l => l.wmo3 == iso3);
      if(find != null)
        return find.wmo2;
      // Two dashes for the unknown case, just as Iso2ToIso3 uses three.
      return "--";
    }

    public void SetSelectedCountryHolder(string selectedCountry)
    {
        // Becomes null when no wmo3 matches, which GetBoundingForSelectedCountry turns into an
        // empty Bounding.
        SelectedCountryHolder = AllCountries.Find(l => l.wmo3 == selectedCountry);
    }

    public Bounding GetBoundingForSelectedCountry()
    {
      if (SelectedCountryHolder != null)
      {
        return GetBounding(SelectedCountryHolder.wmo2);
      }
      else
      {
        return new Bounding();
      }
    }
    #endregion 

    #region private methods

    private void RefreshMembers()
    {
      // All three fills share this single unit of work.
      using (UnitOfWork.Start())
      {
        FillListOfCountries();
        FillListOfCountriesWithWeatherFiles();
        FillBoundings();
      }
    }

    private void FillBoundings()
    {
      // read global boundings
      ICollection<Bounding> boundings = _repBounding.FindAll();
      // Replaces the bounds of the last refresh.
      Boundings.Clear();
      Boundings.AddRange(boundings);
    }

    private void FillListOfCountries()
    {
      ICollection<Country> countries;
      // Spanish UI sorts by the "esp" column because the ISO name "spa" is not the column name;
      // other cultures use their three-letter code, e.g. "fra", and a query that throws falls back
      // to "deu".
      if (Thread.CurrentThread.CurrentUICulture.ThreeLetterISOLanguageName == "spa")
      {
        countries = _repCountry.FindAll(Order.Asc("esp"));
      }
      else
      {
        try
        {
            countries = _repCountry.FindAll(Order.Asc(Thread.CurrentThread.CurrentUICulture.ThreeLetterISOLanguageName));
        }
        catch (Exception)
        {

            countries = _repCountry.FindAll(Order.Asc("deu"));
        }
      }
      AllCountries = new List<Country>();
      if(countries != null)
        AllCountries.AddRange(countries);
    }

    private void FillListOfCountriesWithWeatherFiles()
    {

      // get list of countries which has weather files
      var projectionList =
          Projections.ProjectionList()
              .Add(Projections.Property("Country"));

      // Country codes that occur among stored locations, read through a projection on
      // Location.Country.
      ICollection<String> countrylist =
          _repLocation.ReportAll<String>(projectionList, true);

      // read all countries
      ICollection<Country> countries;
      // Same language-dependent ordering as FillListOfCountries, so both lists sort alike.
      if (Thread.CurrentThread.CurrentUICulture.ThreeLetterISOLanguageName == "spa")
      {
        countries = _repCountry.FindAll(Order.Asc("esp"));
      }
      else
      {
        try
        {
            countries = _repCountry.FindAll(Order.Asc(Thread.CurrentThread.CurrentUICulture.ThreeLetterISOLanguageName));
        }
        catch (Exception)
        {

            countries = _repCountry.FindAll(Order.Asc("deu"));
        }
      }
      ICollection<Country> countryListOfExistingFiles = new List<Country>();

      // create list of filtered countries
      foreach(Country country in countries)
      {
        // Keeps a country only when its wmo3 code appears among the location country codes,
        // preserving the language sort order.
        if(countrylist.Contains(country.wmo3))
        {
          countryListOfExistingFiles.Add(country);
        }
      }

      CountriesWithWeatherFiles = new List<Country>();
      CountriesWithWeatherFiles.AddRange(countryListOfExistingFiles);
    }

    #endregion

  }

}
