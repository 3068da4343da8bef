// Stand-in for Rhino.Commons (not served by any registry here): a per-thread unit of work holding
// one NHibernate session, opened by the IUnitOfWorkFactory that the container of IoC holds.
using System;
using System.Collections.Generic;
using Castle.Windsor;
using NHibernate;

namespace Rhino.Commons
{
    /// <summary>
    /// Only Session and Dispose exist here; the real unit of work also offers Flush and
    /// transactions. Nothing here flushes, so changes NHibernate has not yet flushed are lost when
    /// the owning unit disposes its session.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        ISession Session { get; }
    }

    public interface IUnitOfWorkFactory
    {
        IUnitOfWork Create(IUnitOfWork outer);
    }

    public class NHibernateUnitOfWorkFactory : IUnitOfWorkFactory
    {
        private ISessionFactory _sessionFactory;

        public void RegisterSessionFactory(ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
        }

        /// <summary>A nested unit shares the outer unit's session and leaves it open.</summary>
        public IUnitOfWork Create(IUnitOfWork outer)
        {
            return outer == null
                ? new NHibernateUnitOfWork(_sessionFactory.OpenSession(), true)
                : new NHibernateUnitOfWork(outer.Session, false);
        }

        private sealed class NHibernateUnitOfWork : IUnitOfWork
        {
            private readonly bool _ownsSession;

            public NHibernateUnitOfWork(ISession session, bool ownsSession)
            {
                Session = session;
                _ownsSession = ownsSession;
            }

            public ISession Session { get; private set; }

            public void Dispose()
            {
                UnitOfWork.Ended(this);
                if (_ownsSession)
                {
                    Session.Dispose();
                }
            }
        }
    }

    public static class UnitOfWork
    {
        [ThreadStatic]
        private static Stack<IUnitOfWork> _units;

        public static IUnitOfWork Start()
        {
            if (_units == null)
            {
                _units = new Stack<IUnitOfWork>();
            }
            IUnitOfWork unit = IoC.Resolve<IUnitOfWorkFactory>().Create(_units.Count > 0 ? _units.Peek() : null);
            _units.Push(unit);
            return unit;
        }

        public static ISession CurrentSession
        {
            get
            {
                if (_units == null || _units.Count == 0)
                {
                    throw new InvalidOperationException("No unit of work is started on this thread; call UnitOfWork.Start() first.");
                }
                return _units.Peek().Session;
            }
        }

        internal static void Ended(IUnitOfWork unit)
        {
            if (_units != null && _units.Count > 0 && _units.Peek() == unit)
            {
                _units.Pop();
            }
        }
    }

    public static class IoC
    {
        private static IWindsorContainer _container;

        public static void Initialize(IWindsorContainer container)
        {
            _container = container;
        }

        public static void Reset()
        {
            _container = null;
        }

        public static T Resolve<T>()
        {
            if (_container == null)
            {
                throw new InvalidOperationException("IoC is not initialized; call IoC.Initialize(container) first.");
            }
            return _container.Resolve<T>();
        }
    }
}
