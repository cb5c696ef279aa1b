/*
 * Builds a read-only preview of one metadata instance for the current user and renders it in the
 * _MetadataPreview view. The action first puts the field value evaluator into read-only mode with
 * the user's navigation rights. It then loads the instance, stops if it is missing, deleted or
 * outside the user's rights, and fetches a metadata structure limited to readable fields and to
 * visible or readable categories for the active roles. That structure feeds the view model, which
 * is then given the menu key, preview tags and a preview marker before rendering. All services
 * used here come from the base controller.
 */
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.DependencyInjection;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.HierarchicalGroups.Tree;
using CalreVik.BLL.Services.KendoControls.Dynamic;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.SessionData;
using CalreVik.BLL.Services.TreeMetaTemplates.SessionState;
using CalreVik.Front.BLL.DependencyInjection.DataQualityPictures;
using CalreVik.Front.BLL.FieldValues;
using CalreVik.Front.BLL.KendoDynamic;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Framework.Utils;
using Microsoft.AspNetCore.Mvc;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    [Area("Common")]
    public class MetadataPreviewController : MetadataInstanceActionControllerBase
    {
        public MetadataPreviewController(
            IFieldValueEvaluator fieldValueEvaluator,
            FieldValueFactory fieldValueFactory)
            : base(fieldValueEvaluator, fieldValueFactory)
        {
        }

        public IActionResult MetadataInstancePreviewAction(long id, string menuKey)
        {
            // The same rights object is used for the evaluator context, the access check and the
            // view model load, so all three see the same permissions.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            // The context must be set before InnerLoad runs, because the view model evaluates
            // field values through this evaluator.
            FieldValueEvaluator.SetContext(CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ReadOnly, new UserRights(navigationRights), NavigationContextManager.User);
            var metadata = MetadataInstanceService.GetById(id, true, true);
            // A deleted instance is treated the same as a missing one.
            if (metadata == null || metadata.IsDeleted)
            {
                return MetadataNotExistOrDeleted(id);
            }
            // Reading Value throws when the instance has no type id, so an instance without a type
            // fails here instead of rendering.
            var metadataType = MetadataTypeService.GetById(metadata.MetadataTypeId.Value, true, false);
            // The out result from the check is not used; a failed check always ends in a local
            // redirect to the rights error page.
            if (!CheckNavigationRights(navigationRights, metadata, out var actionResult))
            {
                return LocalRedirect("/Errors/RightError");
            }
            var ListRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            // The structure is filtered by the active role ids for the current domain. The view
            // then shows only fields with read visibility, in categories marked visible or
            // readable.
            var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.Read, CategoryVisibilityFilter.ShowVisible | CategoryVisibilityFilter.ShowRead), ListRoleIds, true);
            var metadataInstanceActionViewModel = new MetadataInstanceActionViewModel(MetadataTypeColorService, WorkflowService, PortalMenuService, FieldValueEvaluator, UriGenerator, MetadataTypePictureService, MetadataTypeManagementService, UserCommentsRightService, DataQualityRightService, DataQualityService, TaskRightService);
            // The view model is loaded in DetailedReadOnly mode, while the evaluator context above
            // stays ReadOnly.
            metadataInstanceActionViewModel.InnerLoad(
                metadata,
                metadataStructure,
                NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList(),
                TranslationContext,
                UserService,
                navigationRights,
                NavigationContextManager,
                DataQualityService,
                DataQualityPictureService,
                CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.DetailedReadOnly,
                MetadataInstanceService,
                MetadataUrlProvider,
                UpdateWorkflowService,
                MetadataInstanceHierarchyService,
                WorkflowEngine,
                true);
            metadataInstanceActionViewModel.MenuKey = menuKey;
            LoadTagsModelForPreview(metadataInstanceActionViewModel.TagsModel, metadata);
            // Marks the field values as belonging to a metadata preview, which sets them apart
            // from other pages that use this view model.
            metadataInstanceActionViewModel.FieldValuesInfos.FieldValuesInfoEntity = FieldValuesInfoEntityEnum.MetadataPreview;
            return View("~/Areas/Common/Views/Metadata/_MetadataPreview.cshtml", metadataInstanceActionViewModel);
        }
    }
}
