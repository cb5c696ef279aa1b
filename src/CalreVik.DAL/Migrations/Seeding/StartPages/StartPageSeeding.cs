/*
 * Seeds four start pages and their French and English translations. InnerExecute first ensures the
 * "Entities.StartPages" translation group, then calls one method per page. Each method asks
 * IStartPageSeedingOperation to get or create its page and, only when the page is new, passes it
 * to CreateTranslation, which forwards to ITranslationSeedingOperations. Both operation objects
 * come in through the constructor and are shared by every step.
 */
using System;
using System.Collections.Generic;
using Autofac;
using CalreVik.Contracts.Constants.TestData;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.StartPages
{
    public class StartPageSeeding : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IStartPageSeedingOperation _startPageSeedingOperation;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        public StartPageSeeding(CalreVikContextProvider contextProvider
            , IStartPageSeedingOperation startPageSeedingOperation
            , ITranslationSeedingOperations translationSeedingOperations) 
            : base(contextProvider)
        {
            _startPageSeedingOperation = startPageSeedingOperation;
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // Runs before any page method, so the translation group is in place before the first
            // CreateTranslation call. Its result is not kept, because CreateTranslation does not
            // take a group.
            _translationSeedingOperations.GetOrCreateGroup("Entities.StartPages", "Translations for start page", _translationSeedingOperations.GetTypeEntities());

            // Pages are handled in a fixed order, and each call stands on its own. A page that
            // already exists only skips its own translations; the pages after it are still
            // created.
            CreatePortalHomePage();
            CreateSearchPage();
            CreateAdvancedModulePage();
            CreateMarketplacePage();
        }

        private void CreatePortalHomePage()
        {
            var startPageResult = _startPageSeedingOperation.GetOrCreateStartPage("PortalHomePage", "Activity presentation in the application portal",
                 "Dashboard", "Dashboard", "Index", true, false, 1);
            // An existing page returns early without writing translations, so a rerun of the
            // seeder adds no second set for the same page. The translations of an existing page
            // are never updated here.
            if (startPageResult.Operation == Shared.Enum.EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            CreateTranslation(startPageResult.StartPage, "Accueil du portail", "Portal home",
                "Présentation de l'activité dans le portail d'application", "Activity presentation in the application portal");
        }

        private void CreateSearchPage()
        {
            var startPageResult = _startPageSeedingOperation.GetOrCreateStartPage("SearchPage", "Activity presentation in the application portal",
                 "", "SimpleSearch", "Index", true, true, 2);
            if (startPageResult.Operation == Shared.Enum.EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            CreateTranslation(startPageResult.StartPage, "Accès simple", "Simple access",
                "Page de recherche simple avec suggestions de recherche", "Simple search page with search suggestions");
        }

        private void CreateAdvancedModulePage()
        {
            var startPageResult = _startPageSeedingOperation.GetOrCreateStartPage("AdvancedModulePage", "List of metadata for a given type",
                 "AdvancedModule", "MetadataGrid", "ShowTypeServer", true, false, 3);
            if (startPageResult.Operation == Shared.Enum.EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            CreateTranslation(startPageResult.StartPage, "Liste des métadonnées", "Metadata list",
                "Liste des métadonnées pour un type donné", "List of metadata for a given type");
        }

        private void CreateMarketplacePage()
        {
            var startPageResult = _startPageSeedingOperation.GetOrCreateStartPage("DataMarketplacePage", "The marketplace page",
                 "DataMarketplace", "DataMarketplace", "Index", true, false, 4);
            if (startPageResult.Operation == Shared.Enum.EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }

            CreateTranslation(startPageResult.StartPage, "Data Marketplace", "Data Marketplace",
                "Data Marketplace", "Data Marketplace");
        }

        /// <summary>
        /// These override the base-class members. The priority number only has meaning relative to
        /// the Priority values of other seeders.
        /// </summary>
        public override int Priority => 850000;
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        /// <summary>
        /// Uses the page's InternalName as the key the translations attach to. The French and
        /// English labels and then the two descriptions are passed through in that order.
        /// </summary>
        private void CreateTranslation(StartPagesRecord startPage, string french, string english, string frenchDescription
            , string englishDescription)
        {
            _translationSeedingOperations.CreateTranslationForEntity(startPage, startPage.InternalName, french, english, frenchDescription, englishDescription);
        }
    }
}
