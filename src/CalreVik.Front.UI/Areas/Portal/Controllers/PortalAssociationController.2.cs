/*
 * Serves the portal pages that show, update and delete one association instance, then return the
 * user to the portal page of the metadata instance the visit started from. The GET action loads
 * the instance with its elements, lets the base class fill the shared view model in read mode, and
 * adds the menu key and the ids of the other elements. The POST action rebuilds the definition
 * structure, re-renders the form when binding or a field value fails, and otherwise saves and
 * redirects with a notification. The initial metadata instance id and the portal breadcrumb travel
 * through every request so each redirect can rebuild that context.
 */
using System.Linq;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Front.UI.Areas.Portal.Models;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Portal.Controllers
{
    /// <summary>
    /// The licence requirement on the class applies to every action below, on top of each action's
    /// own attributes.
    /// </summary>
    [CalreVik.Front.BLL.MVC.RightManagement.LicenceRequirement(LicenceModuleCode.P)]
    [Area("Portal")]
    public class PortalAssociationController : AssociationControllerBase
    {
        /// <summary>
        /// One logger shared by all instances of the controller.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// Used only by the POST action, to load the definition whose structure drives validation,
        /// re-rendering and the update.
        /// </summary>
        private readonly IAssociationDefinitionService _associationDefinitionService;
        
        /// <summary>
        /// Together with the menu service, resolves the menu key set by the GET action; neither is
        /// passed to the base class.
        /// </summary>
        private readonly IMetadataTypeMenuService _metadataTypeMenuService;
        private readonly IMenuService _menuService;
        /// <summary>
        /// Checks submitted values in the POST action and reloads the fields whose values fail, to
        /// get their labels.
        /// </summary>
        private readonly IFieldService _fieldService;
        /// <summary>
        /// Supplies the optional destination metadata id used when redirecting after a delete.
        /// </summary>
        private readonly IPortalMenuService _portalMenuService;
        
        /// <summary>
        /// Most services go to the base class, in the base constructor's own order; five are kept
        /// locally, and the metadata type menu, menu and portal menu services exist only in this
        /// class.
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
            IAssociationDefinitionStructureService associationDefinitionStructureService, IUserService userService, IAssociationInstanceManagementService associationInstanceManagementService, IFieldService fieldService, IPortalMenuService portalMenuService, IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService, IAssociationVisibilityService associationVisibilityService, IAssociationLinkTerminationService associationLinkTerminationService, IFieldRightsService fieldRightsService, FieldValueFactory fieldValueFactory, IRoleService roleService, IDomainService domainService, IAssociationLinkTypeService associationLinkTypeService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService) : base(metadataStructureWithRightsService, metadataInstanceService, associationDefinitionSearchService, metadataTypeService, associationDefinitionService, associationInstanceSearchService, fieldValueEvaluator, userService, associationInstanceService, associationInstanceManagementService, fieldService, associationDefinitionStructureService, metadataFileAttachmentUpdateService, associationVisibilityService, associationLinkTerminationService, fieldRightsService, fieldValueFactory, roleService, domainService, associationLinkTypeService, metadataUrlProvider, updateWorkflowService)
        {
            _associationDefinitionService = associationDefinitionService;
            _metadataTypeMenuService = metadataTypeMenuService;
            _menuService = menuService;
            _fieldService = fieldService;
            _portalMenuService = portalMenuService;
        }
        
        /// <summary>
        /// Shows an association instance in read mode from the portal, as seen from the metadata
        /// instance given in initialMetadataInstanceId.
        /// </summary>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult PortalAssociationInstanceAction(long initialMetadataInstanceId, long associationInstanceId,
            long metadataTypeId, string portalBreadCrumb)
        {
            //initialisation du context pour l'évaluation des valeurs de champs
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            // The evaluator is set to read mode for the current navigation user before it is
            // handed to the view model, so field values are evaluated as a read consultation.
            fieldValueEvaluator.SetContext(MetadataConsultationModes.READ, new(), NavigationContextManager.User);

            Logger.Info($"Trying to get association instance for the association with id : {associationInstanceId} ");
            var urlGenerator = GetService<Front.BLL.MVC.Navigation.UriGenerator>();
            // The area, controller and action labels point back at this action, and action
            // tracking is recorded under the Portal context.
            var associationInstanceActionViewModel = new AssociationInstanceActionViewModel(fieldValueEvaluator, urlGenerator)
            {
                MetadataTypeId = metadataTypeId,
                AreaLabel = "Portal",
                ControllerLabel = "PortalAssociation",
                ActionLabel = "PortalAssociationInstanceAction",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ActiveActionTracking = true,
                ActionTrackingContext = "Portal"
            };
            associationInstanceActionViewModel.PortalBreadCrumb = portalBreadCrumb;
            // The result's InstanceElements are read further down to build the grid selection.
            var associationInstanceWithInstanceElements = AssociationInstanceService.GetById(associationInstanceId, false, true);

            // A missing or soft-deleted instance ends on the error page instead of rendering an
            // empty form.
            if (associationInstanceWithInstanceElements == null || associationInstanceWithInstanceElements.IsDeleted)
                return RedirectToAction("Error", "Errors", new { metaObjectLabel = "" });

            // Passed by ref so the base class can fill the model from the instance, relative to
            // the initial metadata instance and in read mode.
            PrepareModelForDetails(ref associationInstanceActionViewModel,
                associationInstanceWithInstanceElements, initialMetadataInstanceId, MetadataConsultationModes.READ);

            // The menu key follows the menu linked to the metadata type; the POST action uses the
            // Portal menu instead.
            var metadataTypeMenu = _metadataTypeMenuService.GetByMetadataTypeId(metadataTypeId);

            associationInstanceActionViewModel.MenuKey = _menuService.GetById(metadataTypeMenu.MenuId).InternalName;

            // Keeps every element except those whose MetadataId is the initial metadata instance,
            // taking the element Id. For elements (Id 10, MetadataId 5) and (Id 11, MetadataId 7)
            // with an initial instance of 5, the selection becomes "11"; if every element points
            // at the initial instance it is an empty string.
            var elementIdsAsString = associationInstanceWithInstanceElements.InstanceElements
                .Where(x => x.MetadataId != initialMetadataInstanceId).Select(i => i.Id);

            associationInstanceActionViewModel.SelectedMetadataInstancesInGrid = 
                string.Join(",", elementIdsAsString);
            // The view is addressed by full path because it lives in the Common area, not under
            // the Portal area's views.
            return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceActionViewModel);
        }

        /// <summary>
        /// Saves an edited association instance and sends the user back to the portal page of its
        /// initial metadata instance; invalid input re-renders the form instead of saving.
        /// </summary>
        [HttpPost]
        public IActionResult PortalAssociationInstanceAction(
            AssociationInstanceActionViewModel associationInstanceActionViewModel)
        {
            var userNotificationManager = GetService<IUserNotificationManager>();
            
            UserNotification notification;

            // Rights are read once and reused by both re-render paths when the structure is merged
            // with the submitted values.
            var currentNavigationRightsCache = ActiveUserRightsProvider.GetNavigationRights();

            Logger.Info("Association instance creation launched");
            
            // The initial metadata instance's type gives the page's main label, so that instance
            // must exist for the post to proceed.
            var metadataInstanceId = associationInstanceActionViewModel.InitialMetadataInstanceId;
            var metadataType = MetadataInstanceService.GetById(metadataInstanceId).MetadataType;
            // Looks up the Portal menu by internal name and stores that internal name as the menu
            // key.
            associationInstanceActionViewModel.MenuKey = _menuService.GetByInternalName("Portal").InternalName;
            associationInstanceActionViewModel.MainLabel = metadataType.GetLabel();
            // A missing definition id throws here with the given message, before any validation
            // runs.
            var associationDefinition = _associationDefinitionService.GetById(associationInstanceActionViewModel.AssociationDefinitionId.GetValueOrThrow(
                "The value of the association definition:Id was not set to get the structure"));
            // The structure is rebuilt from the stored definition on each post; both re-render
            // paths and the update use it.
            var associationDefinitionWithStructure =
                AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new(associationDefinition, true));

            // Binding errors skip saving: the submitted values are merged into the fresh structure
            // so the user keeps what was typed.
            if (!ModelState.IsValid)
            {
                Logger.Info("Model state is invalid, Merge structures with values and return the view");
                //*** on récupère les infos de Valeurs que l'utilisateur avait saisies et on rafraichie le reste.
                associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(
                    associationDefinitionWithStructure, currentNavigationRightsCache);
                
                return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceActionViewModel);
            }
            
            // A second check after binding: each submitted value is tested against its field, and
            // each failing field is reloaded by id to get its label. A field without an id throws.
            var fieldWithInvalidValue = associationInstanceActionViewModel.GetAllFieldValues()
                .Where(fieldAndValue => !fieldAndValue.IsValueValid(_fieldService))
                .Select(fieldAndValue => _fieldService.GetById(fieldAndValue.Field.Id.GetValueOrThrow())).ToList();

            if (fieldWithInvalidValue.Any())
            {
                // One model error per failing field, keyed by the field's label and worded with
                // the errorFieldIsRequired text around that label.
                foreach (var f in fieldWithInvalidValue)
                {
                    ModelState.AddModelError(f.GetLabel(), UITranslationProvider.GetLabelFormat("UI.AdvancedModule.MetadataInstanceAction","errorFieldIsRequired",f.GetLabel()));
                }

                associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(
                    associationDefinitionWithStructure, currentNavigationRightsCache);
                
                return View("~/Areas/Common/Views/Associations/AssociationInstanceAction.cshtml", associationInstanceActionViewModel);
            }
            
            // Any exception from the update is caught, logged with the instance id and reported
            // through the errorUpdate label, so the redirect below happens in both cases.
            try
            {
                UpdateAssociationAndRefreshPortal(associationInstanceActionViewModel, associationDefinitionWithStructure);
               
                notification = new UserNotification("success", UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "updateSuccessfully"),
                    "");
                userNotificationManager.RegisterNotification(notification);
            }
            catch (System.Exception e)
            {
                Logger.Error(e, $"Error while trying to update the association instance with id : {associationInstanceActionViewModel.Id.Value}");
                notification = new UserNotification("success", UITranslationProvider.GetLabel("UI.AdvancedModule.AssociationInstanceAction", "errorUpdate"), "");
                userNotificationManager.RegisterNotification(notification);
            }

            // Returns to the portal page of the initial metadata instance, keeping the breadcrumb.
            return RedirectToAction(
                "PortalMetadataInstanceAction",
                "PortalMetadata",
                new
                {
                    metadataId = associationInstanceActionViewModel.InitialMetadataInstanceId,
                    portalBreadCrumb = associationInstanceActionViewModel.PortalBreadCrumb
                });
        }
        
        /// <summary>
        /// Deletes an association instance and returns to the portal page of the initial metadata
        /// instance.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult AssociationInstanceDelete(long id, long InitialMetadataInstanceId, string portalBreadCrumb)
        {
            var userNotificationManager = GetService<IUserNotificationManager>();

            // The base class performs the delete and may return no notification; only a non-null
            // one is registered.
            var notification = GenericAssociationInstanceDelete(id, InitialMetadataInstanceId, true);
            
            if(notification != null)
                userNotificationManager.RegisterNotification(notification);
            
            // The initial instance is read after the delete so the portal menu service can name a
            // related metadata id to open on return.
            var initialMetadataInstance = MetadataInstanceService.GetById(InitialMetadataInstanceId);
            var targetMetadataId = _portalMenuService.GetRelatedMetadataIdInPortal(initialMetadataInstance);

            // The two redirects differ only in metadataDestinationId, which is sent only when a
            // related id was found.
            return targetMetadataId.HasValue
                ? RedirectToAction("PortalMetadataInstanceAction", "PortalMetadata",
                    new
                    {
                        metadataId = InitialMetadataInstanceId,
                        metadataDestinationId = targetMetadataId,
                        portalBreadCrumb
                    })
                : RedirectToAction("PortalMetadataInstanceAction", "PortalMetadata",
                    new
                    {
                        metadataId = InitialMetadataInstanceId,
                        portalBreadCrumb
                    });
        }
    }
}
