/*
 * Serves the data for an administration grid that shows one role's rights on metadata field
 * categories. The single action loads every metadata type ordered for licensing. For each type it
 * asks the rights service for that type's structure, limited to the given role. It then flattens
 * the result into one row per field category, paired with its type. Kendo's ToDataSourceResult
 * applies the grid request to these rows, and they are returned as JSON.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Administration.Models.Roles;
using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.Front.UI.Models.Shared.Metadata.Structure;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement(Contracts.Constants.ApplicationFeatures.ApplicationFeaturesKeys.Security_Roles)]
    public class RoleRightMetadataController : CalreVikControllerBase
    {
        private readonly IRoleService _roleService;
        private readonly IMetadataStructureWithRightsService _metadataStructureWithRightsService;
        private readonly IMetadataTypeManagementService _metadataTypeManagementService;

        public RoleRightMetadataController(IRoleService roleService, IMetadataStructureWithRightsService meteMetadataStructureWithRightsService,
            IMetadataTypeManagementService metadataTypeManagementService)
        {
            _roleService = roleService;
            _metadataStructureWithRightsService = meteMetadataStructureWithRightsService;
            _metadataTypeManagementService = metadataTypeManagementService;
        }

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// roleId picks the role whose rights are shown; request carries the grid's paging, sorting
        /// and filtering settings.
        /// </summary>
        public IActionResult GetRoleRightMetadata(long roleId, [DataSourceRequest] DataSourceRequest request)
        {
            var navigationRights = this.ActiveUserRightsProvider.GetNavigationRights(false);
            var resultData = new List<MetadataRightGridRowViewModel>();

            var metadataTypes = _metadataTypeManagementService.GetAllOrderedForLicensing(true);

            var selectedRole = _roleService.GetById(roleId);
            // An unknown role gives an empty grid result rather than an error, so the grid shows
            // no rows.
            if (selectedRole == null)
                return this.Json(resultData.ToDataSourceResult(request));

            Logger.Debug($"Executing GetRoleRightMetadata");

            foreach (var metadataType in metadataTypes)
            {
                // Only fields and categories that are both visible and not deleted are included;
                // each filter's flags are combined with bitwise OR.
                var parameters = new MetadataStructureParameters(metadataType, false,
                       FieldVisibilityFilter.ShowOnlyVisible | FieldVisibilityFilter.ShowOnlyNotDeleted,
                       CategoryVisibilityFilter.ShowOnlyVisible | CategoryVisibilityFilter.ShowOnlyNotDeleted
                       );

                // Passing a list holding only roleId limits the rights in the returned structure
                // to that role.
                var metadataStructure = _metadataStructureWithRightsService.GetMetadataStructureForRights(parameters, new List<long> { roleId }, true);

                // One type view model is built per type and shared by every row of that type.
                var metadataTypeModel = new MetadataTypeViewModel();
                metadataTypeModel.Load(metadataType);

                // A type with three categories adds three rows pointing at the same type model; a
                // type with no categories adds none.
                foreach (var category in metadataStructure.FieldCategories)
                {
                    var viewModel = new MetadataRightGridRowViewModel();
                    var categoryModel = new FieldCategoryStructureViewModel();
                    categoryModel.Load(category, navigationRights);
                    viewModel.MetadataFieldCategoryStructure = categoryModel;
                    viewModel.MetadataType = metadataTypeModel;

                    resultData.Add(viewModel);
                }
            }

            Logger.Debug($"End of GetRoleRightMetadata");

            // Paging and filtering run here in memory, after the rows for all types have been
            // built.
            return this.Json(resultData.ToDataSourceResult(request));
        }
    }
}
