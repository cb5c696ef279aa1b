/*
 * Filters menus by the user's navigation rights and by licences. FilterByMenuLevel1Rights drops
 * top-level menus whose module access flag is off. FilterByRight walks a menu tree, pruning
 * children recursively and keeping a parent only if one of its children survives, while leaf items
 * are kept for a few fixed controllers and areas or when UserHasRight passes. UserHasRight folds
 * the user's domain-role application feature rights, per-category licence checks and the allowed
 * metadata type ids into one boolean. The only state changed is the Children list of the menus
 * being filtered.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.Clone;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.Front.BLL.ApplicationFeatures
{
    public partial class UserMenuService : IUserMenuService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMenuService _menuService;
        private readonly MenuCloneMapper _menuCloneMapper;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IApplicationFeatureService _applicationFeatureService;
        private readonly ILicenceManagementService _licenceManagementService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly CalreVik.BLL.Core.Services.Globalization.Abstractions.ILanguageService _languageService;

        public UserMenuService(IMenuService menuService,
            MenuCloneMapper menuCloneMapper,
            INavigationContextManager navigationContextManager,
            IActiveUserRightsProvider activeUserRightsProvider,
            IApplicationFeatureService applicationFeatureService,
            ILicenceManagementService licenceManagementService,
            IScheduleTechnologyService scheduleTechnologyService,
            CalreVik.BLL.Core.Services.Globalization.Abstractions.ILanguageService languageService)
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
        /// Removes top-level menus by InternalName for each module the rights cache reports as
        /// unavailable; e.g. with HavePortalAccess false, a menu named "Portal" is dropped. The
        /// Where calls are chained lazily, so the filtering runs when the result is enumerated, but
        /// the access flags are read now.
        /// </summary>
        private IEnumerable<Menu> FilterByMenuLevel1Rights(CalreVik.BLL.Services.NavigationContext.INavigationRightsCache activeRights, IEnumerable<Menu> menus)
        {
            //remove menu not associated with right parameter
            if (!activeRights.HaveAdvancedModuleAccess)
            {
                menus = menus.Where(m => m.InternalName != "Advanced module");
            }
            if (!activeRights.HavePortalAccess)
            {
                menus = menus.Where(m => m.InternalName != "Portal");
            }
            if (!activeRights.HaveSimpleSearchAccess)
            {
                menus = menus.Where(m => m.InternalName != "SimpleSearch");
            }
            if (!activeRights.HaveDataMarketplaceAccess)
            {
                menus = menus.Where(m => m.InternalName != "DataMarketplace");
            }

            return menus;
        }

        /// <summary>
        /// Returns whether a menu item stays visible and, as a side effect, replaces its Children
        /// with only the children that stay, so the caller's menu objects are changed in place.
        /// </summary>
        private bool FilterByRight(List<long?> allowedMetadataTypeIds, CalreVik.BLL.Services.NavigationContext.INavigationRightsCache activeRights, IMenuItem menu)
        {
            //if it contains children, we keep it only if some of its children remain
            if (menu.Children.Any())
            {
                // Each child is filtered recursively, so pruning reaches the whole subtree before
                // the parent decides. A parent is kept only if a child remains, and its own
                // required features and metadata types are never checked.
                menu.Children = menu.Children
                    .Where(child => FilterByRight(allowedMetadataTypeIds, activeRights, child)).ToList();
                
                return menu.Children.Any();
            }

            //if the menu is simple search or it has no parameter related or the user has the rights, return true
            if (menu.Controller == "SimpleSearch" || menu.Controller == "Dashboard"
                                                  || (menu.Area == "PersonalSpace" && !menu.RequiredApplicationFeatures.Any())
                                                  || UserHasRight(allowedMetadataTypeIds, activeRights, menu))
            {
                return true;
            }

            // Reached only when none of the shortcut cases apply and UserHasRight returned false.
            return false;
        }
        
        /// <summary>
        /// Decides visibility of a leaf item. The flag starts true and each check is folded in with
        /// &amp;=, so any failing check hides the item.
        /// </summary>
        private bool UserHasRight(List<long?> allowedMetadataTypeIds, CalreVik.BLL.Services.NavigationContext.INavigationRightsCache activeRights, IMenuItem menu)
        {
            // Throws InvalidOperationException when the rights cache has no domain-role
            // application feature list, instead of treating the item as hidden.
            var allowedApplicationFeatures = activeRights.UserDomainRoleApplicationFeature
                                              ?? throw new System.InvalidOperationException("allowedApplicationFeatures is not initialized.");

            bool userHasRight = true;
            if (menu.RequiredApplicationFeatures.Any())
            {
                // Each required feature is loaded through the application feature service and
                // judged by its category or internal name; with &= every feature must pass.
                foreach (var applicationFeatureMenu in menu.RequiredApplicationFeatures)
                {
                    //deal with connectivity menu - Report, BDD, Visualization
                    var applicationFeature = _applicationFeatureService.GetById(applicationFeatureMenu.ApplicationFeatureId, false, false);
                    // Connector features (the CSV, database, data visualisation and ETL import
                    // categories) need a right row matching the feature, the active domain and one
                    // of the active roles, plus a licence for the matching technology.
                    if (applicationFeature.Category.InternalName == "Import_CSV" ||
                        applicationFeature.Category.InternalName == "Import_BDD" ||
                        applicationFeature.Category.InternalName == "Import_Datavizualisation"||
                        applicationFeature.Category.InternalName == "Import_ETL")
                    {
                        var activeRolesId = activeRights.ActiveRolesId;
                        var activeDomain = _navigationContextManager.ActiveDomain;
                        //look for rights into draf, if the user has access to connectors. Must allow ApplicationFeatureId + ActiveDomainId + ActiveRolesId
                        userHasRight &= activeRights.UserDomainRoleApplicationFeature
                            .Any(draf =>draf.ApplicationFeatureId == applicationFeatureMenu.ApplicationFeatureId 
                                        && draf.DomainId == activeDomain.Id 
                                        && activeRolesId.Contains(draf.RoleId.Value));
                        
                        // The technology is looked up by the feature's internal name; when none is
                        // found, technologies is null and that null is passed on to the licence
                        // check.
                        var technology = _scheduleTechnologyService.GetByInternalName(applicationFeature.InternalName);
                        var technologies = technology?.SingleItemAsEnumerable();
                        // Import_CSVResults replaces that lookup with the Csv category
                        // technologies whose job internal name is also Csv.
                        if (applicationFeature.InternalName == "Import_CSVResults")
                        {
                            technologies = _scheduleTechnologyService.GetByCategory("Csv").Where(t => t.JobInternalName == "Csv");
                        }
                        userHasRight &= _licenceManagementService.GetLicenceByTechnologyConnectivity(technologies);
                        
                        //Dq related functionnality
                        if (applicationFeature.InternalName == "Csv_DataQuality_Automatic" || applicationFeature.InternalName == "Csv_DataQuality")
                        {
                            userHasRight &= _licenceManagementService.IsModuleAvailable(LicenceModuleCode.QUAL);
                        }
                        //dedicated to the CSVResult languages 
                        else if (applicationFeature.InternalName == "Csv_MetadataTranslations")
                        {
                            // Example: with one visible language, Count() is 1, the comparison
                            // fails and the translations item is hidden.
                            userHasRight &= _languageService.GetAllVisible().Count() > 1;
                        }
                    }
                    //data connectivity
                    else if (applicationFeature.Category.InternalName == "Import_Connection")
                    {
                        // The licence results for the Bdd, DataVisualization and Etl categories
                        // are combined with |=, so this step on its own can only keep the flag
                        // true or set it to true.
                        var technologies = _scheduleTechnologyService.GetByCategory("Bdd");
                        userHasRight |= _licenceManagementService.GetLicenceByTechnologyConnectivity(technologies);
                        technologies = _scheduleTechnologyService.GetByCategory("DataVisualization");
                        userHasRight |= _licenceManagementService.GetLicenceByTechnologyConnectivity(technologies);
                        technologies = _scheduleTechnologyService.GetByCategory("Etl");
                        userHasRight |= _licenceManagementService.GetLicenceByTechnologyConnectivity(technologies);
                    }
                    //DQ related functionnality
                    else if (applicationFeature.InternalName == "FunctionalityAccess_ReadDataQuality" || applicationFeature.InternalName == "Management_DataQualityManagement")
                    {
                        userHasRight &= _licenceManagementService.IsModuleAvailable(LicenceModuleCode.QUAL);
                    }
                    //Authentication
                    else if (applicationFeature.InternalName == "Settings_SsoAuthentication")
                    {
                        userHasRight &= _licenceManagementService.ExistAuthenticationModuleAvailable();
                    }
                    // AiSearch : menu synonym, menu and submenu configuration  
                    else if (applicationFeature.InternalName == "Customization_Synonym"   || applicationFeature.InternalName == "Customization_Weighting" ||
                             (applicationFeature.InternalName == "Administration_Advanced" && menu.InternalName == "Technical_Administration_AISearchAdministration"))
                    {
                        // Administration_Advanced needs the AI search module only for the menu
                        // item named Technical_Administration_AISearchAdministration; other menus
                        // with that feature go straight to the general right check below.
                        userHasRight &= _licenceManagementService.IsModuleAvailable(LicenceModuleCode.AISEARCH);
                    }
                    
                    // Whatever branch ran, the feature id must also appear among the user's
                    // domain-role application feature rows; unlike the connector check, this one
                    // ignores domain and role.
                    userHasRight &= allowedApplicationFeatures.Any(draf => applicationFeature.Id.Value == draf.ApplicationFeatureId);
                }
            }

            if (menu.RelatedMetadataTypeIds.Any())
            {
                // At least one related metadata type must be allowed; e.g. related ids {3, 7} with
                // allowed ids {7} pass, and {3} alone fails.
                userHasRight &= menu.RelatedMetadataTypeIds.Any(mt => allowedMetadataTypeIds.Contains(mt.MetadataTypeId));
            }

            // An item with neither required features nor related metadata types is logged and
            // hidden, even though the flag is still true at this point.
            if (!menu.RequiredApplicationFeatures.Any() && !menu.RelatedMetadataTypeIds.Any())
            {
                Logger.Info($"The menu {menu.PrintableIdentifier} is not related to any application feature or any metadata. It seems to be a configuration error, it will be NOT available.");
                return false;
            }
            
            // The IsTraceEnabled guard avoids building the full hierarchy label when trace logging
            // is off.
            if (Logger.IsTraceEnabled)
            {
                Logger.Trace($"Filtering menu {menu.Id} ({menu.GetFullHierarchyLabel()}), access allowed : {userHasRight}");
            }
            
            return userHasRight;
        }
    }
}
