/*
 * Serves the impact-analysis endpoints that list, show, create, edit and delete association
 * instances linking two metadata instances. It relies on helpers inherited from
 * AssociationControllerBase for rights checks, model preparation, field value handling and
 * deletion. GetAssociationMetadataTypePossible fills a combobox with association definitions that
 * may link a chosen pair. AssociationInstanceCreate and DisplayFieldsAssociation render the
 * creation and field forms, and the POST AssociationInstanceAction saves the result. After saving,
 * the POST redirects to the GET AssociationInstanceAction with forEdition set to false, so the
 * client receives a JSON summary of the saved link instead of the edit partial.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Users;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.Framework;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.Notification;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Front.BLL.FileAttachment;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
    /// <summary>
    /// Routed under the ImpactAnalysis area. The constructor hands nearly every dependency to the
    /// base class and keeps private references only to the services this class calls directly.
    /// </summary>
    [Area("ImpactAnalysis")]
    public class AssociationImpactAnalysisController : AssociationControllerBase
    {
        /// <summary>
        /// One logger shared by all instances; in this class it only records the lookup made by the
        /// GET AssociationInstanceAction.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IDomainInDomainGroupService _domainInDomainGroupService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly IMetadataInstanceManagementService _metadataInstanceManagementService;
        /// <summary>
        /// Passed to the view model built in the GET AssociationInstanceAction;
        /// DisplayFieldsAssociation resolves its own UriGenerator through GetService instead.
        /// </summary>
        private readonly UriGenerator _uriGenerator;
        /// <summary>
        /// Supplies the navigation rights wrapped in UserRights when the GET
        /// AssociationInstanceAction sets the evaluator context; the other actions read rights
        /// through the inherited ActiveUserRightsProvider.
        /// </summary>
        private readonly IActiveUserRightsProvider _userRightsProvider;

        /// <summary>
        /// Each injected service is forwarded to the base constructor in the order it expects;
        /// domainInDomainGroupService, uriGenerator and userRightsProvider are kept only here.
        /// </summary>
        public AssociationImpactAnalysisController(IDomainInDomainGroupService domainInDomainGroupService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationInstanceSearchService associationInstanceSearchService, 
            IMetadataStructureWithRightsService metadataStructureWithRightsService, 
            IMetadataTypeService metadataTypeService, 
            IMetadataInstanceService metadataInstanceService, 
            IAssociationDefinitionService associationDefinitionService, 
            IAssociationInstanceManagementService associationInstanceManagementService, 
            IAssociationDefinitionStructureService associationDefinitionStructureService, 
            IAssociationInstanceService associationInstanceService, 
            IFieldService fieldService, 
            IUserService userService, 
            FieldValueFactory fieldValueFactory,  
            IFieldValueEvaluator fieldValueEvaluator, 
            IAssociationLinkTerminationService associationLinkTerminationService, 
            IDomainService domainService,
            IAssociationVisibilityService associationVisibilityService,
            IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService, 
            IFieldRightsService fieldRightsService, 
            IRoleService roleService, 
            IAssociationLinkTypeService associationLinkTypeService,
            IMetadataInstanceManagementService metadataInstanceManagementService,
            UriGenerator uriGenerator, 
            IActiveUserRightsProvider userRightsProvider, 
            IMetadataUrlProvider metadataUrlProvider, 
            IUpdateWorkflowService updateWorkflowService) 
        : base(
            metadataStructureWithRightsService, 
            metadataInstanceService,
            associationDefinitionSearchService, 
            metadataTypeService,
            associationDefinitionService, 
            associationInstanceSearchService, 
            fieldValueEvaluator, 
            userService,
            associationInstanceService, 
            associationInstanceManagementService,
            fieldService, 
            associationDefinitionStructureService, 
            metadataFileAttachmentUpdateService, 
            associationVisibilityService, 
            associationLinkTerminationService,
            fieldRightsService,
            fieldValueFactory,
            roleService,
            domainService,
            associationLinkTypeService,
            metadataUrlProvider,
            updateWorkflowService)
        {
            _domainInDomainGroupService = domainInDomainGroupService;
            _associationInstanceSearchService = associationInstanceSearchService;
            _associationDefinitionService = associationDefinitionService;
            _associationInstanceManagementService = associationInstanceManagementService;
            _metadataInstanceManagementService = metadataInstanceManagementService;
            _uriGenerator = uriGenerator;
            _userRightsProvider = userRightsProvider;
        }

        /// <summary>
        /// Builds the combobox of association definitions that may link the initial instance to the
        /// associated one. Both instances are loaded, edit rights for their two metadata types are
        /// checked, and the candidates come from the initial instance's associated-type model,
        /// restricted to the associated instance's type. Definitions the client already chose are
        /// skipped, and so are terminations other than Neutral, Child or Target, Child links whose
        /// target already has a parent, and repeated definition ids. For example, two candidates
        /// that share definition 7 give a single entry with value 7.
        /// </summary>
        public JsonResult GetAssociationMetadataTypePossible(AssociationInstanceImpactAnalysesViewModel associationInstanceModel)
        {
            var returnValue = new List<ComboboxSuggestionImpactAnalysisViewModel>();

            // Both instances are fetched in one call and then matched back by id below, so the
            // order of the returned list does not matter.
            var metadataInstances = this.MetadataInstanceService.GetByIdsFromDataBase(new List<long> { associationInstanceModel.InitialMetadataInstanceId, associationInstanceModel.AssociatedMetadataInstanceId }, true);

            var mdInstanceFrom = metadataInstances.FirstOrDefault(m => m.Id.Value == associationInstanceModel.InitialMetadataInstanceId);
            var metadataInstanceTo = metadataInstances.FirstOrDefault(m => m.Id.Value == associationInstanceModel.AssociatedMetadataInstanceId);
         
            INavigationRightsCache rights = this.ActiveUserRightsProvider.GetNavigationRights();

            // Without edit rights on this pair of types the client receives an empty list, not an
            // error.
            if (!CheckAllowEditionAssociation(mdInstanceFrom.MetadataType, metadataInstanceTo.MetadataType, rights))
            {
                return new JsonResult(returnValue);
            }

            // Only candidates whose target metadata type equals the associated instance's type can
            // link this particular pair.
            var possibleAssociations = InnerLoadAssociatedMetadataTypeModel(mdInstanceFrom).AssociatedMetadataTypes.Where(amt => amt.MetadataTypeId == metadataInstanceTo.MetadataTypeId.GetValueOrThrow());

            // Definition ids already emitted, so each definition shows up at most once in the
            // combobox.
            List<long> alreadyAdded = new List<long>();

            foreach (AssociatedMetadataTypeViewModel association in possibleAssociations)
            {
                // A null exclusion list means nothing has been chosen yet, and every candidate is
                // then considered.
                if (
                    //Quand on a déjà défini certaines associations à valider avant, il faut prendre en compte pour renvoyer la liste des associations disponibles
                    associationInstanceModel.AssociationDefinitionIdsAlreadyDefined == null ||
                    !associationInstanceModel.AssociationDefinitionIdsAlreadyDefined.Contains(association.AssociationDefinitionId))
                {
                    // The termination is looked up for each candidate because only its
                    // InternalName decides whether the candidate is offered.
                    AssociationLinkTermination associationLinkTermination = this.AssociationLinkTerminationService.GetById(association.AssociationLinkTerminationId);
                    // Candidates with any other termination name produce no entry.
                    if (associationLinkTermination.InternalName == "Neutral" || 
                        associationLinkTermination.InternalName == "Child" || 
                        associationLinkTermination.InternalName == "Target")
                    {
                        var associationDef = _associationDefinitionService.GetById(association.AssociationDefinitionId);
                        // A Child link is not offered when the associated instance already has a
                        // parent under this definition, so a second parent cannot be proposed.
                        if (associationLinkTermination.InternalName == "Child" && _metadataInstanceManagementService.MetadataAlreadyHasParent(metadataInstanceTo, associationDef))
                            continue;

                        long associationDefinitionId = associationDef.Id.GetValueOrThrow();
                        // Deduplication happens only after the termination and parent checks, so a
                        // candidate rejected there does not block a later one with the same
                        // definition.
                        if (!alreadyAdded.Contains(associationDefinitionId))
                        {
                            returnValue.Add(new ComboboxSuggestionImpactAnalysisViewModel()
                            {
                                Text = associationDef.AssociationLinkType.GetLabel(),
                                Value = associationDefinitionId
                            });
                            alreadyAdded.Add(associationDefinitionId);
                        }
                    }
                }
            }

            return new JsonResult(returnValue);
        }


        /// <summary>
        /// Loads one association instance and prepares its details model using the first element's
        /// metadata as the current metadata. With forEdition true, the shared edit partial is
        /// returned. With false, a JSON summary is returned instead; the POST action redirects here
        /// with false after saving.
        /// </summary>
        public IActionResult AssociationInstanceAction(long associationInstanceId, bool forEdition = true)
        {
            // The evaluator gets its viewing mode and the user's rights before it is handed to the
            // view model and used by PrepareModelForDetails.
            this.FieldValueEvaluator.SetContext(MetadataConsultationModes.Viewing, new UserRights(_userRightsProvider.GetNavigationRights()), this.NavigationContextManager.User);

            AssociationInstanceActionViewModel associationInstanceViewModel = new AssociationInstanceActionViewModel(this.FieldValueEvaluator, _uriGenerator);
            Logger.Info($"Trying to get association instance for the association with id : {associationInstanceId} ");

            AssociationInstance association = this.AssociationInstanceService.GetById(associationInstanceId, false, true);
            // A missing instance ends the request with an exception rather than an empty view.
            if (association == null)
                    throw new Exception("The requested association instance " + associationInstanceId + " doesn't exist");

            // The first element's metadata is treated as the current metadata for the details; an
            // empty element list makes this index throw.
            MetadataInstance md = association.InstanceElements[0].Metadata;
            
            this.PrepareModelForDetails(ref associationInstanceViewModel, association, md.Id.GetValueOrThrow(), MetadataConsultationModes.ViewingForImpactAnalysisCurrentMetadata);

            associationInstanceViewModel.ForImpactAnalysis = true;

            AssociationDefinition assocDef = _associationDefinitionService.GetById(association.AssociationDefinitionId.GetValueOrThrow());

            // The JSON branch serves the client after a save; edition falls through to the partial
            // view below.
            if (!forEdition)
            {
                bool referenceDataExists = associationInstanceViewModel.FieldValuesInfos.IsReferenceDataAvailable;
                // Null when no metadata in the association is tagged as reference data.
                long? metadataReferenceDataId = _associationInstanceManagementService.GetMetadataTaggedAsReferenceData(association);
                bool hasReferenceData = metadataReferenceDataId.HasValue;
                // Builds the tag from the tagged id, so 42 gives "M42"; with no tagged metadata
                // the tag is an empty string.
                var metadataIdTag = metadataReferenceDataId.HasValue ? "M" + metadataReferenceDataId : "";
                return new JsonResult(new
                {
                    id = association?.Id,
                    initialInstanceId = associationInstanceViewModel.InitialMetadataInstanceId,
                    associatedInstanceId = associationInstanceViewModel.AssociatedMetadataInstanceId,
                    regroup = assocDef.RegroupInImpactAnalysis,
                    referenceDataExists,
                    hasReferenceData,
                    label = assocDef.AssociationLinkType.GetLabel(),
                    name = assocDef.AssociationLinkType.InternalName,
                    metadataIdTag
                });
            }

            return PartialView("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceViewModel);
        }

        /// <summary>
        /// Renders the creation partial for a link from one instance to another. Already used
        /// definitions are found by intersecting instances where the source is Parent, Source or
        /// Neutral with those where the target is Child, Target or Neutral. For example, if the
        /// source has instances {1, 2, 3} and the target has {2, 5}, only instance 2 links both,
        /// and its definition id is passed to the model.
        /// </summary>
        public IActionResult AssociationInstanceCreate(long metadataInstanceFromId, long metadataInstanceToId)
        {
            var md1 = this.MetadataInstanceService.GetById(metadataInstanceFromId, false, false);
            var md2 = this.MetadataInstanceService.GetById(metadataInstanceToId, false, false);

            var associations1 = _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminationNames(new List<long>() { metadataInstanceFromId },new List<string> { "Parent", "Source", "Neutral" });
            // Id.Value is read directly, so every returned instance is expected to carry an id.
            var associations1Ids = associations1.Select(a => a.Id.Value).ToList();
            var associations2 = _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminationNames(new List<long>() { metadataInstanceToId }, new List<string> { "Child", "Target", "Neutral" });
            var associations2Ids = associations2.Select(a => a.Id.Value).ToList();
            // Only association instance ids present in both lists connect exactly this pair.
            var associationInstanceIdsIntersect = associations1Ids.Intersect(associations2Ids).ToList();
            // Definition ids are taken from the source-side list; the ids it holds are the shared
            // instances.
            var possibleAssociationsDefinitionIds = associations1.Where(a => associationInstanceIdsIntersect.Contains(a.Id.Value)).Select(a => a.AssociationDefinitionId.Value).ToList();

            // regroup is true when the target's domain is among every domain reachable from the
            // source's domain through domain groups.
            var domains = _domainInDomainGroupService.GetAllDomainsAcrossDomainGroups(md1.GetDomainId().Value);
            bool regroup = domains.Contains(md2.GetDomainId().Value);

            AssociationInstanceImpactAnalysesViewModel viewModel = new AssociationInstanceImpactAnalysesViewModel();
            viewModel.Load(md1, md2, possibleAssociationsDefinitionIds, regroup);
            viewModel.ConsultationMode = MetadataConsultationModes.ViewingForImpactAnalysisCurrentMetadata;

            return PartialView("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_AssociationInstanceCreate.cshtml", viewModel);
        }


        /// <summary>
        /// Shows the field form for one association definition between two instances, and requires
        /// an authenticated user. A fresh evaluator and UriGenerator are resolved from services,
        /// the definition structure is filtered for impact analysis, and the model receives the ids
        /// and the source's termination name. No existing instance is loaded, because the first
        /// argument to Load is null. The result is a full view, not a partial.
        /// </summary>
        [RequireAuthentication]
        public IActionResult DisplayFieldsAssociation(long metadataInstanceIdFrom, long metadataInstanceIdTo, long associationId)
        {
            IFieldValueEvaluator fve = this.GetService<IFieldValueEvaluator>();
            fve.SetContext(MetadataConsultationModes.Viewing, new UserRights(ActiveUserRightsProvider.GetNavigationRights()), NavigationContextManager.User);
            UriGenerator uriGen = this.GetService<UriGenerator>();
            AssociationInstanceActionViewModel associationInstanceViewModel = new AssociationInstanceActionViewModel(fve, uriGen);

            var associationDefinition = this._associationDefinitionService.GetById(associationId, false, true);

            var structure = this.AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, FieldVisibilityFilter.ImpactAnalysis, CategoryVisibilityFilter.InHierarchy));

            var metadataInstance = this.MetadataInstanceService.GetById(metadataInstanceIdFrom, false, true);
            // Takes the termination name of the first parent-or-source element definition whose
            // type matches the source instance; it is null when none matches.
            associationInstanceViewModel.InitialMetadataLinkTerminationType = associationDefinition.ElementDefinitions.Where(ed => ed.IsParentOrSource && ed.MetadataTypeId == metadataInstance.MetadataTypeId).Select(ed => ed.AssociationLinkTermination.InternalName).FirstOrDefault();
            associationInstanceViewModel.AssociationDefinitionId = associationId;
            // Whether the form offers reference data follows the definition's IsReferenceData
            // flag.
            associationInstanceViewModel.FieldValuesInfos.IsReferenceDataAvailable = associationDefinition.IsReferenceData;
            associationInstanceViewModel.InitialMetadataInstanceId = metadataInstanceIdFrom;
            associationInstanceViewModel.AssociatedMetadataInstanceId = metadataInstanceIdTo;
            associationInstanceViewModel.Load(null, structure, this.TranslationContext, this.UserService, null, this.MetadataInstanceService, this.MetadataUrlProvider, this.UpdateWorkflowService, MetadataConsultationModes.ViewingForImpactAnalysisCurrentMetadata);

            return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceViewModel);
        }


        /// <summary>
        /// Saves the form. Invalid input returns a JSON error. A new association is created from
        /// the two instance ids, and an existing one is reloaded by id. Field values are applied to
        /// the instance, it is saved under the current user, and the client is redirected to the
        /// GET action to receive the JSON summary.
        /// </summary>
        [HttpPost]
        public IActionResult AssociationInstanceAction(AssociationInstanceActionViewModel associationInstanceActionModel)
        {
            // The definition is loaded before the ModelState check, so the form's definition id is
            // resolved even when validation then fails.
            var assocDef = _associationDefinitionService.GetById(associationInstanceActionModel.AssociationDefinitionId.GetValueOrThrow());
            if (!ModelState.IsValid)
                return new JsonResult(new { error = true, messages = new List<String> { UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm") } });

            AssociationInstance assocInstance = null;
            if (associationInstanceActionModel.IsNew)
            {
                // A new link uses the termination of the definition's last element definition.
                AssociationLinkTermination associationLinkTermination = assocDef.ElementDefinitions.Last().AssociationLinkTermination;
                // The associated instance id is passed before the initial one.
                assocInstance = _associationInstanceManagementService.CreateNewAssociation(associationInstanceActionModel.AssociatedMetadataInstanceId, associationInstanceActionModel.InitialMetadataInstanceId, assocDef, associationLinkTermination.Id);
            }
            else
            {
                assocInstance = this.AssociationInstanceService.GetById(associationInstanceActionModel.Id.Value);
            }

            // Field values are written onto the instance's collection before Save, so they are
            // persisted in the same save.
            this.FieldValueOperations(associationInstanceActionModel, assocInstance.AssociationDefinition, assocInstance.FieldValues);


            _associationInstanceManagementService.Save(assocInstance, this.NavigationContextManager.UserId);

            // Redirecting with forEdition false makes the GET action return JSON instead of the
            // edit partial.
            return RedirectToAction("AssociationInstanceAction", new { associationInstanceId = assocInstance.Id, forEdition = false });
        }


        /// <summary>
        /// Requires an antiforgery token. Deletion and its notification come from the base class
        /// helper, and the id is echoed so the client knows which link went away.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AssociationInstanceDelete(long id, long InitialMetadataInstanceId)
        {
            var notification = this.GenericAssociationInstanceDelete(id, InitialMetadataInstanceId, true);
            return new JsonResult(new { notification = notification, id = id });
        }

    }
}
