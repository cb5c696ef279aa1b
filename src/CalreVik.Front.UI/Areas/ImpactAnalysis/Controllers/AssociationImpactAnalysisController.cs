/*
 * Serves the impact-analysis endpoints that list, show, create, edit and delete association
 * instances linking two metadata instances. It relies on helpers inherited from
 * AssociationControllerBase for rights checks, model preparation, field value handling and
 * deletion, and on a links mapping that picks a field value to show on a link. The POST
 * AssociationInstanceAction saves the form and redirects to the GET AssociationInstanceAction with
 * forEdition false, which then returns a JSON summary. A requiredPortalRefresh flag travels
 * through that redirect. It is set when a new self-association uses the definition the portal menu
 * is built from, and deletion reports the same flag from the base deletion result.
 */
using System.Data;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.DAL;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.UI.Areas.Common.Controllers;
using System.Collections.Generic;
using NLog;
using System;
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;

namespace CalreVik.Front.UI.Areas.ImpactAnalysis.Controllers
{
	/// <summary>
	/// Routed under the ImpactAnalysis area. Most dependencies go to the base class; private
	/// references are kept for services called directly here.
	/// </summary>
	[Area("ImpactAnalysis")]
	public class AssociationImpactAnalysisController : AssociationControllerBase
	{
		/// <summary>
		/// Shared across instances; here it only logs the lookup in the GET
		/// AssociationInstanceAction.
		/// </summary>
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
		private readonly IDomainInDomainGroupService _domainInDomainGroupService;
		private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
		private readonly IAssociationDefinitionService _associationDefinitionService;
		private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
		private readonly IMetadataInstanceManagementService _metadataInstanceManagementService;
		/// <summary>
		/// Given to the view model in the GET AssociationInstanceAction; DisplayFieldsAssociation
		/// resolves a separate one through GetService.
		/// </summary>
		private readonly Front.BLL.MVC.Navigation.UriGenerator _uriGenerator;
		private readonly Front.BLL.Authentication.NavigationContext.IActiveUserRightsProvider _userRightsProvider;
		/// <summary>
		/// Computes the fieldValueToDisplay entry of the JSON summary returned after saving.
		/// </summary>
		private readonly IImpactAnalysisLinksMapping _impactAnalysisLinksMapping;

		public AssociationImpactAnalysisController(IDomainInDomainGroupService domainInDomainGroupService, CalreVik.BLL.Services.Associations.DefinitionSearch.IAssociationDefinitionSearchService associationDefinitionSearchService, IAssociationInstanceSearchService associationInstanceSearchService, 
		CalreVik.BLL.Services.Meta.Structure.IMetadataStructureWithRightsService metadataStructureWithRightsService, CalreVik.BLL.Core.Services.Abstractions.IMetadataTypeService metadataTypeService, CalreVik.BLL.Core.Services.Abstractions.IMetadataInstanceService metadataInstanceService, CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationDefinitionService associationDefinitionService, CalreVik.BLL.Services.Associations.AssociationInstanceManagement.IAssociationInstanceManagementService associationInstanceManagementService, CalreVik.BLL.Services.Associations.Structure.IAssociationDefinitionStructureService associationDefinitionStructureService, CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationInstanceService associationInstanceService, CalreVik.BLL.Core.Services.Abstractions.IFieldService fieldService, CalreVik.BLL.Core.Services.Abstractions.IUserService userService, CalreVik.BLL.Core.Factories.Meta.FieldValueFactory fieldValueFactory, CalreVik.BLL.Services.FieldValues.IFieldValueEvaluator fieldValueEvaluator, CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationLinkTerminationService associationLinkTerminationService, CalreVik.BLL.Core.Services.Abstractions.IDomainService domainService, CalreVik.BLL.Services.Associations.Security.IAssociationVisibilityService associationVisibilityService, Front.BLL.FileAttachment.IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService, CalreVik.BLL.Services.Meta.Fields.IFieldRightsService fieldRightsService, CalreVik.BLL.Core.Services.Abstractions.IRoleService roleService, CalreVik.BLL.Core.Services.Abstractions.Associations.IAssociationLinkTypeService associationLinkTypeService, CalreVik.BLL.Services.Meta.MetadataInstances.IMetadataInstanceManagementService metadataInstanceManagementService, Front.BLL.MVC.Navigation.UriGenerator uriGenerator, Front.BLL.Authentication.NavigationContext.IActiveUserRightsProvider userRightsProvider, CalreVik.BLL.Services.NavigationUrl.IMetadataUrlProvider metadataUrlProvider, CalreVik.BLL.Services.Workflows.UpdateWorkflow.IUpdateWorkflowService updateWorkflowService, ILanguageService languageService, IImpactAnalysisLinksMapping impactAnalysisLinksMapping) : base(metadataStructureWithRightsService, metadataInstanceService, associationDefinitionSearchService, metadataTypeService, associationDefinitionService, associationInstanceSearchService, fieldValueEvaluator, userService, associationInstanceService, associationInstanceManagementService, fieldService, associationDefinitionStructureService, metadataFileAttachmentUpdateService, associationVisibilityService, associationLinkTerminationService, fieldRightsService, fieldValueFactory, roleService, domainService, associationLinkTypeService, metadataUrlProvider, updateWorkflowService)
		{
			_domainInDomainGroupService = domainInDomainGroupService;
			_associationInstanceSearchService = associationInstanceSearchService;
			_associationDefinitionService = associationDefinitionService;
			_associationInstanceManagementService = associationInstanceManagementService;
			_metadataInstanceManagementService = metadataInstanceManagementService;
			_uriGenerator = uriGenerator;
			_userRightsProvider = userRightsProvider;
			_impactAnalysisLinksMapping = impactAnalysisLinksMapping;
		}

