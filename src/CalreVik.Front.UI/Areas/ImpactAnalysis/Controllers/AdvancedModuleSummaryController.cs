/*
 * Renders a read-only summary panel for one metadata instance in the impact-analysis area, in
 * advanced module mode. The single action loads the instance by id, then loads its type's
 * structure limited to visible fields and categories and to what the active roles of the current
 * domain may see. It puts a field value evaluator into advanced module mode with the user's
 * navigation rights, builds the summary view model from many services, and returns it as a partial
 * view. Each lookup that yields nothing stops the request with an exception.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    [Area("ImpactAnalysis")]
    public class AdvancedModuleSummaryController : CalreVikControllerBase
    {
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        public AdvancedModuleSummaryController(IFieldValueEvaluator fieldValueEvaluator)
        {
            _fieldValueEvaluator = fieldValueEvaluator;
        }

        /// <summary>
        /// Returns the summary partial, or throws a plain Exception in three cases: the id is null,
        /// no instance has that id, or no structure can be loaded for the active roles.
        /// </summary>
        public IActionResult MetadataInstanceSummary(long? metadataInstanceId)
        {
            if (!metadataInstanceId.HasValue)
            {
                throw new Exception($"Impossible to retrieve a metadata with null ID");
            }

            MetadataInstance metadataInstance = MetadataInstanceService.GetById(
                metadataInstanceId.GetValueOrThrow(),
                false,
                true);

            if (metadataInstance == null)
            {
                throw new Exception($"The requested metadata instance {metadataInstanceId} doesn't exist");
            }

            // Only fields and categories marked visible are kept, so hidden fields never reach the
            // summary.
            var structureParameters = new MetadataStructureParameters(
                metadataInstance.MetadataType, true,
                FieldVisibilityFilter.ShowOnlyVisible,
                CategoryVisibilityFilter.ShowOnlyVisible)
            ;

            // The structure is built for the active role ids of the current domain, so what the
            // summary shows depends on the user's roles as well as on the type.
            MetadataStructure metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(
                structureParameters, NavigationContextManager.ActiveRoleIdsForCurrentDomain);

            if (metadataStructure == null)
            {
                throw new Exception($"Unable to load metadataStructure for metadata instance {metadataInstanceId}");
            }

            // A fresh evaluator is resolved from the service provider here; its context must be
            // set before it is handed to the view model below.
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();

            // The evaluator is put in advanced module mode with the current user's navigation rights before
            // the view model uses it to render values.
            fieldValueEvaluator.SetContext(MetadataConsultationModes.AdvancedModule,
                new UserRights(ActiveUserRightsProvider.GetNavigationRights()),
                NavigationContextManager.User);

            // The constructor receives the evaluator that was just configured, so the context set
            // above is what the view model renders with.
            MetadataInstanceSummaryViewModel viewModel = new(MetadataTypeColorService,
                                                             WorkflowService,
                                                             PortalMenuService, fieldValueEvaluator,
                                                             UriGenerator, MetadataTypePictureService,
                                                             MetadataTypeManagementService,
                                                             DataQualityRightService, DataQualityService,
                                                             TaskRightService, UserSecurityService,
                                                             ContextAccessor, MetadataInstancePictureService);
            // Load gets the same active role ids used for the structure, copied into a list, so
            // the values shown match the rights the structure was filtered with.
            viewModel.Load(metadataInstance, metadataStructure,
                NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList(),   TranslationContext, UserService, 
                ActiveUserRightsProvider.GetNavigationRights(), NavigationContextManager,
                MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService,
                MetadataInstanceHierarchyService, WorkflowEngine, 
                ValueListChoiceService, MetadataInstanceRightAccessService);
            // The view is named by its full path, so the lookup does not rely on the controller or
            // action name.
            return PartialView("~/Areas/ImpactAnalysis/Views/AdvancedModuleSummary/_MetadataInstanceSummary.cshtml", viewModel);
        }
    }
}
