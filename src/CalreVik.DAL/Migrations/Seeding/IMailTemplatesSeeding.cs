/*
 * Contract for seeding four mail templates: favorite, CSV import, forgot password and account.
 */
namespace CalreVik.DAL.Migrations.Seeding
{
    public interface IMailTemplatesSeeding
    {
        public void FavoriteTemplate();
        public void ImportCsvTemplate();
        public void ForgotPasswordTemplate();
        public void AccountTemplate();
    }
}
