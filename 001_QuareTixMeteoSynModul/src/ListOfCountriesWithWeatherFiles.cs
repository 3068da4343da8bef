/*
 * Fills itself with the countries that have stored locations. It reads the Country values of all
 * locations, loads every country ordered by the column named by the CurrentLanguageISO3Code
 * resource, and keeps each country whose wmo3 is among those values. The list keeps the order of
 * the country query.
 */
namespace QuareTix.MeteoSynModul
{
    using System;
    using System.Collections.Generic;
    using NHibernate.Criterion;
    using Rhino.Commons;
    using Properties;

    public class ListOfCountriesWithWeatherFiles : List<Country>
    {
        /// <summary>
        /// Unlike the other constructor, this one starts no UnitOfWork itself.
        /// </summary>
        public ListOfCountriesWithWeatherFiles(IRepository<Location> locationRepository, IRepository<Country> countryRepository, bool Debug)
        {
            Construct(locationRepository, countryRepository);
        }

        public ListOfCountriesWithWeatherFiles(IRepository<Location> locationRepository, IRepository<Country> countryRepository)
        {
            // The unit of work spans both queries and is disposed once the list is filled.
            using (UnitOfWork.Start())
            {
                Construct(locationRepository, countryRepository);
            }
        }

        public void Construct(IRepository<Location> locationRepository, IRepository<Country> countryRepository)
        {
            ProjectionList proj = Projections.ProjectionList()
                .Add(Projections.Property("Country"));

            ICollection<string> isoCodes = locationRepository.ReportAll<string>(proj, true);

            ICollection<Country> countrys = countryRepository.FindAll(Order.Asc(Resources.CurrentLanguageISO3Code));

            ICollection<Country> result = new List<Country>();

            foreach (Country country in countrys)
            {
                // Contains is a linear search over the code collection, run once per country.
                if (isoCodes.Contains(country.wmo3))
                    {
                        result.Add(country);
                    }
            }

            AddRange(result);
        }
    }
}