		/// <summary>
		/// Returns combobox entries for the association definitions that may link the initial
		/// instance to the associated one. Edit rights on both types are checked first. Candidates
		/// come from the initial instance's associated-type model with the target type, and each
		/// one passes through a chain of early continues. These skip definitions already chosen,
		/// terminations other than Neutral, Child or Target, Child links where the target already
		/// has a parent, and definition ids already emitted.
		/// </summary>
		public JsonResult GetAssociationMetadataTypePossible(AssociationInstanceImpactAnalysesViewModel associationInstanceModel)
		{
			List<ComboboxSuggestionImpactAnalysisViewModel> associations = new List<ComboboxSuggestionImpactAnalysisViewModel>();
			// One call loads both instances, and each is then picked out by id, so the returned
			// order does not matter.
			List<MetadataInstance> metaInstances = MetadataInstanceService.GetByIdsFromDataBase(new List<long>() { associationInstanceModel.InitialMetadataInstanceId, associationInstanceModel.AssociatedMetadataInstanceId });
			MetadataInstance metadataInstanceFrom = metaInstances.FirstOrDefault(m => m.Id.Value == associationInstanceModel.InitialMetadataInstanceId);
			MetadataInstance metadataInstanceTo = metaInstances.FirstOrDefault(m => m.Id.Value == associationInstanceModel.AssociatedMetadataInstanceId);
			var navigationRights = ActiveUserRightsProvider.GetNavigationRights();

			// Without edit rights the client receives an empty list, not an error.
			if(!CheckAllowEditionAssociation(metadataInstanceFrom.MetadataType, metadataInstanceTo.MetadataType, navigationRights)) {
				return new JsonResult(associations);
			}

			var associatedMetadataTypesViewModel = InnerLoadAssociatedMetadataTypeModel(metadataInstanceFrom).AssociatedMetadataTypes;
			// Candidates are kept only when their metadata type equals the associated instance's
			// type.
			var associatedMetadataTypesViewModelWithSameMdt = associatedMetadataTypesViewModel.Where(amt => amt.MetadataTypeId == metadataInstanceTo.MetadataTypeId.GetValueOrThrow());

			List<long> associationDefinitionAlreadyAdded = new List<long>();
			foreach(var assoMdtModel in associatedMetadataTypesViewModelWithSameMdt) {
				// Definitions the client already selected are left out; a null list excludes
				// nothing.
				if(associationInstanceModel.AssociationDefinitionIdsAlreadyDefined != null && associationInstanceModel.AssociationDefinitionIdsAlreadyDefined.Contains(assoMdtModel.AssociationDefinitionId)) {
					continue;
				}

				// forceReload is requested so the termination name is read fresh rather than from
				// a cached copy.
				var metaTerm = AssociationLinkTerminationService.GetById(assoMdtModel.AssociationLinkTerminationId, forceReload: true);

				if(metaTerm.InternalName != "Neutral" && metaTerm.InternalName != "Child" && metaTerm.InternalName != "Target") {
					continue;
				}

				AssociationDefinition associationDefinition;
				associationDefinition = _associationDefinitionService.GetById(assoMdtModel.AssociationDefinitionId, forceReload: true);

				// A second parent is never offered: a Child link is dropped when the target
				// already has one under this definition.
				if(metaTerm.InternalName == "Child" && _metadataInstanceManagementService.MetadataAlreadyHasParent(metadataInstanceTo, associationDefinition)) {
					continue;
				}

				var assoDefId = associationDefinition.Id.GetValueOrThrow();
				// Each definition id appears once; for example, two candidates sharing definition
				// 7 yield a single entry.
				if(!associationDefinitionAlreadyAdded.Contains(assoDefId)) {
					associations.Add(new ComboboxSuggestionImpactAnalysisViewModel { Text = associationDefinition.AssociationLinkType.GetLabel(), Value =  assoDefId});
					associationDefinitionAlreadyAdded.Add(assoDefId);
				}
			}
			return new JsonResult(associations);
		}

