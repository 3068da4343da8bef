/*
 * Builds one process-wide Castle Windsor container holding the module's models, presenters, views
 * and repositories, together with an NHibernate session factory for a database file. Initialize
 * registers everything in a fixed order, builds the database part partway through, raises progress
 * events along the way, and finally hands the container to IoC. The Resolve overloads run
 * Initialize themselves the first time a resolve fails on a container without ICitiesModel. The
 * database path comes from SetDatabasePathAndInitialize or from ConfigurationHelper, with a
 * fallback when the file is missing. Dispose discards the session factory and container and leaves
 * a fresh empty container, so Initialize must run again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using QuareTix.Common;
using QuareTix.MeteoSynModul;
using QuareTix.MeteoSynModul.Properties;
using log4net;
using log4net.Config;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using Rhino.Commons;

namespace QuareTix.MeteoSynModul
{
    public static class MeteoIoC
    {
        /// <summary>
        /// Built anew by each Initialize and handed to the unit-of-work factory; Dispose disposes
        /// it.
        /// </summary>
        private static ISessionFactory _sessionFactory;

        /// <summary>
        /// Not readonly because Dispose swaps in a new, empty container.
        /// </summary>
        private static IWindsorContainer _container = new WindsorContainer();
        /// <summary>
        /// Null or empty means the next session factory build reads the path from
        /// ConfigurationHelper; Dispose clears it so that happens again.
        /// </summary>
        private static string _dbPath;
        private static readonly ILog _log = LogManager.GetLogger(typeof (MeteoIoC));

        /// <summary>
        /// The session factory has to exist before it is registered with the unit-of-work factory,
        /// and the factory goes in as an instance, so every IUnitOfWorkFactory resolve returns this
        /// one object.
        /// </summary>
        private static void ConfigureAndRegisterDatabase()
        {
            var uowf = new NHibernateUnitOfWorkFactory();
            InitializeSessionFactory();
            uowf.RegisterSessionFactory(_sessionFactory);
            _container.Register(Component.For<IUnitOfWorkFactory>().Instance(uowf));
        }

        private static void InitializeSessionFactory()
        {
            if (string.IsNullOrEmpty(_dbPath))
                _dbPath = ConfigurationHelper.GetDbPath();
            
            // Uses a fixed file name beside the executing assembly, not a path from settings.
            var configFile =System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),"hibernate.cfg.xml");
            
            _log.Info("configFile:" + configFile);

            NHibernate.Cfg.Environment.UseReflectionOptimizer = false;
            var config = new Configuration().Configure(configFile);

            // The fallback path is taken without checking that it exists, and the switch is
            // reported through an ErrorOccured event as well as the log.
            if (!System.IO.File.Exists(_dbPath))
            {
                _dbPath = ConfigurationHelper.GetFallBackDbPath();
                DomainEvents.Raise(new ErrorOccured{Message=string.Format("Fallback:{0}",_dbPath)});
            }
            _log.Info("dbPath:" + _dbPath);
            // Replaces the whole connection string from the config file with only a Data Source
            // part, so any other options in that string are dropped.
            config.Properties["connection.connection_string"] = string.Format(@"Data Source={0}", _dbPath);
            _sessionFactory = config.BuildSessionFactory();
            _log.Info("sessionFactory:" + _sessionFactory);
            // When no factory was built, the mapping and interceptor details are logged, and
            // ConfigureAndRegisterDatabase still registers the unit-of-work factory.
            if (_sessionFactory == null)
            {
                _log.Error(config.CollectionMappings);
                _log.Error(config.Interceptor);
            }
        }

        /// <summary>
        /// A resolve failure on a container that was never initialized initializes it and retries
        /// once; any other failure propagates to the caller.
        /// </summary>
        public static T Resolve<T>()
        {
            try
            {
                return _container.Resolve<T>();
            }
            catch
            {
                // Initialize registers components again on the same container without clearing it
                // first, so once it has run the real failure is passed on.
                if (_container.Kernel.HasComponent(typeof(ICitiesModel))) throw;
                Initialize();
                return _container.Resolve<T>();
            }
        }

        /// <summary>
        /// Works like the parameterless overload, but also logs the first failure; if Initialize
        /// has already run, the failure is rethrown, otherwise the retry runs once and its failure
        /// propagates.
        /// </summary>
        public static T Resolve<T>(IDictionary args)
        {
            try
            {
            return _container.Resolve<T>(ToArguments(args));
        }
            catch (Exception e)
            {
                _log.Error("could not resolve:",e);
                if (_container.Kernel.HasComponent(typeof(ICitiesModel))) throw;
                Initialize();
                return _container.Resolve<T>(ToArguments(args));
            }
        }

        /// <summary>
        /// Copies each dictionary entry into Windsor Arguments by key; a null dictionary throws
        /// inside the caller's try block.
        /// </summary>
        private static Arguments ToArguments(IDictionary args)
        {
            var arguments = new Arguments();
            foreach (DictionaryEntry entry in args)
            {
                arguments.Add(entry.Key, entry.Value);
            }
            return arguments;
        }

        public static void Release(object o)
        {
            o = null;
        }

        /// <summary>
        /// Never triggers Initialize, so before it runs this returns only what is registered so
        /// far.
        /// </summary>
        public static T[] ResolveAll<T>()
        {
            return _container.ResolveAll<T>();
        }


        /// <summary>
        /// Returns the current instance; after Dispose this is a different object, so references
        /// held from earlier calls point to the disposed container.
        /// </summary>
        public static IWindsorContainer GetContainer()
        {
            return _container;
        }

        /// <summary>
        /// Clearing the path first makes the next Initialize read the configuration again. A
        /// failing session factory dispose, for example before any Initialize, is only logged, and
        /// the finally block still replaces the container and resets IoC.
        /// </summary>
        public static void Dispose()
        {
            _dbPath = null;
            try
            {
                _sessionFactory.Dispose();
            }
            catch (Exception ex)
            {
                _log.Error("nothing to dispose",ex);
            }
            finally
            {
                try
                {
                    
                _container.Dispose();
                _container = new WindsorContainer();
                IoC.Reset();
            }
                catch (Exception ex)
                {
                    _log.Error("nothing to dispose", ex);
                }
                
            }
            
        }
        /// <summary>
        /// The path must be set before Initialize, because InitializeSessionFactory only reads
        /// ConfigurationHelper when the path is empty; a missing file still switches to the
        /// fallback.
        /// </summary>
        public static void SetDatabasePathAndInitialize(string path)
        {
            _dbPath = path;
            Initialize();
        }


        /// <summary>
        /// Registers on the current container without clearing it, which is why Resolve checks for
        /// ICitiesModel before calling it. The database is configured after the plain models and
        /// before the NHRepository registrations. The progress values are raised in the order
        /// written, not in ascending order.
        /// </summary>
        public static void Initialize()
        {
            _container.Register(Component.For<ICitiesModel>().ImplementedBy<CitiesModel>());
            _container.Register(Component.For<WbvLocationModel>());
            _container.Register(Component.For<DWDImporter>());
            DomainEvents.Raise(new ProgressMessage { Content = Resources.MeteoIoC_Initialize_Models_initialisiert,Progress = 10});
            _container.Register(Component.For<LocationPresenterBase>());
            _container.Register(Component.For<IMeteoSynApi>().ImplementedBy<MeteoSynApi>());
            _container.Register(Component.For<IMeteoSynRepository>().ImplementedBy<MeteoSynRepository>());
            _container.Register(Component.For<WbvContent>());
            _container.Register(Component.For<IWBVFileWriter>().ImplementedBy<WBVFileWriter>());
            _container.Register(Component.For<IWbvHeader>().ImplementedBy<WbvHeader>());
            _container.Register(Component.For<IWbvCreator>().ImplementedBy<WbvCreator>());
            _container.Register(Component.For<IMapApi>().ImplementedBy<MapApi>().LifeStyle.Transient);  // damit Karten nach Refresh wieder genutzt werden können
            DomainEvents.Raise(new ProgressMessage { Content = Resources.MeteoIoC_Initialize_Karte_initialisiert, Progress = 20 });
            _container.Register(Component.For<Bounding>());
            _container.Register(Component.For<DbVersion>());
            _container.Register(Component.For<ConfigObj>());
            _container.Register(Component.For<UserSettings>());
            _container.Register(Component.For<Country>());
            _container.Register(Component.For<IniFileHelper>());
            DomainEvents.Raise(new ProgressMessage { Content = Resources.MeteoIoC_Initialize_Verbinde_mit_Datenbank, Progress = 80 });
            ConfigureAndRegisterDatabase();
            _container.Register(Component.For<ListOfCountriesWithWeatherFiles>());
            _container.Register(
                Component.For<IRepository<Bounding>>().ImplementedBy<NHRepository<Bounding>>());
            _container.Register(
                Component.For<IRepository<DbVersion>>().ImplementedBy<NHRepository<DbVersion>>());
            _container.Register(
                Component.For<IRepository<Location>>().ImplementedBy<NHRepository<Location>>());
            _container.Register(
                Component.For<IRepository<Country>>().ImplementedBy<NHRepository<Country>>());
            _container.Register(
                Component.For<MeteonormHours>());
            _container.Register(Component.For<WebHelper>());
            DomainEvents.Raise(new ProgressMessage { Content = Resources.MeteoIoC_Initialize_Initialisiere_Logik,Progress = 40 });
            // These assembly scans register every class in this assembly that implements
            // IPresenter, IMonthlyImportHandler or IView, so new presenters and views need no
            // explicit line here.
            _container.Register(Classes.FromAssembly(Assembly.GetExecutingAssembly()).BasedOn<IPresenter>());
            _container.Register(Classes.FromAssembly(Assembly.GetExecutingAssembly()).BasedOn<IMonthlyImportHandler>());
            DomainEvents.Raise(new ProgressMessage { Content = Resources.MeteoIoC_Initialize_Initialisiere_Views, Progress = 60 });
            _container.Register(Classes.FromAssembly(Assembly.GetExecutingAssembly()).BasedOn<IView>());
            // Transient, so each resolve creates a new view, while components without a lifestyle
            // keep Windsor's default singleton.
            _container.Register(Component.For<CreateView>().LifeStyle.Transient);
            // One component under two services, so ICountryModel and Handles<LocationIsSelected>
            // resolve to the same CountryModel instance.
            _container.Register(Component.For<ICountryModel, Handles<LocationIsSelected>>().ImplementedBy<CountryModel>());
            DomainEvents.Raise(new ProgressMessage { Content = Resources.MeteoIoC_Initialize_Initialisierung_abgeschlossen, Progress = 90 });

            // Handed over last, so IoC receives the container with every registration in place.
            IoC.Initialize(_container);
            DomainEvents.Raise(new ProgressMessage { Content = Resources.MeteoIoC_Initialize_Initialisierung_abgeschlossen, Progress = 95 });
        }


    }
}
