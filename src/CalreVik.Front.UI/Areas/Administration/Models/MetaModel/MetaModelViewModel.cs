/*
 * Builds the model behind the meta-model administration page, which lists the metadata types the
 * current user may read, grouped by category, with checked and disabled flags for a selector. Load
 * reads the user's navigation rights and keeps the rights of the currently selected roles that
 * allow reading. It resolves those rights to metadata types and then walks the categories in the
 * order GetAllOrderedForLicensing returns them. Each category with at least one visible authorized
 * type becomes a MetadataCategoryForMetaModelViewModel, whose Checked flag stays true only when
 * all its types are checked. The constructor sets the page labels and tracking options held by the
 * base model.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Meta.MetadataCategories;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Models.Shared.Graph;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetaModel;

public class MetaModelViewModel : CalreVikViewModelBase
{
    private readonly IMetadataCategoryManagementService _metadataCategoryManagementService;
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly IActiveUserRightsProvider _activeUserRightsProvider;
    private readonly INavigationContextManager _navigationContextManager;
    private readonly IApplicationSettingService _applicationSettingService;

    /// <summary>
    /// MetadataCategories starts empty here, so Load only appends to it.
    /// </summary>
    public MetaModelViewModel(IMetadataCategoryManagementService metadataCategoryManagementService, IMetadataTypeService metadataTypeService,
        IActiveUserRightsProvider activeUserRightsProvider, INavigationContextManager navigationContextManager, IApplicationSettingService applicationSettingService, IHttpContextAccessor httpContextAccessor)
        : base(httpContextAccessor)
    {
        _metadataCategoryManagementService = metadataCategoryManagementService;
        _metadataTypeService = metadataTypeService;
        _activeUserRightsProvider = activeUserRightsProvider;
        _navigationContextManager = navigationContextManager;
        _applicationSettingService = applicationSettingService;
        MetadataCategories = new List<MetadataCategoryForMetaModelViewModel>();
        ControllerLabel = "MetaModel";
        ActionLabel = "MetaModel";
        AreaLabel = "Administration";
        DisplayingHelp = true;
        DisplayingUserProfileButton = true;
        ActiveActionTracking = true;
        ActionTrackingContext = "Administration";
    }

    /// <summary>
    /// Filled only by Load, and left empty when the user can read no visible type.
    /// </summary>
    public List<MetadataCategoryForMetaModelViewModel> MetadataCategories;

    /// <summary>
    /// Load sets none of the fields from here to BreadCrumb; FromImpactAnalysis is only stored.
    /// </summary>
    public MetadataType MetadataType;

    public DeploymentParametersViewModel DeploymentParameters;

    public MetadataInstance MetadataInstance;

    public string MenuKey;

    public string BreadCrumb;

    public bool FromImpactAnalysis;

    /// <summary>
    /// metadataTypeSelected lists the type ids to show as checked and must not be null;
    /// activeMetadataTypeId, when given, marks that one type as disabled.
    /// </summary>
    public void Load(List<long> metadataTypeSelected, long? activeMetadataTypeId = null, bool fromImpactAnalysis = false)
    {
        FromImpactAnalysis = fromImpactAnalysis;

        var navigationRightsCache = _activeUserRightsProvider.GetNavigationRights();

        var activeRoles = _navigationContextManager.SelectedRoleIds;


        // A right counts only if its role is among the selected roles and it allows reading;
        // RoleId and MetadataTypeId are read with .Value, so a right with either one null throws,
        // and Distinct drops only those repeated types that compare equal.
        var authorizedMetadataTypes = navigationRightsCache.AllUserDomainRoleMetadataRights
            .Where(drmr => activeRoles.Contains(drmr.RoleId.Value) && drmr.AllowRead)
            .Select(drmr => _metadataTypeService.GetById(drmr.MetadataTypeId.Value)).Distinct().ToList();

        var metadataCategories = _metadataCategoryManagementService.GetAllOrderedForLicensing();

        foreach (var metadataCategory in metadataCategories)
        {
            // Types with IsVisible false are left out even when the user may read them.
            var metadataTypesInThisCategory = authorizedMetadataTypes.Where(mt => mt.MetadataCategoryId == metadataCategory.Id && mt.IsVisible).ToList();

            // A category with no remaining type is skipped entirely and never reaches
            // MetadataCategories.
            if (metadataTypesInThisCategory.Count > 0)
            {
                var metadataCategoryForModelViewModel = new MetadataCategoryForMetaModelViewModel(_metadataTypeService);
                // The theme main color setting becomes the fallback color for types that have none
                // of their own; it is read again for each category.
                metadataCategoryForModelViewModel.LoadFromMetadataCategory(metadataCategory, metadataTypesInThisCategory, metadataTypeSelected, activeMetadataTypeId, _applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor"));

                // Category Checked defaults to true and is cleared as soon as one of its types is
                // unchecked; for example, types 1 and 2 with selection [1] leave the category
                // unchecked.
                if (metadataCategoryForModelViewModel.MetadataTypes.Any(mt => !mt.Checked))
                {
                    metadataCategoryForModelViewModel.Checked = false;
                }

                MetadataCategories.Add(metadataCategoryForModelViewModel);
            }
        }
    }
}
