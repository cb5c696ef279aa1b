/*
 * Creates the translation group for user groups, deriving both its key and its display name from
 * the UserGroupsRecord entity type instead of a literal string. InnerExecute delegates to a single
 * private method that builds the group under the entity translation type.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class UserGroupsSeeding : DataSeedingBase
    {
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        public UserGroupsSeeding(CalreVikContextProvider contextProvider, ITranslationSeedingOperations translationSeedingOperations) : base(contextProvider)
        {
            _translationSeedingOperations = translationSeedingOperations;
        }


        protected override void InnerExecute()
        {
            CreateTranslationGroupForUserGroup();
        }

        /// <summary>
        /// Permet de créer un groupe par défaut pour la gestion des UserGroups
        /// </summary>
        private void CreateTranslationGroupForUserGroup()
        {
            // A blank UserGroupsRecord is built only to give the helper an instance to read. Item1
            // of the returned pair becomes the group key, and Item2 is inserted into the
            // description after "Translations for ".
            var userGroupDefinition = Shared.TranslationGroupKeyHelper.GetEntityGroupAndName(new UserGroupsRecord());

            TranslationTypesRecord translationGroup = _translationSeedingOperations.GetTypeEntities();
            _translationSeedingOperations.GetOrCreateGroup(userGroupDefinition.Item1, $"Translations for {userGroupDefinition.Item2}", translationGroup, true);
        }


        public override int Priority
        {
            get { return 800000; }
        }

        public override SeedingClassCategories Category
        {
            get
            {
                return SeedingClassCategories.Entities;
            }
        }
    }
}
