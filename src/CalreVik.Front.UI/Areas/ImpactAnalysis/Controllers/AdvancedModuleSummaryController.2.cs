/*
 * Serves two partial views for the impact analysis area: a summary of one metadata instance and a
 * summary of one association instance. Both actions follow the same path. They load the entity by
 * ID through base-controller services and throw a plain exception when it is missing. They build a
 * field and category structure limited to summary fields and navigation-panel categories. They set
 * the field value evaluator to summary mode with the current user's navigation rights, then pass
 * everything to a view model's Load before rendering. The metadata action resolves its own
 * evaluator through GetService, while the association action reuses the one injected through the
 * constructor.
 */
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc;
using System.Linq;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    [Area("ImpactAnalysis")]
    public class AdvancedModuleSummaryController : CalreVikControllerBase
    {
        /// <summary>
        /// Injected evaluator, read only by AssociationInstanceSummary, which calls SetContext on
        /// it before each use.
        /// </summary>
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        /// <summary>
        /// constructor
        /// </summary>
        public AdvancedModuleSummaryController(IFieldValueEvaluator fieldValueEvaluator)
        {
            _fieldValueEvaluator = fieldValueEvaluator;
        }
        /// <summary>
        /// Displays a quick summary of the provided metadata
        /// </summary>
        /// <param name="metadataInstanceId">The metadata to display the associations for</param>
        public IActionResult MetadataInstanceSummary(long? metadataInstanceId)
        {
            // The ID is nullable at the binding level, so a request without it is rejected here
            // with a generic exception before any lookup runs.
            if (metadataInstanceId == null)
            {
                throw new System.Exception("Impossible to retrieve a metadata with null ID");
            }

            //Metadata instance
            var metadata = MetadataInstanceService.GetById(metadataInstanceId.GetValueOrThrow(), false, true);
            // A missing instance also ends the request with an exception; for example, ID 42 gives
            // "The requested metadata instance 42 doesn't exist".
            if (metadata == null)
            {
                throw new System.Exception("The requested metadata instance "+ metadataInstanceId + " doesn't exist");
            }

            //Get metadata structure with fields/categories
            var parameters = new MetadataStructureParameters(metadata.MetadataType, true, FieldVisibilityFilter.Summary | FieldVisibilityFilter.ReadOnly, CategoryVisibilityFilter.NavigationPanelsAreas);
            // The structure request combines the Summary and ReadOnly field flags and is resolved
            // against the active role IDs of the current domain.
            var metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(parameters, NavigationContextManager.ActiveRoleIdsForCurrentDomain);
            // A null structure is treated as a failure rather than rendering a summary with no
            // fields.
            if (metadataStructure == null)
            {
                throw new System.Exception("Unable to load metadataStructure for metadata instance " + metadataInstanceId);
            }

            // Get the field value evaluator
            IFieldValueEvaluator fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            //Set Evaluator context
            fieldValueEvaluator.SetContext(MetadataConsultationModes.Summary,
                                            new UserRights(ActiveUserRightsProvider.GetNavigationRights(false)),
                                            NavigationContextManager.User);

            //Instantiate view model
            var instanceSummaryModel = new MetadataInstanceSummaryViewModel(MetadataTypeColorService, WorkflowService, PortalMenuService, fieldValueEvaluator, UriGenerator, MetadataTypePictureService, MetadataTypeManagementService, UserCommentsRightService, DataQualityRightService, DataQualityService, TaskRightService);

            // The role IDs are materialized into a list for Load, and navigation rights are
            // fetched again here with the default argument rather than the false used for the
            // evaluator.
            instanceSummaryModel.Load(metadata, metadataStructure, NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList(),
                TranslationContext, UserService,
                ActiveUserRightsProvider.GetNavigationRights(),
                    NavigationContextManager, DataQualityService, DataQualityPictureService, MetadataInstanceService,
                        MetadataUrlProvider, UpdateWorkflowService, MetadataInstanceHierarchyService, WorkflowEngine, false, null);

            // The view is addressed by its full path, so rendering doesn't depend on area view
            // lookup.
            return PartialView("~/Areas/ImpactAnalysis/Views/AdvancedModuleSummary/_MetadataInstanceSummary.cshtml", instanceSummaryModel);
        }

        /// <summary>
        /// Displays a summary of the providedd association instance
        /// </summary>
        /// <param name="associationInstanceId">ID of the association to summarize</param>
        /// <param name="forImpactAnalysis">Whether the summary is displayed in the impact analysis context</param>
        /// <returns></returns>
        public IActionResult AssociationInstanceSummary(long associationInstanceId, bool forImpactAnalysis = false)
        {
            // Rights fetched once here are passed to Load; the evaluator below gets its own
            // UserRights built from a second call.
            var currentUserRights = ActiveUserRightsProvider.GetNavigationRights(false);
            //Get association instance and association definition
            var associationInstance = AssociationInstanceService.GetById(associationInstanceId, false, true);
            // A missing association instance ends the request with an exception that names the
            // requested ID.
            if (associationInstance == null)
            {
                throw new System.Exception("The requested association instance " + associationInstanceId + " doesn't exist");
            }

            // GetValueOrThrow makes an instance without a definition ID fail here; the returned
            // definition is used without a null check.
            var associationDefinition = AssociationDefinitionService.GetById(associationInstance.AssociationDefinitionId.GetValueOrThrow(), false, false);

            // Unlike the metadata summary, this structure uses only the Summary field flag and
            // isn't filtered by role IDs.
            var associationDefinitionStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(
                new AssociationDefinitionStructureParameters(
                    associationDefinition,
                    true,
                    FieldVisibilityFilter.Summary,
                    CategoryVisibilityFilter.NavigationPanelsAreas)
                );

            //Set Evaluator context
            _fieldValueEvaluator.SetContext(MetadataConsultationModes.Summary,
                                            new UserRights(ActiveUserRightsProvider.GetNavigationRights(false)),
                                            NavigationContextManager.User);

            //Load assocation instance summary model
            var associationInstanceSummaryModel = new AssociationInstanceActionViewModel(_fieldValueEvaluator, UriGenerator);

            // Load is called in Summary consultation mode, matching the mode given to the
            // evaluator above.
            associationInstanceSummaryModel.Load(associationInstance, associationDefinitionStructure,
                TranslationContext, UserService, currentUserRights, MetadataInstanceService,
                MetadataUrlProvider, UpdateWorkflowService, MetadataConsultationModes.Summary);

            // Set after Load, so the query value (false by default) is what the view receives.
            associationInstanceSummaryModel.ForImpactAnalysis = forImpactAnalysis;

            // Hiding empty values is applied after Load, so every association summary renders only
            // the fields that have values.
            associationInstanceSummaryModel.FieldValuesInfos.HideEmptyFieldValues = true;

            return PartialView("~/Areas/ImpactAnalysis/Views/AdvancedModuleSummary/_AssociationInstanceSummary.cshtml", associationInstanceSummaryModel);
        }
    }
}
