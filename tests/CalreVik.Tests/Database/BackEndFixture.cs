using System;
using Autofac;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DependencyInjection;
using Xunit;

namespace CalreVik.Tests.Database
{
    /// <summary>
    /// One seeded database and one back-end container for the tests of the "BackEnd" collection:
    /// seeding a fresh database takes over a minute, so they share it.
    /// </summary>
    public sealed class BackEndFixture : IDisposable
    {
        private readonly PostgreSqlDatabase _database = new PostgreSqlDatabase(applySchema: false);
        private readonly IContainer _container;

        public BackEndFixture()
        {
            _container = ContainerTests.BuildBackEnd(_database);
        }

        /// <summary>
        /// The container, handed again to the static DependencyLocator that other tests reset; the
        /// process-wide cache is emptied each time, as it may hold entities of another test's container.
        /// </summary>
        public IContainer Container
        {
            get
            {
                // The settings service keeps its own lookup, dropped only when its own cached list is.
                var settings = _container.Resolve<CalreVik.BLL.Core.Services.Abstractions.Settings.IApplicationSettingService>();
                settings.GetAll();
                settings.ClearCache();
                new CacheUtils().CleanupAll();
                DependencyLocator.SetContainer(_container);
                return _container;
            }
        }

        public PostgreSqlDatabase Database => _database;

        public void Dispose()
        {
            DependencyLocator.SetContainer(null);
            _container.Dispose();
            _database.Dispose();
        }
    }

    [CollectionDefinition("BackEnd")]
    public class BackEndCollection : ICollectionFixture<BackEndFixture>
    {
    }
}
