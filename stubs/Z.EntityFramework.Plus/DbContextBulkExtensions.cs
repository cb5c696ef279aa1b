// Stand-in for Z.EntityFramework.Extensions (not served by NuGet): BulkSaveChanges saves the
// tracked changes with EF Core's own SaveChanges.
namespace Microsoft.EntityFrameworkCore
{
    public static class DbContextBulkExtensions
    {
        public static void BulkSaveChanges(this DbContext context)
        {
            context.SaveChanges();
        }
    }
}
