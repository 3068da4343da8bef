// Stand-in for Rhino.Commons (not served by any registry here): the repository that the module's
// models use, on NHibernate, working in the session of the current unit of work.
using System.Collections.Generic;
using NHibernate.Criterion;

namespace Rhino.Commons
{
    public interface IRepository<T>
    {
        T Get(object id);
        T FindOne(params ICriterion[] criteria);
        ICollection<T> FindAll(params ICriterion[] criteria);
        ICollection<T> FindAll(Order order, params ICriterion[] criteria);
        ICollection<TProjection> ReportAll<TProjection>(ProjectionList projectionList, bool distinctResults);
        void Save(T entity);
        void Update(T entity);
        void Delete(T entity);
        void DeleteAll();
    }
}
