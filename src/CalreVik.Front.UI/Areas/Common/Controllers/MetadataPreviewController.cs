/*
 * Renders a preview page for one metadata instance. The action first puts the field value
 * evaluator into preview mode with the user's navigation rights. It then loads the instance and
 * checks, in order, that it can be displayed and that the user has navigation rights on it. If
 * either check fails, it returns MetadataNotExist's result or redirects to the rights error page.
 * Otherwise it builds the type's structure, limited to visible fields and categories and to the
 * selected roles, loads a view model from it, adds tags and returns the preview partial view.
 */
using System.Linq;
using CalreVik.Front.BLL.FieldValues;
using CalreVik.Front.BLL.Security;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Common.Controllers;

[Microsoft.AspNetCore.Mvc.Area("Common")]
public class MetadataPreviewController : MetadataInstanceActionControllerBase
{
    public MetadataPreviewController(IFieldValueEvaluator fieldValueEvaluator, FieldValueFactory fieldValueFactory) :
        base(fieldValueEvaluator, fieldValueFactory)
    {
    }

    /// <summary>
    /// View the metadata instance.
    /// </summary>
    public IActionResult MetadataInstancePreviewAction(long id, string menuKey)
    {
        var navigationRights = this.ActiveUserRightsProvider.GetNavigationRights();
        // The context is set before any value is loaded, so later evaluation in the view model
        // uses preview mode and these rights.
        this.FieldValueEvaluator.SetContext(MetadataConsultationModes.Preview,
            new UserRights(navigationRights), this.NavigationContextManager.User);

        // Retrieve the metadata instance
        MetadataInstance metadataInstance = this.MetadataInstanceService.GetById(id, true, true);
        // Check if the metadata exists and if it can be displayed for the current user
        if (!CheckMetadataCanBeDisplayed(metadataInstance, navigationRights))
        {
            // This check runs before the type lookup, which dereferences MetadataTypeId with the
            // null-forgiving operator.
            return MetadataNotExist(id);
        }

        var metadataType = this.MetadataTypeService.GetById(metadataInstance.MetadataTypeId!.Value);

        // Check the rights of the user on this type of metadata
        if (!this.CheckNavigationRights(navigationRights, metadataInstance, false, out _))
        {
            return this.LocalRedirect("/Errors/RightError");
        }

        var userRoleIds = this.NavigationContextManager.SelectedRoleIds.ToList();
        // The structure is filtered by the selected roles, while InnerLoad below receives the
        // active roles for the current domain.
        var metadataStructure = this.MetadataStructureWithRightsService.GetMetadataStructureForRights(
            new(metadataType, true, FieldVisibilityFilter.ShowOnlyVisible, CategoryVisibilityFilter.ShowOnlyVisible),
            userRoleIds);

        var viewModel = new MetadataInstanceActionViewModel(MetadataTypeColorService, WorkflowService,
            PortalMenuService, FieldValueEvaluator, UriGenerator, MetadataTypePictureService,
            MetadataTypeManagementService, DataQualityRightService, DataQualityService, TaskRightService,
            UserSecurityService, ContextAccessor, MetadataInstancePictureService);
        // The last argument is true only when menuKey equals "DataMarketplace" exactly, using a
        // case-sensitive comparison.
        viewModel.InnerLoad(metadataInstance, metadataStructure,
            NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList(), TranslationContext,
            UserService, navigationRights, NavigationContextManager,
            MetadataConsultationModes.Preview, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService,
            MetadataInstanceHierarchyService, WorkflowEngine, ValueListChoiceService,
            MetadataInstanceRightAccessService, true, null,
            metadataInstance.GetDomainId(), menuKey == "DataMarketplace");
        viewModel.MenuKey = menuKey;
        /** Set the tag object **/
        LoadTagsModelForPreview(viewModel.TagsModel, metadataInstance);

        // This is set after InnerLoad, so this value is the one the view sees.
        viewModel.FieldValuesInfos.FieldValuesInfoEntity = FieldValuesInfoEntityEnum.MetadataPreview;

        return View(@"~/Areas/Common/Views/Metadata/_MetadataPreview.cshtml", viewModel);
    }
}
