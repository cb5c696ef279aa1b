/*
 * Seeds the Common domain and keeps every stored domain's IsCommon flag consistent with the Common
 * key. When CreateTestData is set, it also adds a Custom domain and fifty numbered test domains.
 * Domains are created through the security element operations, while the flag correction reads and
 * saves through the domain repository directly. Translations are added only for the Common domain,
 * and only when this run reports it as newly created.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class DomainsSeeding : DataSeedingBase
    {
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private readonly IDomainsRecordRepository _domainRepository;
        private readonly ISecurityElementSeedingOperations _securityElementOperations;

        #region Dependency

        public override int Priority => 45000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        #endregion

        #region Constructor

        public DomainsSeeding(CalreVikContextProvider contextProvider, ITranslationSeedingOperations translationSeedingOperations, IDomainsRecordRepository domainRepository,
            ISecurityElementSeedingOperations securityElementOperations) : base(contextProvider)
        {
            this._translationSeedingOperations = translationSeedingOperations;
            this._domainRepository = domainRepository;
            this._securityElementOperations = securityElementOperations;
        }

        #endregion

        protected override void InnerExecute()
        {
            // Runs before the correction pass so that a Common-keyed record exists by the time the
            // filter below is evaluated.
            this.CreateCommonDomain();

            // Both sides of this filter select records whose IsCommon flag disagrees with whether
            // their name is the Common key. Each record gets IsCommon set to whether its name is
            // the Common key.
            this._domainRepository.GetList(d => d.IsCommon && d.InternalName != CalreVik.Contracts.Constants.DomainsKeys.Common || !d.IsCommon && d.InternalName == CalreVik.Contracts.Constants.DomainsKeys.Common)
                .ForEach(d =>
                {
                    d.IsCommon = d.InternalName == CalreVik.Contracts.Constants.DomainsKeys.Common;
                    // Each corrected record is saved individually. When no record disagrees, the
                    // list is empty and nothing is saved.
                    this._domainRepository.Save(d);
                });


            // Test data consists of the Custom domain followed by domains named 'Test domain 0'
            // through 'Test domain 49', all passed true as the third argument.
            if (this.CreateTestData)
            {
                this._securityElementOperations.
                    CreateDomain(CalreVik.Contracts.Constants.DomainsKeys.Custom, "Custom", true);
                for (int cpt = 0; cpt < 50; cpt++)
                {
                    this._securityElementOperations.
                        CreateDomain($"Test domain {cpt}", $"Domain pour dev {cpt}", true);
                }
            }
        }

        private void CreateCommonDomain()
        {
            var seed = this._securityElementOperations.
                CreateDomain(CalreVik.Contracts.Constants.DomainsKeys.Common, "Common", false, true);

            // When the operation reports AlreadyExisting, the method returns before translating.
            // Translation is therefore attempted only for a Common domain created in this run.
            if (seed.Operation == Shared.Enum.EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            this.CreateTranslation(seed.Domain,
                "Commun", "Common",
                "Domaine Commun de départ", "Startup domain Common");
        }

        /// <summary>
        /// Both descriptions default to null; the only call passes all four strings.
        /// </summary>
        private void CreateTranslation(DomainsRecord domain, string french, string english, string frenchDescription = null, string englishDescription = null)
        {
            this._translationSeedingOperations.CreateTranslationForEntity(domain, domain.InternalName, french, english, frenchDescription, englishDescription);
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
