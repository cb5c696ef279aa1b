/*
 * Tests how SeedingInitializer.GetClassesToRun picks and orders seeding classes, using stub
 * seedings whose Execute does nothing. Alpha and Beta differ only in their type name, so seedings
 * with equal priority reveal the tie-break. Categories are switched on and off through
 * SeedingSettings.
 */
using System.Linq;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Settings;
using Xunit;

namespace CalreVik.Tests.DAL
{
    public class SeedingInitializerTests
    {
        private class Seeding : IDataSeeding
        {
            public Seeding(int priority, SeedingClassCategories category) { Priority = priority; Category = category; }
            public void Execute() { }
            public SeedingSettings Settings { get; set; }
            public int Priority { get; }
            public SeedingClassCategories Category { get; }
            public bool CreateTestData => false;
        }

        private class Alpha : Seeding { public Alpha(int p, SeedingClassCategories c) : base(p, c) { } }
        private class Beta : Seeding { public Beta(int p, SeedingClassCategories c) : base(p, c) { } }

        /// <summary>
        /// Built with null arguments; the tests call only GetClassesToRun.
        /// </summary>
        private static readonly SeedingInitializer Initializer = new SeedingInitializer(null, null);

        [Fact]
        public void Higher_priorities_run_first_and_equal_ones_in_type_name_order()
        {
            var low = new Alpha(10, SeedingClassCategories.Entities);
            var beta = new Beta(500, SeedingClassCategories.Translations);
            var alpha = new Alpha(500, SeedingClassCategories.Entities);
            var high = new Beta(1000000, SeedingClassCategories.AzureEntities);
            var all = new SeedingSettings { SeedEntities = true, SeedTranslations = true, SeedAzureEntities = true };

            var order = Initializer.GetClassesToRun(new IDataSeeding[] { low, beta, alpha, high }, all).ToList();

            // Priority descending: 1000000 first, then the two 500s with Alpha before Beta by type
            // name, then 10. Category plays no part in the order.
            Assert.Equal(new IDataSeeding[] { high, alpha, beta, low }, order);
        }

        [Fact]
        public void Only_the_categories_switched_on_run_and_undefined_never_does()
        {
            var entities = new Alpha(1, SeedingClassCategories.Entities);
            var translations = new Alpha(2, SeedingClassCategories.Translations);
            var azure = new Alpha(3, SeedingClassCategories.AzureEntities);
            var undefined = new Alpha(4, SeedingClassCategories.Undefined);
            // SeedTestData is on, yet the Undefined seeding is still left out.
            var settings = new SeedingSettings { SeedEntities = true, SeedTranslations = false, SeedAzureEntities = true, SeedTestData = true };

            var order = Initializer.GetClassesToRun(new IDataSeeding[] { entities, translations, azure, undefined }, settings).ToList();

            // Translations are switched off, and the two remaining seedings run by priority, 3
            // before 1.
            Assert.Equal(new IDataSeeding[] { azure, entities }, order);
        }
    }
}