		/// <summary>
		/// Loads one association instance and prepares its details in the ImpactAnalysis
		/// consultation mode, using the first element's metadata as the current metadata. With
		/// forEdition true, the shared edit partial is returned. Otherwise a JSON summary is
		/// returned, carrying the requiredPortalRefresh value received from the POST redirect.
		/// </summary>
		public IActionResult AssociationInstanceAction(long associationInstanceId, bool forEdition = true, bool requiredPortalRefresh = false)
		{
			// The evaluator's mode and rights are set before the evaluator is passed to the model
			// and used by PrepareModelForDetails and the links mapping.
			FieldValueEvaluator.SetContext(CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ImpactAnalysis, new CalreVik.BLL.Services.Security.UserRights(_userRightsProvider.GetNavigationRights()), NavigationContextManager.User);
			var model = new AssociationInstanceActionViewModel(FieldValueEvaluator, _uriGenerator, ContextAccessor);
			Logger.Info($"Trying to get association instance for the association with id : {associationInstanceId} ");
			var associationImpact = AssociationInstanceService.GetById(associationInstanceId, false, true);

			// A missing instance ends the request with an exception.
			if(associationImpact == null) {
				throw new Exception("The requested association instance " + associationInstanceId + " doesn't exist");
			}

			// The first element's metadata is the current metadata; an empty element list makes
			// this index throw.
			var metadataInstance = associationImpact.InstanceElements[0].Metadata;
			PrepareModelForDetails(ref model, associationImpact, metadataInstance.Id.GetValueOrThrow(), CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ImpactAnalysis);
			model.ForImpactAnalysis = true;

			var association = _associationDefinitionService.GetById(associationImpact.AssociationDefinitionId.GetValueOrThrow(), forceReload: true);
			// The edit branch returns before any reference-data lookups or the mapping call are
			// made.
			if(forEdition) {
				return PartialView("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", model);
			}

			bool metadataReferenceDataIsAvailable = model.FieldValuesInfos.IsReferenceDataAvailable;
			// Null when no metadata in this association is tagged as reference data.
			var metadataTaggedAsReferenceDataId = _associationInstanceManagementService.GetMetadataTaggedAsReferenceData(associationImpact);
			var hasMetadataDataReference = metadataTaggedAsReferenceDataId.HasValue;
			// The tag prefixes the id with "M", so 42 gives "M42"; with no tagged metadata it is
			// an empty string.
			string metadataTypeDataReference = hasMetadataDataReference ? "M" + metadataTaggedAsReferenceDataId : "";
			// The active language is passed along with the default language id, which the mapping
			// can use when the active one does not apply.
			var fieldValueToDisplay = _impactAnalysisLinksMapping.GetFieldValueToDisplay(associationImpact, FieldValueEvaluator, NavigationContextManager.ActiveLanguage, LanguageService.GetDefaultLanguageId());
			return new JsonResult(new
			{
				id = associationImpact.Id,
				initialMetadataInstanceId = model.InitialMetadataInstanceId,
				associatedMetadataInstanceId = model.AssociatedMetadataInstanceId,
				regroupInImpactAnalysis = association.RegroupInImpactAnalysis,
				metadataReferenceDataIsAvailable = metadataReferenceDataIsAvailable,
				metadataTaggedAsReferenceData = hasMetadataDataReference,
				associationLabel = association.AssociationLinkType.GetLabel(),
				associationInternalName = association.AssociationLinkType.InternalName,
				hrefMetadataTaggedAsReferenceData = metadataTypeDataReference,
				fieldValueToDisplay = fieldValueToDisplay,
				requiredPortalRefresh = requiredPortalRefresh
			});
		}

