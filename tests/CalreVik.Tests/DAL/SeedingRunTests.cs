using System.Linq;
using Autofac;
using CalreVik.DAL.DependencyInjection;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository;
using Xunit;

namespace CalreVik.Tests.DAL
{
    public class SeedingRunTests
    {
        [Fact]
        public void Seeding_fills_an_empty_database_with_the_reference_data()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<DatabaseModule>();
            builder.RegisterModule<SeedingModule>();
            builder.RegisterAssemblyTypes(typeof(SynonymsRecordRepository).Assembly)
                   .Where(t => t.Name.EndsWith("Repository"))
                   .AsImplementedInterfaces();
            var provider = new InMemoryContextProvider();
            builder.RegisterInstance(provider).As<CalreVikContextProvider>();

            using var container = builder.Build(Autofac.Builder.ContainerBuildOptions.IgnoreStartableComponents);
            container.Resolve<ISeedingInitializer>().ExecuteSeeding();

            using var context = provider.GetContextInstance<CalreVik7Entities>();
            Assert.True(context.Users.Any(u => u.Login == "Admin"));
            Assert.Equal("Aide : Dashboard", context.Help.Single(h => h.Controller == "Dashboard" && h.Action == "Index").DefaultHelp);
            Assert.True(context.MetadataTypes.Any(t => t.InternalName == "Servers"));
            Assert.True(context.EventTriggers.Any(e => e.InternalName == "MetadataCreationFromPortal"));
            Assert.True(context.RoleRightMetadata.Any());
        }
    }
}
