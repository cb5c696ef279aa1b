/*
 * Base for every seeding step. Subclasses supply InnerExecute, a Priority and a Category, and the
 * shared Execute wraps that work with logging, timing and exception wrapping. Settings must be
 * assigned before CreateTestData is read.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Timers;
using CalreVik.DAL.Migrations.Seeding.Settings;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Base
{
    public abstract class DataSeedingBase : IDataSeeding
    {
        private readonly CalreVikContextProvider _contextProvider;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static, so one lock is shared by all subclasses: within a process only one seeding step
        /// executes at a time.
        /// </summary>
        private static readonly object LockObject = new object();

        protected DataSeedingBase(CalreVikContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
        }

        /// <summary>
        /// Delegates to the shared provider; TContext must have a public parameterless constructor.
        /// </summary>
        protected TContext GetContextInstance<TContext>() where TContext : DbContext, new()
        {
            return _contextProvider.GetContextInstance<TContext>();
        }

        public void Execute()
        {
            lock (LockObject)
            {
                var type = GetType();
                try
                {
                    // Priority is padded to seven digits, so 70000 logs as 0070000.
                    Logger.Info("Executing seeding class that has priority " + Priority.ToString("0000000") + " : "+type.Namespace+"."+type.Name);
                    var measurement = new PerformanceMeasurement();
                    InnerExecute();
                    measurement.Stop("Seeding class " + type.Namespace + "." + type.Name + " executed in {0}");
                }
                catch (Exception e)
                {
                    // Any failure inside the try, logging included, becomes a SeedingException
                    // carrying the class name. SeedingInitializer rethrows it unchanged.
                    throw new SeedingException(type.Name, e);
                }
            }
        }

        protected abstract void InnerExecute();

        public SeedingSettings Settings { get; set; }

        public abstract int Priority { get; }

        public abstract SeedingClassCategories Category { get; }

        public bool CreateTestData => Settings.SeedTestData;
    }
}
