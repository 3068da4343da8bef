// Stand-in for Rhino.Commons (not served by any registry here): IRepository<T> on NHibernate,
// working in the session of the current unit of work (UnitOfWork.CurrentSession).
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;

namespace Rhino.Commons
{
    public class NHRepository<T> : IRepository<T>
    {
        protected static ISession Session
        {
            get { return UnitOfWork.CurrentSession; }
        }

        public virtual T Get(object id)
        {
            return Session.Get<T>(id);
        }

        public virtual T FindOne(params ICriterion[] criteria)
        {
            return Criteria(null, criteria).SetMaxResults(1).List<T>().FirstOrDefault();
        }

        public virtual ICollection<T> FindAll(params ICriterion[] criteria)
        {
            return Criteria(null, criteria).List<T>();
        }

        public virtual ICollection<T> FindAll(Order order, params ICriterion[] criteria)
        {
            return Criteria(order, criteria).List<T>();
        }

        public virtual ICollection<TProjection> ReportAll<TProjection>(ProjectionList projectionList, bool distinctResults)
        {
            IProjection projection = distinctResults ? (IProjection)Projections.Distinct(projectionList) : projectionList;
            return Session.CreateCriteria(typeof(T)).SetProjection(projection).List<TProjection>();
        }

        public virtual void Save(T entity)
        {
            Session.Save(entity);
        }

        public virtual void Update(T entity)
        {
            Session.Update(entity);
        }

        public virtual void Delete(T entity)
        {
            Session.Delete(entity);
        }

        public virtual void DeleteAll()
        {
            Session.CreateQuery("delete from " + typeof(T).FullName).ExecuteUpdate();
        }

        private static ICriteria Criteria(Order order, ICriterion[] criteria)
        {
            ICriteria result = Session.CreateCriteria(typeof(T));
            foreach (ICriterion criterion in criteria)
            {
                result.Add(criterion);
            }
            if (order != null)
            {
                result.AddOrder(order);
            }
            return result;
        }
    }
}
