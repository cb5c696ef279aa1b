/*
 * Seeding step that configures the AI search service by setting its synonyms map and then its
 * index. Its AzureEntities category means it runs only when Azure entity seeding is enabled.
 * Priority 1000000 puts it ahead of lower-priority steps.
 */
using CalreVik.Framework.DAL.AISearch;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.AISearch
{
    public class AiSearchSeeding : DataSeedingBase
    {
        private readonly IAiSearchService _aiSearchService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public AiSearchSeeding(CalreVikContextProvider contextProvider, IAiSearchService aiSearchService) : base(contextProvider)
        {
            _aiSearchService = aiSearchService;
        }

        protected override void InnerExecute()
        {
            _aiSearchService.SetSynonymsMap(" ", false);
            _aiSearchService.SetIndex();
        }

        public override SeedingClassCategories Category => SeedingClassCategories.AzureEntities;

        public override int Priority => 1000000;
    }
}
