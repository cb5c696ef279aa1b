/*
 * Decides which menu entries the current user may see, from their navigation rights, the active
 * domain, the licence modules and the visible languages. FilterByMenuLevel1Rights drops top-level
 * menus by internal name. FilterByRight walks a menu tree depth first, pruning children in place
 * and keeping a leaf only if UserHasRight accepts it. UserHasRight ANDs every required application
 * feature and related metadata type check into one flag, so any single failed check hides the
 * entry.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Mapping.Clone;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.BLL.ApplicationFeatures
{
    /// <summary>
    /// Service metier assurant la gestion du menu
    /// </summary>
    public class UserMenuService : IUserMenuService
    {
        private readonly IMenuService _menuService;
        private readonly MenuCloneMapper _menuCloneMapper;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly ILanguageService _languageService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initialise une instance de <see cref="UserMenuService"/>.
        /// </summary>
        /// <param name="menuService">Le service entités assurant la gestion des menus.</param>
        /// <param name="menuCloneMapper">MenuCloneMapper.</param>
        public UserMenuService(
            IMenuService menuService,
            MenuCloneMapper menuCloneMapper,
            INavigationContextManager navigationContextManager,
            IActiveUserRightsProvider activeUserRightsProvider,
            IApplicationFeatureService applicationFeatureService,
            ILicenceManagementService licenceManagementService,
            IScheduleTechnologyService scheduleTechnologyService,
            ILanguageService languageService)
        {
            _menuService = menuService;
            _menuCloneMapper = menuCloneMapper;
            _navigationContextManager = navigationContextManager;
            _activeUserRightsProvider = activeUserRightsProvider;
            _applicationFeatureService = applicationFeatureService;
            _licenceManagementService = licenceManagementService;
            _scheduleTechnologyService = scheduleTechnologyService;
            _languageService = languageService;
        }

        /// <summary>
        /// Removes the top-level menus named "Advanced module" and "Portal" when the matching
        /// access flag is off, and passes other menus through. The Where filters are deferred, so
        /// they run only when the result is enumerated.
        /// </summary>
        private IEnumerable<Menu> FilterByMenuLevel1Rights(INavigationRightsCache activeRights, IEnumerable<Menu> menus)
        {
            if (!activeRights.HaveAdvancedModuleAccess)
                menus = menus.Where(m => ((ParameterElementBase)m).InternalName != "Advanced module");

            if (!activeRights.HavePortalAccess)
                menus = menus.Where(m => ((ParameterElementBase)m).InternalName != "Portal");

            return menus;
        }

        /// <summary>
        /// A parent's Children list is replaced by its surviving children, so this changes the
        /// tree, and a parent is kept only if at least one descendant leaf survives. For example, a
        /// parent with two leaves of which one passes keeps a one-item list and returns true.
        /// </summary>
        private bool FilterByRight(List<long?> allowedMetadataTypeIds, INavigationRightsCache activeRights, IMenuItem menu)
        {
            if (menu.Children.Any())
            {
                menu.Children = menu
                    .Children
                    .Where(child => FilterByRight(allowedMetadataTypeIds, activeRights, child))
                    .ToList();

                return menu.Children.Any();
            }

            // Personal space leaves without required features are always shown. Every other leaf
            // goes through UserHasRight, which needs at least one feature or metadata type link.
            if ((menu.Area == "PersonalSpace" && !menu.RequiredApplicationFeatures.Any()) || UserHasRight(allowedMetadataTypeIds, activeRights, menu))
                return true;

            return false;
        }

        /// <summary>
        /// Starts at true and ANDs in each check, so one failing feature or metadata test denies
        /// access. Throws when the rights cache has no feature list.
        /// </summary>
        private bool UserHasRight(List<long?> allowedMetadataTypeIds, INavigationRightsCache activeRights, IMenuItem menu)
        {
            var allowedApplicationFeatures = activeRights.UserDomainRoleApplicationFeature;

            if (allowedApplicationFeatures == null)
                throw new InvalidOperationException("allowedApplicationFeatures is not initialized.");

            var hasAccess = true;

            if (menu.RequiredApplicationFeatures.Any())
            {
                foreach (var applicationFeatureMenu in menu.RequiredApplicationFeatures)
                {
                    var applicationFeature = _applicationFeatureService.GetById(applicationFeatureMenu.ApplicationFeatureId);
                    // Import features must be granted for the active domain under one of the
                    // active roles. They also need a licence for the matching scheduling
                    // technology.
                    if (applicationFeature.Category.InternalName == "Import_CSV" || applicationFeature.Category.InternalName == "Import_BDD"
                        || applicationFeature.Category.InternalName == "Import_Datavizualisation" || applicationFeature.Category.InternalName == "Import_ETL")
                    {
                        var activeRoleIds = activeRights.ActiveRolesId;
                        var activeDomain = _navigationContextManager.ActiveDomain;
                        var userDomainRoleApplicationFeatures = activeRights.UserDomainRoleApplicationFeature;

                        hasAccess &= userDomainRoleApplicationFeatures
                                .Any(draf => draf.ApplicationFeatureId == applicationFeatureMenu.ApplicationFeatureId
                                             && draf.DomainId == activeDomain.Id
                                             && activeRoleIds.Contains(draf.RoleId.Value));

                        var scheduleTechnology = _scheduleTechnologyService.GetByInternalName(applicationFeature.InternalName);
                        // A technology that is not found leaves null, which is passed as is to the
                        // licence check.
                        var scheduleTechnologies = scheduleTechnology is null ? null : scheduleTechnology.SingleItemAsEnumerable();

                        // Import_CSVResults checks the CSV category technologies whose job name is
                        // Csv, instead of looking up a technology by its own name.
                        if (applicationFeature.InternalName == "Import_CSVResults")
                            scheduleTechnologies = _scheduleTechnologyService.GetByCategory("Csv").Where(t => t.JobInternalName == "Csv");

                        hasAccess &= _licenceManagementService.GetLicenceByTechnologyConnectivity(scheduleTechnologies);

                        // Data quality imports also need the DQM licence module, and metadata
                        // translation import is offered only when more than one language is
                        // visible.
                        if (applicationFeature.InternalName == "Csv_DataQuality_Automatic" || applicationFeature.InternalName == "Csv_DataQuality")
                            hasAccess &= _licenceManagementService.IsModuleAvailable(LicenceModuleCode.DQM);
                        else if (applicationFeature.InternalName == "Csv_MetadataTranslations")
                            hasAccess &= _languageService.GetAllVisible().Count() > 1;
                    }
                    else if (applicationFeature.InternalName == "FunctionalityAccess_ReadDataQuality" || applicationFeature.InternalName == "Management_DataQualityManagement")
                    {
                        // These data quality features need the DQM module but no domain and role
                        // import grant.
                        hasAccess &= _licenceManagementService.IsModuleAvailable(LicenceModuleCode.DQM);
                    }
                    else if (applicationFeature.InternalName == "Settings_SsoAuthentication")
                    {
                        // SSO settings require at least one licensed external authentication
                        // module.
                        hasAccess &= _licenceManagementService.ExistAuthenticationModuleAvailable();
                    }
                    else if (applicationFeature.InternalName == "Customization_Synonym" || applicationFeature.InternalName == "Customization_Weighting"
                        || (applicationFeature.InternalName == "Administration_Advanced" && menu.InternalName == "Technical_Administration_AISearchAdministration"))
                    {
                        // The synonym and weighting features, and the AI search page under
                        // advanced administration, depend on the MLA module.
                        var isModuleAvailable = _licenceManagementService.IsModuleAvailable(LicenceModuleCode.MLA);
                        hasAccess &= isModuleAvailable;
                    }

                    // Whatever the category, the feature's id must also appear among the user's
                    // granted application features.
                    hasAccess &= allowedApplicationFeatures.Any(draf => applicationFeature.Id!.Value == draf.ApplicationFeatureId);
                }
            }

            if (menu.RelatedMetadataTypeIds.Any())
            {
                // When metadata type links exist, at least one linked type must be among the
                // allowed types.
                hasAccess &= menu.RelatedMetadataTypeIds.Any(mt => allowedMetadataTypeIds.Contains(mt.MetadataTypeId));
            }

            // An entry linked to neither features nor metadata types is logged and hidden, even
            // though hasAccess would still be true.
            if (!menu.RequiredApplicationFeatures.Any() && !menu.RelatedMetadataTypeIds.Any())
            {
                Logger.Info($"The menu {menu.PrintableIdentifier} is not related to any application feature or any metadata. It seems to be a configuration error, it will be NOT available.");
                return false;
            }

            // The trace message builds the full hierarchy label, so it is guarded to skip that
            // work when trace logging is off.
            if (Logger.IsTraceEnabled)
                Logger.Trace($"Filtering menu {menu.Id} ({menu.GetFullHierarchyLabel()}), access allowed : {hasAccess}");

            return hasAccess;
        }
    }
}
