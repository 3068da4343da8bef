/*
 * Loads every Country from the repository inside a unit of work, sorted ascending by the "deu"
 * property, and becomes a list of them; each construction queries the repository again.
 */
using System.Collections.Generic;
using NHibernate.Criterion;
using Rhino.Commons;

namespace QuareTix.MeteoSynModul
{
    public class ListOfCountries : List<Country>
    {
        private readonly ICollection<Country> _countries;

        public ListOfCountries()
        {
            var countryRepository = MeteoIoC.Resolve<IRepository<Country>>();

            using (UnitOfWork.Start())
            {
                _countries = countryRepository.FindAll(Order.Asc("deu"));
            }
            
            AddRange(_countries);
        }
    }
}
