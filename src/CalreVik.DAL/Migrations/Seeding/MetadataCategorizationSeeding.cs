/*
 * Seeds two metadata families, their categories and the metadata types listed for each category,
 * together with the advanced module menus that open each type's grid. InnerExecute first stores
 * the advanced module root menu and feature in fields, then calls CreateFamily and CreateCategory,
 * which read those fields. The position of a type in its argument list sets its display order.
 * Every family, category, type and menu also gets a translation entry.
 */
using CalreVik.Contracts.Constants.ApplicationFeatures;
using CalreVik.Contracts.Constants.Meta;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Seeds the metadata families, their categories and the metadata types of MetadataTypesKeys
    /// that the association, field, right and connectivity seedings look up by name.
    /// </summary>
    public class MetadataCategorizationSeeding : DataSeedingBase
    {
        private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private readonly IMenuSeedingOperations _menuSeedingOperations;
        private readonly IMenuRightsAssociationsSeedingOperations _menuRightsAssociationsSeedingOperations;
        private readonly IApplicationFeatureSeedingOperations _applicationFeatureSeedingOperations;
        /// <summary>
        /// Set at the start of InnerExecute and read by every CreateCategory call, so
        /// CreateCategory must not run before these fields are set.
        /// </summary>
        private MenusRecord _advancedModuleMenu;
        private ApplicationFeaturesRecord _advancedModuleFeature;

        public MetadataCategorizationSeeding(CalreVikContextProvider contextProvider, IMetadataCategorizationSeedingOperations metadataCategorizationSeedingOperations,
            ITranslationSeedingOperations translationSeedingOperations, IMenuSeedingOperations menuSeedingOperations,
            IMenuRightsAssociationsSeedingOperations menuRightsAssociationsSeedingOperations, IApplicationFeatureSeedingOperations applicationFeatureSeedingOperations)
            : base(contextProvider)
        {
            _metadataCategorizationSeedingOperations = metadataCategorizationSeedingOperations;
            _translationSeedingOperations = translationSeedingOperations;
            _menuSeedingOperations = menuSeedingOperations;
            _menuRightsAssociationsSeedingOperations = menuRightsAssociationsSeedingOperations;
            _applicationFeatureSeedingOperations = applicationFeatureSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // Each category has its advanced module menu, and each type its grid page under it, as MenuManagementService
            // makes them for the types made later. The root is the one MenuSeeding gets, later, with the same arguments.
            _advancedModuleMenu = _menuSeedingOperations.GetOrCreateMenu("Advanced module", null, null, "fas fa-list", 20, "AdvancedModule", "Home", "Index", null, false);
            // Fetched once here and linked to every type menu below, so all type menus share the
            // one feature record.
            _advancedModuleFeature = _applicationFeatureSeedingOperations.GetApplicationFeature(ApplicationFeaturesKeys.FunctionalityAccess_AdvancedModule);
            // The functional family gets order 1 and the technical family order 2; a category's
            // displayOrder is its place within its family.
            var functional = CreateFamily(MetadataFamiliesKeys.Functional, "Fonctionnel", 1);
            // Functional types are shown in the portal menu; technical ones are not.
            CreateCategory(functional, MetadataCategoriesKeys.Organizational, "Organisationnel", 1, true,
                MetadataTypesKeys.GovernanceProject, MetadataTypesKeys.Policies, MetadataTypesKeys.Standards, MetadataTypesKeys.Owners,
                MetadataTypesKeys.Processes, MetadataTypesKeys.Steps, MetadataTypesKeys.Task);
            CreateCategory(functional, MetadataCategoriesKeys.Functional, "Fonctionnel", 2, true,
                MetadataTypesKeys.BusinessDomains, MetadataTypesKeys.Subjects, MetadataTypesKeys.Informations);
            CreateCategory(functional, MetadataCategoriesKeys.Applicative, "Applicatif", 3, true,
                MetadataTypesKeys.BusinessApplications, MetadataTypesKeys.ApplicationInformation);
            CreateCategory(functional, MetadataCategoriesKeys.DataQuality, "Qualité des données", 4, true,
                MetadataTypesKeys.Controls, MetadataTypesKeys.Campaigns, MetadataTypesKeys.QualityIncidents, MetadataTypesKeys.Remediations);
            CreateCategory(functional, MetadataCategoriesKeys.GDPR, "RGPD", 5, true,
                MetadataTypesKeys.ProjectsGDPR, MetadataTypesKeys.DataTreatments, MetadataTypesKeys.DataCategory,
                MetadataTypesKeys.TreatmentPurposes, MetadataTypesKeys.IncidentTrackingCNIL);

            var technical = CreateFamily(MetadataFamiliesKeys.Technical, "Technique", 2);
            CreateCategory(technical, MetadataCategoriesKeys.Cartography, "Cartographie", 1, false,
                MetadataTypesKeys.Servers, MetadataTypesKeys.Containers, MetadataTypesKeys.Bases, MetadataTypesKeys.DBLink,
                MetadataTypesKeys.Dataset, MetadataTypesKeys.Schema, MetadataTypesKeys.Files, MetadataTypesKeys.Tables,
                MetadataTypesKeys.Views, MetadataTypesKeys.Synonyms, MetadataTypesKeys.Columns, MetadataTypesKeys.Projects,
                MetadataTypesKeys.Treatments, MetadataTypesKeys.Package, MetadataTypesKeys.Function, MetadataTypesKeys.StoredProcedure,
                MetadataTypesKeys.Streams, MetadataTypesKeys.Tasks, MetadataTypesKeys.Parameters, MetadataTypesKeys.Transformations,
                MetadataTypesKeys.Interfaces, MetadataTypesKeys.Shortcuts, MetadataTypesKeys.DataProduct);
            CreateCategory(technical, MetadataCategoriesKeys.Reporting, "Reporting", 2, false,
                MetadataTypesKeys.Documents, MetadataTypesKeys.Dashboard, MetadataTypesKeys.Sheets, MetadataTypesKeys.SemanticLayer,
                MetadataTypesKeys.Query, MetadataTypesKeys.Objects, MetadataTypesKeys.Datastore);
        }

        private MetadataFamiliesRecord CreateFamily(string internalName, string french, int displayOrder)
        {
            // The internal name is passed for both name arguments, and the family record is taken
            // from the MetadataFamily member of the result.
            var family = _metadataCategorizationSeedingOperations.GetOrCreateFamily(internalName, internalName, displayOrder).MetadataFamily;
            _translationSeedingOperations.CreateTranslationForEntity(family, family.InternalName, french, internalName);
            return family;
        }

        private void CreateCategory(MetadataFamiliesRecord family, string internalName, string french, int displayOrder, bool showInPortal, params string[] metadataTypes)
        {
            // The category is tied to its family by the family's id, so the family must be created
            // first, as InnerExecute does.
            var category = _metadataCategorizationSeedingOperations.GetOrCreateCategory(internalName, internalName, family.MetadataFamilyId, displayOrder).MetadataCategory;
            _translationSeedingOperations.CreateTranslationForEntity(category, category.InternalName, french, internalName);
            // The category menu name comes from the MetadataCategoryMenu template filled with the
            // category's internal name. The menu is given the advanced module menu's EntityId and
            // reuses the category's display order.
            var categoryMenu = _menuSeedingOperations.GetOrCreateMenu(string.Format(MenuEntriesTemplates.MetadataCategoryMenu, internalName), null, _advancedModuleMenu.EntityId, null, displayOrder);
            _translationSeedingOperations.CreateTranslationForEntity(categoryMenu, categoryMenu.InternalName, french, internalName);

            for (var i = 0; i < metadataTypes.Length; i++)
            {
                var name = metadataTypes[i];
                // Only the governance project type gets description keys: its English key replaces
                // the name as the second argument of the type, and both keys go to its
                // translation. Every other type passes its own name and null descriptions.
                var isGovernanceProject = name == MetadataTypesKeys.GovernanceProject;
                // displayOrder is (i + 1) * 10, so the list order sets the order with gaps of ten;
                // for example, the third type of a category (i = 2) gets 30. showInPortal comes
                // from the category.
                var metadataType = _metadataCategorizationSeedingOperations.GetOrCreateMetadataType(name,
                    isGovernanceProject ? MetadataTypeDescriptionKeys.GovernanceProject_English : name,
                    category.MetadataCategoryId, null, null, showInPortal, true, false, displayOrder: (i + 1) * 10).MetadataType;
                _translationSeedingOperations.CreateTranslationForEntity(metadataType, metadataType.InternalName, name, name,
                    isGovernanceProject ? MetadataTypeDescriptionKeys.GovernanceProject_French : null,
                    isGovernanceProject ? MetadataTypeDescriptionKeys.GovernanceProject_English : null);
                // The type menu name joins the category and type names through the
                // MetadataTypeMenu template, so the same type name under two categories gives two
                // menus. The route values AdvancedModule, MetadataGrid and ShowTypeServer come
                // with the type id as a path, so id 42 gives "/42". The menu order matches the
                // type's (i + 1) * 10.
                var typeMenu = _menuSeedingOperations.GetOrCreateMenu(string.Format(MenuEntriesTemplates.MetadataTypeMenu, internalName, name), null, categoryMenu.EntityId, null,
                    (i + 1) * 10, "AdvancedModule", "MetadataGrid", "ShowTypeServer", "/" + metadataType.MetadataTypeId, true);
                // Each type menu is associated both with its metadata type and with the advanced
                // module feature.
                _menuRightsAssociationsSeedingOperations.GetOrCreateMetadataTypeMenuAssociation(metadataType, typeMenu);
                _menuRightsAssociationsSeedingOperations.GetOrCreateApplicationFeatureMenuAssociation(_advancedModuleFeature, typeMenu);
                // The type's name fills both label arguments of this translation, unlike the
                // family and category translations, which pass a French label.
                _translationSeedingOperations.CreateTranslationForEntity(typeMenu, typeMenu.InternalName, name, name);
            }
        }

        /// <summary>
        /// Runs before the association definitions and field categorization (35000), which read
        /// these types.
        /// </summary>
        public override int Priority => 38000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
