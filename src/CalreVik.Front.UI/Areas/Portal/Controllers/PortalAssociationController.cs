/*
 * Serves the portal pages for one association (a link between entries): the GET action shows a
 * link, the POST action validates and saves edits to it, and the delete action removes it and
 * returns to the entry it was opened from. All three actions carry the origin entry id and a
 * portal breadcrumb so the user can be sent back to that entry's portal page. The base controller
 * supplies the shared steps: building the details model, the deletion and the update. In the POST
 * action the definition structure is built before any validation, because both the failure views
 * and the update need it.
 */
using CalreVik.Contracts.Constants.Licences;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Framework.Extensions;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.BLL.Services.NavigationUrl;

namespace CalreVik.Front.UI.Areas.Portal.Controllers
{
    /// <summary>
    /// The routes sit under the Portal area, and the licence attribute requires module P for the
    /// controller.
    /// </summary>
    [Area("Portal")]
    [LicenceRequirement(LicenceModuleCode.P)]
    public class PortalAssociationController : AssociationControllerBase
    {
        /// <summary>
        /// One logger shared by all requests to this controller. It records the requested link id,
        /// the start of a save and update failures.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only the services these actions call directly are kept here. The base class gets its own
        /// copies of the shared ones through the constructor chain.
        /// </summary>
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IMetadataTypeMenuService _metadataTypeMenuService;
        private readonly IMenuService _menuService;
        private readonly IFieldService _fieldService;
        private readonly IPortalMenuService _portalMenuService;

        /// <summary>
        /// Of the injected services, the type menu, menu and portal menu services are kept only
        /// here and are not forwarded to the base constructor.
        /// </summary>
        public PortalAssociationController(
            IMetadataStructureWithRightsService metadataStructureWithRightsService,
            IMetadataInstanceService metadataInstanceService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IMetadataTypeService metadataTypeService,
            IAssociationDefinitionService associationDefinitionService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IFieldValueEvaluator fieldValueEvaluator,
            IAssociationInstanceService associationInstanceService,
            IMetadataTypeMenuService metadataTypeMenuService,
            IMenuService menuService,
            IAssociationDefinitionStructureService associationDefinitionStructureService,
            IUserService userService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            IFieldService fieldService,
            IPortalMenuService portalMenuService,
            IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService,
            IAssociationVisibilityService associationVisibilityService,
            IAssociationLinkTerminationService associationLinkTerminationService,
            IFieldRightsService fieldRightsService,
            FieldValueFactory fieldValueFactory,
            IRoleService roleService,
            IDomainService domainService,
            IAssociationLinkTypeService associationLinkTypeService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService
        ) : base(metadataStructureWithRightsService, metadataInstanceService, associationDefinitionSearchService, metadataTypeService, associationDefinitionService, associationInstanceSearchService, fieldValueEvaluator, userService, associationInstanceService, associationInstanceManagementService, fieldService, associationDefinitionStructureService, metadataFileAttachmentUpdateService, associationVisibilityService, associationLinkTerminationService, fieldRightsService, fieldValueFactory, roleService, domainService, associationLinkTypeService, metadataUrlProvider, updateWorkflowService)
        {
            _associationDefinitionService = associationDefinitionService;
            _metadataTypeMenuService = metadataTypeMenuService;
            _menuService = menuService;
            _fieldService = fieldService;
            _portalMenuService = portalMenuService;
        }

        /// <summary>
        /// Shows one link in Portal consultation mode, with the other ends of the link preselected
        /// in the grid.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult PortalAssociationInstanceAction(long initialMetadataInstanceId, long associationInstanceId, long metadataTypeId, string portalBreadCrumb)
        {
            // The evaluator is resolved for this request and its context is set before the view
            // model is created, because the model receives this evaluator in its constructor.
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(), NavigationContextManager.User);

            Logger.Info($"Trying to get association instance for the association with id : {associationInstanceId} ");

            var uriGenerator = GetService<UriGenerator>();

            // The action label comes from nameof, so it stays right if the method is renamed.
            var vm = new AssociationInstanceActionViewModel(fieldValueEvaluator, uriGenerator, ContextAccessor)
            {
                MetadataTypeId = metadataTypeId,
                AreaLabel = "Portal",
                ControllerLabel = "PortalAssociation",
                ActionLabel = nameof(PortalAssociationInstanceAction),
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Portal"
            };
            vm.PortalBreadCrumb = portalBreadCrumb;

            // A link that is missing or flagged as deleted sends the user to the error page
            // instead of an empty form.
            AssociationInstance associationInstance = AssociationInstanceService.GetById(associationInstanceId, false, true);
            if (associationInstance == null
                || associationInstance.IsDeleted)
            {
                return RedirectToAction("Error", "Errors", new { returnOn404 = "" });
            }

            // The model is filled by reference from the loaded link. This has to come after the
            // null check, because it reads the instance.
            PrepareModelForDetails(ref vm, associationInstance, initialMetadataInstanceId, MetadataConsultationModes.Portal);

            // If this lookup returns null, reading MenuId throws. There is no fallback menu key.
            var metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataTypeId);
            vm.MenuKey = _menuService.GetById(metadataTypeMenu.MenuId).InternalName;

            // Take even the deleted instance elements into account
            var elements = associationInstance.InstanceElements.Where(x => x.MetadataId != initialMetadataInstanceId).Select(i => i.MetadataId);
            // The ids here are metadata ids, joined with commas. For example, origin 7 with
            // elements 7, 12 and 15 gives "12,15". When the origin is the only element, the result
            // is an empty string.
            vm.SelectedMetadataInstancesInGrid = string.Join(",", elements);

