/*
 * Contract for a seeding step: an Execute action plus its settings, priority, category and
 * test-data flag.
 */
using CalreVik.DAL.Migrations.Seeding.Settings;

namespace CalreVik.DAL.Migrations.Seeding.Base
{
    public interface IDataSeeding
    {
        void Execute();
        SeedingSettings Settings { get; set; }
        int Priority { get; }
        SeedingClassCategories Category { get; }
        bool CreateTestData { get; }
    }
}
