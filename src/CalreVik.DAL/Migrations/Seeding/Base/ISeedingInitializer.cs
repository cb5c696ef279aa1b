/*
 * Declares the entry point that runs seeding and the categories a seeding class can belong to.
 */
namespace CalreVik.DAL.Migrations.Seeding.Base
{
    public interface ISeedingInitializer
    {
        void ExecuteSeeding();
    }
    public enum SeedingClassCategories
    {
        Undefined,
        Translations,
        Entities,
        AzureEntities
    }
}