            return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", vm);
        }

        /// <summary>
        /// Saves edits to a link. A validation failure returns the same view with the user's
        /// values, and any other outcome redirects to the origin entry.
        /// </summary>
        [HttpPost]
        public IActionResult PortalAssociationInstanceAction(AssociationInstanceActionViewModel associationInstanceActionViewModel)
        {
            var notificationsManager = this.GetService<IUserNotificationManager>();
            // The rights are read once and reused by both merge calls below.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();

            Logger.Info("Association instance creation launched");

            // GET Side per say

            long metadataInstanceId = associationInstanceActionViewModel.InitialMetadataInstanceId;
            // The origin entry is loaded only for its type label. This happens before validation,
            // so the heading is set even when the form comes back.
            var metadataInstanceMetadataType = MetadataInstanceService
                .GetById(metadataInstanceId)
                .MetadataType;

            associationInstanceActionViewModel.MenuKey = _menuService.GetByInternalName("Portal").InternalName;
            associationInstanceActionViewModel.MainLabel = metadataInstanceMetadataType.GetLabel();

            // A missing definition id throws here, before any validation, so such a post never
            // reaches the form errors.
            var associationDefinition = _associationDefinitionService.GetById(
                associationInstanceActionViewModel.AssociationDefinitionId.GetValueOrThrow("The value of the association definition:Id was not set to get the structure")
            );
            // The structure keeps only fields and categories that are both visible and not
            // deleted. The two flags of each filter are combined with a bitwise OR.
            var structure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(
                new AssociationDefinitionStructureParameters(associationDefinition, true,
                    fieldVisibilityFilter: FieldVisibilityFilter.ShowOnlyVisible | FieldVisibilityFilter.ShowOnlyNotDeleted,
                    categoryVisibilityFilter: CategoryVisibilityFilter.ShowOnlyVisible | CategoryVisibilityFilter.ShowOnlyNotDeleted
                ));


            // POST side
            if (!ModelState.IsValid)
            {
                Logger.Info("Model state is invalid, Merge structures with values and return the view");
                // The structure is merged with the values the user posted, so the form comes back
                // without losing input.
                associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(structure, navigationRights, null);
                return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceActionViewModel);
            }

            // This second check runs per field after model binding succeeds. Each failing field is
            // loaded again through the field service so its label can be used.
            List<Field> fieldNotValidated = associationInstanceActionViewModel
                .GetAllFieldValues()
                .Where(fieldAndValue => !fieldAndValue.IsValueValid(_fieldService))
                .Select(fieldAndValue => _fieldService.GetById(fieldAndValue.Field.Id.GetValueOrThrow()))
                .ToList();

            if (fieldNotValidated.Any())
            {
                foreach (Field field in fieldNotValidated)
                {
                    // The error key is the field's label, so the message is attached under that
                    // label.
                    ModelState.AddModelError(field.GetLabel(), UITranslationProvider.GetLabelFormat("UI.AdvancedModule.MetadataInstanceAction", "errorFieldIsRequired", field.GetLabel()));
                }

                associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(structure, navigationRights, null);

                return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceActionViewModel);
            }

            // The update runs inside the try block. Any exception is logged and becomes a
            // notification, and the redirect below still happens.
            UserNotification notification;
            try
            {
                UpdateAssociation(associationInstanceActionViewModel, structure);
                notification = new UserNotification("success", UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "updateSuccessfully"), "");
                notificationsManager.RegisterNotification(notification);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error while trying to update the association instance with id : {associationInstanceActionViewModel.Id.Value}");
                notification = new UserNotification("success", UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "errorUpdate"), "");
                notificationsManager.RegisterNotification(notification);
            }


            // Both the success path and the failure path end here, back on the origin entry's
            // portal page with the same breadcrumb.
            return RedirectToAction("PortalMetadataInstanceAction", "PortalMetadata", new
            {
                initialMetadataInstanceId = associationInstanceActionViewModel.InitialMetadataInstanceId,
                portalBreadCrumb = associationInstanceActionViewModel.PortalBreadCrumb
            });

        }

        /// <summary>
        /// Deletes one link and then returns to the origin entry, with a related portal entry added
        /// when one is found.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AssociationInstanceDelete(long id, long initialMetadataInstanceId, string portalBreadCrumb)
        {
            var notificationsManager = this.GetService<IUserNotificationManager>();

            // Only one element right now, but if needed it'll be easier to handle this way
            List<long> elementsToDeleteIds = new()
            {
                id
            };

            // The bulk delete gets a one-item list. Only the first notification it returns is
            // registered. A null or empty list registers nothing.
            var operationResult = GenericAssociationInstancesDelete(elementsToDeleteIds, false);
            if (operationResult.Notifications != null
                && operationResult.Notifications.Count > 0)
            {
                notificationsManager.RegisterNotification(operationResult.Notifications.First());
            }

            // The origin entry is read after the delete, so that the portal menu can be asked
            // whether it has a related entry.
            MetadataInstance initialMetadataInstance = MetadataInstanceService.GetById(initialMetadataInstanceId);
            long? data = _portalMenuService.GetRelatedMetadataIdInPortal(initialMetadataInstance);

            // When a related id is found it is added as metadataId. Otherwise the redirect carries
            // only the origin id and the breadcrumb.
            if (data.HasValue)
            {
                return RedirectToAction("PortalMetadataInstanceAction", "PortalMetadata", new
                {
                    initialMetadataInstanceId = initialMetadataInstanceId,
                    metadataId = data,
                    portalBreadCrumb = portalBreadCrumb
                });
            }

            return RedirectToAction("PortalMetadataInstanceAction", "PortalMetadata", new
            {
                initialMetadataInstanceId = initialMetadataInstanceId,
                portalBreadCrumb = portalBreadCrumb
            });
        }
    }
}
