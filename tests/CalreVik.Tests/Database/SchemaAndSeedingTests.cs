/*
 * Integration tests that build the DAL's Autofac container against a new PostgreSQL database
 * created without its schema, so building the container must create the schema and then run the
 * seeding. The first test checks a few seeded rows, and checks that a repository's raw SQL query
 * returns as many rows as the context sees. The second test checks specific seeded labels and
 * field flags. It then clears the Common domain's flag, reruns the domains seeding by hand in a
 * second step, and reads the flag back from a fresh context.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.DAL.DependencyInjection;
using CalreVik.DAL.Migrations.Seeding;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Settings;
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
        // The DAL's container as the back end registers it; its build applies the schema and seeds the database.
        private static IContainer SeededContainer(PostgreSqlDatabase database)
        {
            // Every registration that asks for IOptions of the application configuration gets the
            // test database's configuration, because that configuration is wrapped in
            // Options.Create and registered as an instance.
            var builder = new ContainerBuilder();
            builder.RegisterModule<DALCoreDependenciesModule>();
            builder.RegisterInstance(Options.Create(database.Configuration)).As<IOptions<CalreVik.Framework.SettingsFile.ApplicationConfigurationObject>>();
            builder.RegisterModule<DatabaseModule>();
            builder.RegisterModule<SeedingModule>();
            // Every type in the repositories' assembly whose name ends in Repository is registered
            // under each interface it implements, which is how IMetadataRecordRepository resolves
            // in the first test.
            builder.RegisterAssemblyTypes(typeof(SynonymsRecordRepository).Assembly)
                   .Where(t => t.Name.EndsWith("Repository"))
                   .AsImplementedInterfaces();
            // The test database's own context provider is the registered instance, so the
            // container's repositories and the assertions read the same database.
            builder.RegisterInstance(database.ContextProvider).As<CalreVikContextProvider>();
            return builder.Build();
        }

        [Fact]
        public void Starting_on_an_empty_database_applies_the_schema_then_seeds_it()
        {
            // With applySchema set to false the database starts empty, so every row the assertions
            // find must come from building the container.
            using var database = new PostgreSqlDatabase(applySchema: false);
            // Building the container runs the startable: the schema, then the seeding.
            using var container = SeededContainer(database);

            using var context = database.ContextProvider.GetContextInstance<CalreVik7Entities>();
            Assert.True(context.Users.Any(u => u.Login == "Admin"));
            Assert.True(context.MetadataTypes.Any(t => t.InternalName == "Servers"));
            Assert.True(context.View_TranslationsEntities.Any(v => v.TranslationGroupKey == "Entities.MetadataTypes"));
            // The repositories' raw SQL runs on PostgreSQL too.
            Assert.Equal(context.Metadata.Count(), container.Resolve<IMetadataRecordRepository>().GetAllBySqlQuery().Count);
        }

        [Fact]
        public void The_seeded_items_get_their_own_labels_and_flags_and_a_rerun_flags_the_Common_domain_common_again()
        {
            using var database = new PostgreSqlDatabase(applySchema: false);
            using var container = SeededContainer(database);

            using (var context = database.ContextProvider.GetContextInstance<CalreVik7Entities>())
            {
                // Single throws when zero or several rows match the group, key and language, so
                // each label check also shows the key is seeded once per language.
                string Label(string group, string key, string language) => context.View_TranslationsUI
                    .Single(v => v.TranslationGroupKey == group && v.ElementStringKey == key && v.Language_name == language).MainLabel;
                Assert.Equal("Invalid token", Label("Generic.Errors", "tokenIsInvalid", "English"));
                Assert.Equal("Expired token", Label("Generic.Errors", "tokenExpired", "English"));
                Assert.Equal("Domain", Label("Generic.Labels", "domain", "English"));
                Assert.StartsWith("Echec", Label("Generic.Notifications", "deleteErrorUIUGFromUser", "French"));
                Assert.Equal("You must specify the language of the imported elements.", Label("Association.Import.Errors", "LanguageMandatory", "English"));
                Assert.Equal("You must specify the association definition of the imported elements.", Label("Association.Import.Errors", "AssociationMandatory", "English"));

                // The field is filtered by its type's id as well as its name, so a LossFigures
                // field belonging to another metadata type cannot match.
                var qualityIncidents = context.MetadataTypes.Single(t => t.InternalName == "QualityIncidents").MetadataTypeId;
                var lossFigures = context.Fields.Single(f => f.InternalName == "LossFigures" && f.MetadataTypeId == qualityIncidents).FieldId;
                Assert.Equal("Loss figures", context.View_TranslationsEntities
                    .Single(v => v.TranslationGroupKey == "Entities.Fields" && v.ElementId == lossFigures && v.Language_name == "English").MainLabel);

                // The connectivity types are keyed on their Uid; their other fields stay deletable.
                var dataset = context.MetadataTypes.Single(t => t.InternalName == "Dataset").MetadataTypeId;
                // The fields are loaded once into a list, so the three flag checks below all read
                // the same rows.
                var datasetFields = context.Fields.Where(f => f.MetadataTypeId == dataset).ToList();
                Assert.True(datasetFields.Single(f => f.InternalName == "Uid").IsPartOfCompositeKey);
                Assert.False(datasetFields.Single(f => f.InternalName == "Directory").IsPartOfCompositeKey);
                Assert.True(datasetFields.Single(f => f.InternalName == "Directory").UserDeletable);

                // A Common domain left without its flag gets it back at the next start.
                var common = context.Domains.Single(d => d.InternalName == CalreVik.Contracts.Constants.DomainsKeys.Common);
                Assert.True(common.IsCommon);
                // Saving the cleared flag puts the database in the state that the rerun must
                // repair.
                common.IsCommon = false;
                context.SaveChanges();
            }

            // The domains seeding is picked from all registered IDataSeeding instances; Single
            // fails if it is registered zero or several times.
            var domainsSeeding = container.Resolve<IEnumerable<IDataSeeding>>().OfType<DomainsSeeding>().Single();
            // A fresh SeedingSettings is assigned before Execute is called on its own, outside the
            // container build.
            domainsSeeding.Settings = new SeedingSettings();
            domainsSeeding.Execute();

            // A new context reads the row back from the database rather than returning the entity
            // the first context tracked and modified.
            using (var context = database.ContextProvider.GetContextInstance<CalreVik7Entities>())
            {
                Assert.True(context.Domains.Single(d => d.InternalName == CalreVik.Contracts.Constants.DomainsKeys.Common).IsCommon);
            }
        }
    }
}
