namespace QuareTix.MeteoSynModul
{
    using System;
    using System.Collections.Generic;
    using NHibernate.Criterion;
    
    using Rhino.Commons;
    using NHibernate;

    /// <summary>
    /// Generic Interface to NHibernate-Repository-Implementation of Rhino.Commons
    /// </summary>
    public interface IMeteoRepository<T>
    {
        T Get(Guid guid);

        /// <summary>
        /// The projected rows are returned as ProjT, so ProjT must match the shape the projection
        /// list produces.
        /// </summary>
        ICollection<ProjT> ReportAll<ProjT>(NHibernate.Criterion.ProjectionList projectionList, bool distinctResults);

        /// <summary>
        /// Returns all rows of TabTyp ordered as specified.
        /// </summary>
        /// <param name="order">The order in the rows should returned.</param>
        /// <returns>All rows of TabTyp ordered as specified.</returns>
        ICollection<T> FindAll(Order order);


        /// <summary>
        /// Returns all rows of TabTyp
        /// </summary>
        /// <returns>All rows of TabTyp.</returns>
        ICollection<T> FindAll();

        /// <summary>
        /// Returns an object from T, that returns true, to the specified Expression.
        /// </summary>
        ICollection<T> FindAll(Order order, SimpleExpression expression);

        /// <summary>
        /// Find all instances of TabTyp ordered as specified using criterias to restrict the set.
        /// </summary>
        /// <param name="criterion">The order in the rows should returned.</param>
        /// <returns>A collection of instances with the state.</returns>
        ICollection<T> FindAll(ICriterion criterion);

        /// <summary>
        /// Update, Save and Delete only act on the single entity passed in; DeleteAll below removes
        /// every stored row of T.
        /// </summary>
        void Update(T entity);

        void Save(T entity);

        void Delete(T entity);

        /// <summary>
        /// Delets all entries of T from DB.
        /// </summary>
        void DeleteAll();

        /// <summary>
        /// Find one instance of TabTyp to the specified criteria
        /// </summary>
        /// <param name="criterion">The criterias to retstrict the search where the instances returned should met.</param>
        /// <returns>The instance of TabTend to the criteria, if any found. Otherwise null.</returns>
        T FindOne(ICriterion criterion);
    }

    /// <summary>
    /// Generischer Repositor ist eine leichte 
    /// Anpassung der Rhino.Commons.NHibernate.
    /// </summary>
    public class MeteoRepository<T> : NHRepository<T>, IMeteoRepository<T>
    {
        /// <summary>
        /// Each member here forwards unchanged to the NHRepository implementation. The explicit
        /// base prefix is required: without it the call binds to this same method and recurses
        /// until the stack overflows.
        /// </summary>
        public T Get(Guid guid)
        {
            // The Guid is passed as the identifier, so this overload only suits entities whose key
            // is mapped as a Guid.
            return base.Get(guid);
        }

        public T FindOne(ICriterion criterion)
        {
            return base.FindOne(criterion);
        }

        public ICollection<T> FindAll(ICriterion criterion)
        {
            return base.FindAll(criterion);
        }

        public ICollection<T> FindAll(Order order)
        {
            return base.FindAll(order);
        }

        public ICollection<T> FindAll()
        {
            return base.FindAll();
        }

        public void Update(T entity)
        {
            base.Update(entity);
        }

        public void Save(T entity)
        {
            base.Save(entity);
        }

        public void Delete(T entity)
        {
            base.Delete(entity);
        }

        public void DeleteAll()
        {
            // This removes every row of T with no restriction, so call it only when all records of
            // this type may be lost.
            base.DeleteAll();
        }

        public ICollection<T> FindAll(Order order, SimpleExpression expression)
        {
            // Only rows matching the expression are returned, sorted by the given order.
            return base.FindAll(order, expression);
        }
    }
}