		/// <summary>
		/// Renders the creation partial. Already used definitions come from instances that appear
		/// both with the source as Parent, Source or Neutral and with the target as Child, Target
		/// or Neutral. The model also learns whether the target's domain is reachable from the
		/// source's domain through domain groups.
		/// </summary>
		public IActionResult AssociationInstanceCreate(long metadataInstanceFromId, long metadataInstanceToId)
		{
			var metadataInstanceFrom = MetadataInstanceService.GetById(metadataInstanceFromId, forceReload: true);
			var metadataInstanceTo = MetadataInstanceService.GetById(metadataInstanceToId, forceReload: true);

			var associationsForMetadataFrom = _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminationNames(new List<long>() { metadataInstanceFromId }, new List<string>() { "Parent", "Source", "Neutral" });
			var associationCreatedForMetadataFrom = associationsForMetadataFrom.Select(a => a.Id.Value).ToList();
			var associationCreatedForMetadataTo = _associationInstanceSearchService.GetAssociationsFromMetadataAndLinkTerminationNames(new List<long>() { metadataInstanceToId }, new List<string>() { "Child", "Target", "Neutral" }).Select(a => a.Id.Value).ToList();
			// Example: source instances {1, 2, 3} and target instances {2, 5} intersect to {2}, so
			// only instance 2 joins this exact pair.
			var associationInstanceIdsIntersect = associationCreatedForMetadataFrom.Intersect(associationCreatedForMetadataTo).ToList();
			// The definition ids of the shared instances are read from the source-side list.
			List<long> associationsAlreadyUsed = associationsForMetadataFrom.Where(a => associationInstanceIdsIntersect.Contains(a.Id.Value)).Select(a => a.AssociationDefinitionId.Value).ToList();

			var allDomainIdsAcrossDomainConnected = _domainInDomainGroupService.GetAllDomainsAcrossDomainGroups(metadataInstanceFrom.GetDomainId().Value);
			var domainIdMetadataTo = metadataInstanceTo.GetDomainId().Value;
			// True when the target's domain is one of the domains connected to the source's domain
			// across domain groups.
			var metadatasBelongsToDomainGroups = allDomainIdsAcrossDomainConnected.Contains(domainIdMetadataTo);

			var model = new AssociationInstanceImpactAnalysesViewModel(ContextAccessor);
			model.Load(metadataInstanceFrom, metadataInstanceTo, associationsAlreadyUsed, metadatasBelongsToDomainGroups);
			model.ConsultationMode = CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ImpactAnalysis;
			return PartialView("~/Areas/ImpactAnalysis/Views/ImpactAnalysis/_AssociationInstanceCreate.cshtml", model);
		}

		/// <summary>
		/// Shows the field form for one association definition between two instances, and requires
		/// an authenticated user. A fresh evaluator and UriGenerator are resolved, the structure
		/// shows only visible fields and categories, and the model receives the two ids and the
		/// source's termination name. It is loaded with no existing instance, so the first argument
		/// is null.
		/// </summary>
		[RequireAuthentication]
		public IActionResult DisplayFieldsAssociation(long metadataInstanceIdFrom, long metadataInstanceIdTo, long associationId)
		{
			var fieldValueEvaluator = GetService<CalreVik.BLL.Services.FieldValues.IFieldValueEvaluator>();
			fieldValueEvaluator.SetContext(CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ImpactAnalysis, new CalreVik.BLL.Services.Security.UserRights(ActiveUserRightsProvider.GetNavigationRights()), NavigationContextManager.User);
			var uriGenerator = GetService<Front.BLL.MVC.Navigation.UriGenerator>();
			var model = new AssociationInstanceActionViewModel(fieldValueEvaluator, uriGenerator, ContextAccessor);

			var association = _associationDefinitionService.GetById(associationId, forceReload: true);
			var associationStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(association, true,
				CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.ShowOnlyVisible, CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.ShowOnlyVisible));
			var metadataInstance = MetadataInstanceService.GetById(metadataInstanceIdFrom, forceReload: true);
			// Takes the termination name of the first parent-or-source element definition matching
			// the source's type; it is null if none matches.
			model.InitialMetadataLinkTerminationType = association.ElementDefinitions.Where(ed => ed.IsParentOrSource && ed.MetadataTypeId == metadataInstance.MetadataTypeId).Select(ed => ed.AssociationLinkTermination.InternalName).FirstOrDefault();
			model.AssociationDefinitionId = associationId;
			// The reference-data option follows the definition's IsReferenceData flag.
			model.FieldValuesInfos.IsReferenceDataAvailable = association.IsReferenceData;
			model.InitialMetadataInstanceId = metadataInstanceIdFrom;
			model.AssociatedMetadataInstanceId = metadataInstanceIdTo;
			model.Load(null, associationStructure, TranslationContext, UserService, null, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.ImpactAnalysis, null, null, false);

