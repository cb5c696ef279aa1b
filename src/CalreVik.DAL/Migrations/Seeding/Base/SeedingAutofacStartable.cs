using Autofac;
using CalreVik.DAL.Migrations;

namespace CalreVik.DAL.Migrations.Seeding.Base
{
    /// <summary>
    /// Hooks seeding into container startup, so seeding runs while the Autofac container is being
    /// built and a seeding failure surfaces there.
    /// </summary>
    public class SeedingAutofacStartable : IStartable
    {
        private readonly ISeedingInitializer _seedingInitializer;
        private readonly DatabaseSchemaInitializer _databaseSchemaInitializer;

        public SeedingAutofacStartable(ISeedingInitializer seedingInitializer, DatabaseSchemaInitializer databaseSchemaInitializer)
        {
            _seedingInitializer = seedingInitializer;
            _databaseSchemaInitializer = databaseSchemaInitializer;
        }

        // Start - Autofac calls for all registration with 'Start()' function that are created before autofac build process
        public void Start()
        {
            _databaseSchemaInitializer.ApplySchema();
            _seedingInitializer.ExecuteSeeding();
        }
    }
}
