/*
 * Renders the administration summary partial views for one user group, role, user, domain or
 * domain group. Each action looks the entity up by id, throws a plain Exception when the service
 * returns null, loads a view model from it and returns the matching partial view. The role summary
 * also builds three feature-category trees: administration, organization and module. It marks each
 * feature and category as granted to the role, and two data-quality features are also gated on the
 * QUAL licence module.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Licence;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationFeature;
using CalreVik.Front.UI.Areas.Administration.Models.DomainGroups;
using CalreVik.Front.UI.Areas.Administration.Models.Domains;
using CalreVik.Front.UI.Areas.Administration.Models.Roles;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroups;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.Front.UI.Areas.Administration.Models.Users;

namespace CalreVik.Front.UI.Areas.Administration.Controllers;

[Area("Administration")]
public class SecuritySummaryController : CalreVikControllerBase
{
    private readonly IUserGroupService _userGroupService;
    private readonly IRoleService _roleService;
    private readonly IUserService _userService;
    private readonly IUserPictureService _userPictureService;
    private readonly IDomainService _domainService;
    private readonly IDomainGroupService _domainGroupService;
    private readonly IApplicationFeatureService _applicationFeatureService;
    private readonly IApplicationFeatureCategoryService _applicationFeatureCategoryService;
    private readonly IRoleRightFeatureService _roleRightFeatureService;
    private readonly ILicenceManagementService _licenceManagementService;

    public SecuritySummaryController(IUserGroupService userGroupService,
        IRoleService roleService,
        IUserService userService,
        IUserPictureService userPictureService,
        IDomainService domainService,
        IDomainGroupService domainGroupService,
        IApplicationFeatureService applicationFeatureService,
        IApplicationFeatureCategoryService applicationFeatureCategoryService,
        IRoleRightFeatureService roleRightFeatureService,
        ILicenceManagementService licenceManagementService)
    {
        _userGroupService = userGroupService;
        _roleService = roleService;
        _userService = userService;
        _userPictureService = userPictureService;
        _domainService = domainService;
        _domainGroupService = domainGroupService;
        _applicationFeatureService = applicationFeatureService;
        _applicationFeatureCategoryService = applicationFeatureCategoryService;
        _roleRightFeatureService = roleRightFeatureService;
        _licenceManagementService = licenceManagementService;
    }

    public IActionResult UserGroupSummary(long userGroupId)
    {
        UserGroup userGroup = _userGroupService.GetById(userGroupId);
        // Throws rather than returning a not-found result, so a missing id becomes an unhandled
        // exception, which ASP.NET Core reports as a 500 by default; the other summaries behave
        // the same.
        if (userGroup is null)
        {
            throw new Exception($"The requested group {userGroupId} doesn't exist");
        }

        UserGroupsActionViewModel model = new UserGroupsActionViewModel();
        model.Load(userGroup);
        return PartialView("_UserGroupSummary", model);
    }

    public IActionResult RoleSummary(int roleId)
    {
        Role role = _roleService.GetById(roleId);
        if (role is null)
        {
            throw new Exception($"The requested role {roleId} doesn't exist");
        }

        RoleActionViewModel model = new RoleActionViewModel();
        model.Load(role);

        // Each of the three category lists is fully materialized and then appended, in service
        // order, to the matching collection on the view model. Those collections must already
        // exist, because the helper only calls Add on them.
        List<ApplicationFeatureCategory> statisticsCategories = _applicationFeatureCategoryService.GetAdministrationFeatures()
            .ToList();
        GenerateApplicationFeatureCategoryModel(statisticsCategories, model.ApplicationFeatureAdministrationCategories.ApplicationFeatureCategories, role);

        List<ApplicationFeatureCategory> systemCategories = _applicationFeatureCategoryService.GetOrganizationFeatures()
            .ToList();
        GenerateApplicationFeatureCategoryModel(systemCategories, model.ApplicationFeatureOrganizationCategories.ApplicationFeatureCategories, role);

        List<ApplicationFeatureCategory> explicitFeatureCategories = _applicationFeatureCategoryService.GetModuleFeatures()
            .ToList();
        GenerateApplicationFeatureCategoryModel(explicitFeatureCategories, model.ApplicationFeatureModule.ApplicationFeatureCategories, role);

        return PartialView("_RoleSummary", model);
    }

    public IActionResult UserSummary(long userId)
    {
        User user = _userService.GetById(userId);
        if (user is null)
        {
            throw new Exception($"The requested user {userId} doesn't exist");
        }

        // The user view model is the only one here built with services, the picture and user
        // services, which are passed in before LoadUserAction runs.
        UserActionViewModel model = new UserActionViewModel(_userPictureService,
            _userService);
        model.LoadUserAction(user);
        return PartialView("_UserSummary", model);
    }

    public IActionResult DomainSummary(long domainId)
    {
        Domain domain = _domainService.GetById(domainId);
        if (domain is null)
        {
            throw new Exception($"The requested domain {domainId} doesn't exist");
        }

        DomainActionViewModel model = new DomainActionViewModel();
        model.LoadDomain(domain);
        return PartialView("_DomainSummary", model);
    }

    public IActionResult DomainGroupSummary(long domainGroupId)
    {
        DomainGroup domainGroup = _domainGroupService.GetById(domainGroupId);
        if (domainGroup is null)
        {
            throw new Exception($"The requested domain group {domainGroupId} doesn't exist");
        }

        DomainGroupActionViewModel model = new DomainGroupActionViewModel();
        model.LoadDomainGroup(domainGroup);
        return PartialView("_DomainGroupSummary", model);
    }

    /// <summary>
    /// For every category, appends a category model to the target list and loads a model for each
    /// of the category's features. It then looks up the role's right for each feature and sets
    /// Checked from it. There is one right lookup per feature, so a role summary makes one service
    /// call per feature across all three trees.
    /// </summary>
    private void GenerateApplicationFeatureCategoryModel(List<ApplicationFeatureCategory> applicationFeatureCategories,
        List<ApplicationFeatureCategoryViewModel> applicationFeatureCategoryViewModels,
        Role role)
    {
        foreach (ApplicationFeatureCategory featureCategory in applicationFeatureCategories)
        {
            ApplicationFeatureCategoryViewModel categoryModel = new ApplicationFeatureCategoryViewModel();
            categoryModel.Load(featureCategory);
            applicationFeatureCategoryViewModels.Add(categoryModel);
            // Holds only the feature models built in this pass, so the category flag below ignores
            // anything the category model may already contain.
            List<ApplicationFeatureViewModel> list = new List<ApplicationFeatureViewModel>();
            IEnumerable<CalreVik.BLL.Core.Entities.Features.ApplicationFeature> applicationFeatures = _applicationFeatureService.GetByCategory(featureCategory);
            foreach (CalreVik.BLL.Core.Entities.Features.ApplicationFeature feature in applicationFeatures)
            {
                ApplicationFeatureViewModel applicationFeatureModel = new ApplicationFeatureViewModel();
                applicationFeatureModel.Load(feature);
                categoryModel.ApplicationFeatures.Add(applicationFeatureModel);
                list.Add(applicationFeatureModel);
                // A null result means the role has no right for this feature, and that is read as
                // not granted.
                RoleRightFeature rightFeature = _roleRightFeatureService.GetByRoleAndApplicationFeature(role.Id, feature.Id);

                //Controlling access to the DQ modules
                if (feature.InternalName == "FunctionalityAccess_ReadDataQuality" ||
                    feature.InternalName == "Management_DataQualityManagement")
                {
                    // For the two data-quality features, the licence is checked on each
                    // occurrence. The box is ticked only when the role has the right and the QUAL
                    // module is available, so a role holding the right without the licence shows
                    // unchecked.
                    applicationFeatureModel.HaveLicencing = _licenceManagementService.IsModuleAvailable(LicenceModuleCode.QUAL);
                    applicationFeatureModel.Checked = rightFeature != null && applicationFeatureModel.HaveLicencing;
                }
                else
                {
                    // Every other feature is checked purely from the presence of the role right,
                    // and HaveLicencing is left as the view model set it.
                    applicationFeatureModel.Checked = rightFeature != null;
                }
            }

            // The category is checked only when all its features are: with three features and two
            // granted it is false. Since All returns true on an empty list, a category with no
            // features shows as checked.
            categoryModel.Checked = list.All((ApplicationFeatureViewModel c) => c.Checked);
        }
    }
}