			return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", model);
		}

		/// <summary>
		/// Saves the form. Invalid input returns JSON with invalidForm and a translated message.
		/// New links are created from the two ids, and existing ones are reloaded. Field values are
		/// applied, the instance is saved under the current user, and the client is redirected to
		/// the GET action with forEdition false and the portal refresh flag.
		/// </summary>
		[HttpPost]
		public IActionResult AssociationInstanceAction(AssociationInstanceActionViewModel associationInstanceActionModel)
		{
			// The definition is resolved before validation, so its id is read even when the form
			// is invalid.
			var associationDefinition = _associationDefinitionService.GetById(associationInstanceActionModel.AssociationDefinitionId.GetValueOrThrow(), forceReload: true);

			if(!this.ModelState.IsValid) {
				return new JsonResult(new
				{
					invalidForm = true,
					notifications = new List<string>() { UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm")}
				});
			}

			// Stays false for edits of existing links and for new links that are not
			// self-associations.
			var requiredPortalRefresh = false;
			AssociationInstance association = null;

			if(associationInstanceActionModel.IsNew) {
				// A new link takes the termination of the definition's last element definition;
				// the associated id is passed before the initial id.
				var associationLinkTermination = associationDefinition.ElementDefinitions.Last().AssociationLinkTermination;
				association = _associationInstanceManagementService.CreateNewAssociation(associationInstanceActionModel.AssociatedMetadataInstanceId, associationInstanceActionModel.InitialMetadataInstanceId, associationDefinition, associationLinkTermination.Id);

				// Self-associations can drive the portal menu. The flag is true only when the
				// menu's auto-association for this type exists and has this definition's id; a
				// null result gives false.
				if(associationDefinition.IsSelfAssociation) {
					var metadataType = associationDefinition.ElementDefinitions.First().MetadataType;
					var autoAssoDefinitionUsedForPortalMenuBefore = PortalMenuCalculationService.GetAutoAssociationUsedForPortalMenu(metadataType);
					requiredPortalRefresh = autoAssoDefinitionUsedForPortalMenuBefore != null && autoAssoDefinitionUsedForPortalMenuBefore.Id == associationDefinition.Id;
				}
			}
			else {
				association = AssociationInstanceService.GetById(associationInstanceActionModel.Id.Value, forceReload: true);
			}
			// IsNew is passed so field handling can tell a fresh instance from an existing one;
			// values are set before Save persists them.
			FieldValueOperations(associationInstanceActionModel, association.AssociationDefinition, association.FieldValues, associationInstanceActionModel.IsNew);
			_associationInstanceManagementService.Save(association, NavigationContextManager.UserId);
			// The flag is carried as a route value, so the GET action can echo it in its JSON.
			return RedirectToAction("AssociationInstanceAction", new { associationInstanceId = association.Id, forEdition = false, requiredPortalRefresh });
		}

		/// <summary>
		/// Requires an antiforgery token and deletes one instance through the base batch helper.
		/// </summary>
		[HttpPost]
		[ValidateAntiForgeryToken]
		public IActionResult AssociationInstanceDelete(long id)
		{
			var deletionResult = GenericAssociationInstancesDelete(new List<long>() { id }, true);
			// Only one id is deleted, so the first notification is the one returned; an empty
			// notification list would make First throw.
			var notification = deletionResult.Notifications.First();
			return new JsonResult(new
			{
				Notification = notification,
				associationInstanceId = id,
				requiredPortalRefresh = deletionResult.RequiredPortalRefresh
			});
		}
	}
}
