using System.Linq;
using Autofac;
using CalreVik.DAL.DependencyInjection;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace CalreVik.Tests.Database
{
    public class SchemaAndSeedingTests
    {
        [Fact]
        public void Starting_on_an_empty_database_applies_the_schema_then_seeds_it()
        {
            using var database = new PostgreSqlDatabase(applySchema: false);
            var builder = new ContainerBuilder();
            builder.RegisterModule<DALCoreDependenciesModule>();
            builder.RegisterInstance(Options.Create(database.Configuration)).As<IOptions<CalreVik.Framework.SettingsFile.ApplicationConfigurationObject>>();
            builder.RegisterModule<DatabaseModule>();
            builder.RegisterModule<SeedingModule>();
            builder.RegisterAssemblyTypes(typeof(SynonymsRecordRepository).Assembly)
                   .Where(t => t.Name.EndsWith("Repository"))
                   .AsImplementedInterfaces();
            builder.RegisterInstance(database.ContextProvider).As<CalreVikContextProvider>();

            // Building the container runs the startable: the schema, then the seeding.
            using var container = builder.Build();

            using var context = database.ContextProvider.GetContextInstance<CalreVik7Entities>();
            Assert.True(context.Users.Any(u => u.Login == "Admin"));
            Assert.True(context.MetadataTypes.Any(t => t.InternalName == "Servers"));
            Assert.True(context.View_TranslationsEntities.Any(v => v.TranslationGroupKey == "Entities.MetadataTypes"));
            // The repositories' raw SQL runs on PostgreSQL too.
            Assert.Equal(context.Metadata.Count(), container.Resolve<IMetadataRecordRepository>().GetAllBySqlQuery().Count);
        }
    }
}
