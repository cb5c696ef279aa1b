/*
 * Builds the view models for the associations linked to a metadata instance, and updates, deletes
 * and shows association instances for the controllers that derive from it.
 * InnerLoadAssociatedMetadataTypeModel walks the association definitions related to the instance's
 * type and keeps only those whose other-side types the user may read. It builds one entry per
 * element definition, with rights flags and visible fields, and merges element ids for definitions
 * of the "Neutral" link type. Every rights check reads the navigation rights cache from
 * ActiveUserRightsProvider and the selected roles from NavigationContextManager. Posted values
 * pass through FieldValueOperations into the instance's field value collection; the management
 * service then saves the instance and the model is reloaded from it.
 */
using CalreVik.BLL.Core.Collections.Extends;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;
using CalreVik.BLL.Services.Associations.Security;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    public class AssociationControllerBase : EntityWithFieldValueController
    {
        protected readonly IMetadataStructureWithRightsService MetadataStructureWithRightsService;
        protected readonly IMetadataInstanceService MetadataInstanceService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;
        protected readonly IFieldValueEvaluator FieldValueEvaluator;
        protected readonly IUserService UserService;
        protected readonly IAssociationInstanceService AssociationInstanceService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        protected readonly IAssociationDefinitionStructureService AssociationDefinitionStructureService;
        protected readonly IAssociationVisibilityService AssociationVisibilityService;
        protected readonly IAssociationLinkTerminationService AssociationLinkTerminationService;
        protected readonly IFieldRightsService FieldRightsService;
        private readonly FieldValueFactory _fieldValueFactory;
        protected readonly IDataTypeConversionManager DataTypeConversionManager;
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        protected readonly IMetadataUrlProvider MetadataUrlProvider;
        protected readonly IUpdateWorkflowService UpdateWorkflowService;
        private readonly IMetadataFileAttachmentUpdateService _metadataFileAttachmentUpdateService;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public AssociationControllerBase(
            IMetadataStructureWithRightsService metadataStructureWithRightsService,
            IMetadataInstanceService metadataInstanceService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IMetadataTypeService metadataTypeService,
            IAssociationDefinitionService associationDefinitionService,
            IAssociationInstanceSearchService associationInstanceSearchService,
            IFieldValueEvaluator fieldValueEvaluator,
            IUserService userService,
            IAssociationInstanceService associationInstanceService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            IFieldService fieldService,
            IAssociationDefinitionStructureService associationDefinitionStructureService,
            IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService,
            IAssociationVisibilityService associationVisibilityService,
            IAssociationLinkTerminationService associationLinkTerminationService,
            IFieldRightsService fieldRightsService,
            FieldValueFactory fieldValueFactory,
            IRoleService roleService,
            IDomainService domainService,
            IAssociationLinkTypeService associationLinkTypeService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService)
            : base(fieldValueFactory)
        {
            if (fieldValueEvaluator == null)
                throw new ArgumentNullException(nameof(fieldValueEvaluator));

            // Each required service throws ArgumentNullException here, so a container that is set
            // up wrongly fails when the controller is built rather than partway through a request.
            MetadataStructureWithRightsService = metadataStructureWithRightsService ?? throw new ArgumentNullException(nameof(metadataStructureWithRightsService));
            MetadataInstanceService = metadataInstanceService ?? throw new ArgumentNullException(nameof(metadataInstanceService));
            _associationDefinitionSearchService = associationDefinitionSearchService ?? throw new ArgumentNullException(nameof(associationDefinitionSearchService));
            _metadataTypeService = metadataTypeService ?? throw new ArgumentNullException(nameof(metadataTypeService));
            _associationDefinitionService = associationDefinitionService ?? throw new ArgumentNullException(nameof(associationDefinitionService));
            _associationInstanceSearchService = associationInstanceSearchService ?? throw new ArgumentNullException(nameof(associationInstanceSearchService));
            FieldValueEvaluator = fieldValueEvaluator ?? throw new ArgumentNullException(nameof(fieldValueEvaluator));
            UserService = userService ?? throw new ArgumentNullException(nameof(userService));
            AssociationInstanceService = associationInstanceService ?? throw new ArgumentNullException(nameof(associationInstanceService));
            _associationInstanceManagementService = associationInstanceManagementService ?? throw new ArgumentNullException(nameof(associationInstanceManagementService));
            AssociationDefinitionStructureService = associationDefinitionStructureService ?? throw new ArgumentNullException(nameof(associationDefinitionStructureService));
            AssociationVisibilityService = associationVisibilityService ?? throw new ArgumentNullException(nameof(associationVisibilityService));
            AssociationLinkTerminationService = associationLinkTerminationService ?? throw new ArgumentNullException(nameof(associationLinkTerminationService));
            FieldRightsService = fieldRightsService ?? throw new ArgumentNullException(nameof(fieldRightsService));
            _fieldValueFactory = fieldValueFactory ?? throw new ArgumentNullException(nameof(fieldValueFactory));
            // Not injected: every controller instance builds its own conversion manager.
            DataTypeConversionManager = new DataTypeConversionManager();
            // These four services are stored without a null check. A null here only surfaces when
            // a method that uses one of them runs: InnerLoadAssociatedMetadataTypeModel, the model
            // loads, or DownloadAttachedFile.
            _associationLinkTypeService = associationLinkTypeService;
            MetadataUrlProvider = metadataUrlProvider;
            UpdateWorkflowService = updateWorkflowService;
            _metadataFileAttachmentUpdateService = metadataFileAttachmentUpdateService;
        }

        /// <summary>
        /// Returns one AssociatedMetadataTypeViewModel per element definition that the user may
        /// see, each with creation and deletion flags and a merged field list: the other type's
        /// visible fields followed by the association's own fields. familyFilterId limits entries
        /// to types of one metadata family. A null instance throws ArgumentNullException.
        /// </summary>
        protected AssociatedMetadataTypeListViewModel InnerLoadAssociatedMetadataTypeModel(MetadataInstance metadataInstance, long? familyFilterId = null, bool readOnly = false)
        {
            if (metadataInstance == null)
            {
                Logger.Error($"metadata with id {metadataInstance?.Id} is not found in database");
                throw new ArgumentNullException(nameof(metadataInstance));
            }

            // The instance must carry a metadata type id; every later comparison and lookup is
            // keyed on it.
            var metadataTypeId = metadataInstance.MetadataTypeId.GetValueOrThrow();

            Logger.Trace("Executing GetAssociatedMetadataType with MetadataInstanceId : " + metadataInstance.Id + " , MetadataTypeId : " + metadataTypeId);
            var associatedMetadataType = _metadataTypeService.GetById(metadataTypeId, false, false);
            var model = new AssociatedMetadataTypeListViewModel
            {
                MetadataTypeId = metadataTypeId,
                MetadataInstanceId = metadataInstance.Id!.Value,
                MetadataIsDeleted = metadataInstance.IsDeleted
            };

            var rights = ActiveUserRightsProvider.GetNavigationRights();
            var accessibleDomainsAcrossDomainGroup = rights.AllDomainsAcrossDomainGroups;
            // Lazy set of type ids that have a read right in any accessible domain, for any role.
            // UserCanReadAssociation later narrows this to the selected roles.
            var allowedMetadataTypes = rights.AllUserDomainRoleMetadataRights
                .Where(drmr => accessibleDomainsAcrossDomainGroup.Contains(drmr.DomainId!.Value) && drmr.AllowRead)
                .Select(drmr => drmr.MetadataTypeId)
                .Distinct();

            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            var activeRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            var accessibleDomainIds = rights.AllDomainsAcrossDomainGroups;

            // Fetched once. Only definitions with this link type get their element definitions
            // merged into a single entry.
            var linkType = _associationLinkTypeService.GetByName("Neutral");

            var associationDefinitions = _associationDefinitionSearchService.FindAssociationDefinitionsRelatedTo(associatedMetadataType, true, true, true);

            foreach (var associationDefinition in associationDefinitions)
            {
                var elementDefinitions = new List<AssociationElementDefinition>();

                // A self-association, such as one whose every element definition is of the
                // instance's own type, keeps all its elements; removing the own type would leave
                // nothing to show. Any other definition keeps only the elements on the other side.
                if (associationDefinition.ElementDefinitions.All(aed => aed.MetadataTypeId == metadataTypeId))
                {
                    elementDefinitions = associationDefinition.ElementDefinitions;
                }
                else
                {
                    elementDefinitions = associationDefinition.ElementDefinitions.FindOtherMetadataTypes(associatedMetadataType).ToList();
                }

                // All or nothing: if any remaining element type is not readable, the whole
                // definition is left out.
                if (elementDefinitions.All(x => allowedMetadataTypes.Contains(x.MetadataTypeId!.Value)))
                {
                    foreach (var elementDefinition in elementDefinitions)
                    {
                        // With a family filter, elements whose type belongs to another family are
                        // skipped. Without one, every element goes on.
                        if (familyFilterId.HasValue && elementDefinition.MetadataType.MetadataCategory.MetadataFamilyId != familyFilterId)
                            continue;

                        var metadataType = elementDefinition.MetadataType;
                        // A stricter read check than allowedMetadataTypes: the matching right must
                        // also belong to one of the selected roles.
                        if (!UserCanReadAssociation(metadataType, rights))
                            continue;

                        // Looks up an entry already built for the same association definition.
                        // FirstOrDefault takes the first one if several exist.
                        var associatedMetadataTypeViewModel = model.AssociatedMetadataTypes.FirstOrDefault(a => a.AssociationDefinitionId == elementDefinition.AssociationDefinitionId);

                        // Example: a Neutral definition with id 7 has element definitions A and B.
                        // A creates the entry for id 7. B finds that entry, adds its id and
                        // continues, so one row covers both ends. A definition of any other link
                        // type always gets a new entry per element, even when the id repeats.
                        if (associatedMetadataTypeViewModel == null
                            || (associationDefinition.AssociationLinkTypeId != linkType.Id))
                        {
                            associatedMetadataTypeViewModel = new AssociatedMetadataTypeViewModel
                            {
                                AssociationDefinitionId = associationDefinition.Id.GetValueOrThrow()
                            };
                        }
                        else
                        {
                            associatedMetadataTypeViewModel.AssociationElementDefinitionIds.Add(elementDefinition.Id.GetValueOrThrow());
                            continue;
                        }

                        var linkTermination = elementDefinition.AssociationLinkTermination;
                        // Only the "Parent" termination marks the entry as a parent and checks
                        // whether this instance already has a parent through this definition.
                        if (elementDefinition.AssociationLinkTermination.InternalName == "Parent")
                        {
                            associatedMetadataTypeViewModel.IsParent = true;
                            associatedMetadataTypeViewModel.ParentAlreadyExist = ParentAlreadyExists(linkTermination, metadataInstance.Id.Value, associationDefinition);
                        }

                        associatedMetadataTypeViewModel.MetadataTypeId = elementDefinition.MetadataTypeId.GetValueOrThrow();
                        // The label reads "type label (termination label)", so two ends of the
                        // same type stay apart in the list.
                        associatedMetadataTypeViewModel.AssociationInstanceLabelName = metadataType.GetLabel() + " (" + linkTermination.GetLabel() + ")";
                        associatedMetadataTypeViewModel.AssociationLinkTerminationId = linkTermination.Id.GetValueOrThrow();
                        associatedMetadataTypeViewModel.AssociationElementDefinitionIds.Add(elementDefinition.Id.GetValueOrThrow());

                        // Creation and deletion are allowed when a right on either the instance's
                        // type or the other type passes the check.
                        associatedMetadataTypeViewModel.AllowCreation = CheckAllowEditionAssociation(metadataInstance.MetadataType, metadataType, rights);

                        associatedMetadataTypeViewModel.AllowDeletion = CheckAllowDeletionAssociation(metadataInstance.MetadataType, metadataType, rights);

                        // Fields of the other metadata type, after category rights and
                        // reference-field rights are applied.
                        var associatedMetadataTypeFields = GetVisibleFieldsForMetadataType(metadataType, selectedRoleIds, rights, accessibleDomainIds);
                        associatedMetadataTypeViewModel.Fields = associatedMetadataTypeFields.Select(f =>
                        {
                            var fieldViewModel = new FieldGridViewModel();
                            fieldViewModel.Load(f);
                            return fieldViewModel;
                        }).ToList();

                        // The same visibility filters as for the metadata type: only visible,
                        // non-deleted fields in visible, non-internal categories.
                        var parameters = new AssociationDefinitionStructureParameters(associationDefinition, loadFieldDetails: true, FieldVisibilityFilter.ShowOnlyVisible | FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.HideInternal | CategoryVisibilityFilter.ShowOnlyVisible);

                        var itemFieldsStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(parameters);

                        var masterFields = itemFieldsStructure.AllFields().Select(f =>
                        {
                            var fieldViewModel = new FieldGridViewModel();
                            fieldViewModel.Load(f);
                            return fieldViewModel;
                        }).ToList();
                        // The association's own fields go after the metadata type's fields in the
                        // same list.
                        associatedMetadataTypeViewModel.Fields.AddRange(masterFields);

                        model.AssociatedMetadataTypes.Add(associatedMetadataTypeViewModel);
                    }

                    // Runs after every accepted definition and sorts by link termination id.
                    // OrderBy is stable, so entries with the same termination keep the order they
                    // were added in.
                    model.AssociatedMetadataTypes = model.AssociatedMetadataTypes.OrderBy(l => l.AssociationLinkTerminationId).ToList();
                }
            }

            return model;
        }

        /// <summary>
        /// Returns the fields of a type that the user may read. A null type gives an empty list.
        /// Category rights use the active roles for the current domain; selectedRoleIds and
        /// accessibleDomainIds are used only for reference-field filtering.
        /// </summary>
        protected List<Field> GetVisibleFieldsForMetadataType(MetadataType associatedMetadataType, List<long> selectedRoleIds, INavigationRightsCache navigationRights, List<long> accessibleDomainIds)
        {
            if (associatedMetadataType == null)
            {
                return new List<Field> { };
            }
            var parameters = new MetadataStructureParameters(associatedMetadataType, loadFieldDetails: true, FieldVisibilityFilter.ShowOnlyVisible | FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.HideInternal | CategoryVisibilityFilter.ShowOnlyVisible);
            var itemFieldsStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(parameters, NavigationContextManager.ActiveRoleIdsForCurrentDomain, true);
            // A category is kept when its rights allow reading or when it is internal. Only
            // category ids are kept, for the membership test below.
            var fieldCategoryWithRightIds = itemFieldsStructure.FieldCategories.Where(fc => fc.MetadataRights.AllowRead || fc.FieldCategory.IsInternalCategory).Select(fc => fc.FieldCategory.Id);
            // A field needs both a kept category and a pass from FilterWithRightOnReferenceFields;
            // a field that fails either is dropped.
            var fieldsWithRights = itemFieldsStructure.AllFields()
                .Where(f => fieldCategoryWithRightIds.Contains(f.FieldCategoryId) && FieldRightsService.FilterWithRightOnReferenceFields(f, navigationRights, selectedRoleIds, accessibleDomainIds))
                .ToList();
            return fieldsWithRights;
        }

        /// <summary>
        /// True when at least one rights row matches the type, has a domain among the accessible
        /// domains and a role among the selected roles, and allows reading. A row with no domain or
        /// role id throws, through GetValueOrThrow.
        /// </summary>
        private bool UserCanReadAssociation(MetadataType associatedMetadataType, INavigationRightsCache navigationRights)
        {
            var domainCrossPlatform = navigationRights.AllDomainsAcrossDomainGroups;
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

            var metadataRights = navigationRights.AllUserDomainRoleMetadataRights;
            var allowedMetadataTypes = metadataRights.Where(drmr => drmr.MetadataTypeId == associatedMetadataType.Id!.Value
                                                                    && domainCrossPlatform.Contains(drmr.DomainId.GetValueOrThrow())
                                                                    && selectedRoles.Contains(drmr.RoleId.GetValueOrThrow())
                                                                    && drmr.AllowRead);

            return allowedMetadataTypes.Any();
        }

        /// <summary>
        /// Loads every association instance that involves the metadata. Returns true when one of
        /// them belongs to the same definition and has an element at this termination held by a
        /// different metadata. Example: instance 10 and an existing instance of definition 7 whose
        /// Parent element is metadata 25 give true. Any termination other than "Parent" gives
        /// false.
        /// </summary>
        private bool ParentAlreadyExists(AssociationLinkTermination linkTermination, long metadataId, AssociationDefinition associationDefinition)
        {
            if (linkTermination.InternalName == "Parent")
            {
                var otherLink = _associationInstanceSearchService.GetByMetadataIds(new List<long> { metadataId });
                return otherLink.Any(a =>
                    a.AssociationDefinitionId == associationDefinition.Id
                    && a.InstanceElements.Any(e => e.ElementDefinition.AssociationLinkTerminationId == linkTermination.Id && e.MetadataId != metadataId));
            }

            return false;
        }

        /// <summary>
        /// Either type is enough. A user with edition rights on the source type only, in a selected
        /// role and an accessible domain, gets true even with no rights on the target type.
        /// </summary>
        protected bool CheckAllowEditionAssociation(MetadataType metadataTypeFrom, MetadataType metadataTypeTo, INavigationRightsCache navigationRights)
        {
            var domainCrossPlatform = navigationRights.AllDomainsAcrossDomainGroups;
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

            var metadataRights = navigationRights.AllUserDomainRoleMetadataRights;
            var userRights = metadataRights.Where(drmr => (drmr.MetadataTypeId == metadataTypeFrom.Id!.Value || drmr.MetadataTypeId == metadataTypeTo.Id!.Value)
                                                            && domainCrossPlatform.Contains(drmr.DomainId.GetValueOrThrow())
                                                            && selectedRoles.Contains(drmr.RoleId.GetValueOrThrow())
                                                            && drmr.AllowEdition);

            return userRights.Any();
        }

        /// <summary>
        /// Applies the same row test as CheckAllowEditionAssociation, over the same rights rows and
        /// roles.
        /// </summary>
        private bool CheckAllowDeletionAssociation(MetadataType metadataTypeFrom, MetadataType metadataTypeTo, INavigationRightsCache navigationRights)
        {
            var domainCrossPlatform = navigationRights.AllDomainsAcrossDomainGroups;
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();

            var metadataRights = navigationRights.AllUserDomainRoleMetadataRights;
            var userRights = metadataRights.Where(drmr => (drmr.MetadataTypeId == metadataTypeFrom.Id!.Value || drmr.MetadataTypeId == metadataTypeTo.Id!.Value)
                                                            && domainCrossPlatform.Contains(drmr.DomainId.GetValueOrThrow())
                                                            && selectedRoles.Contains(drmr.RoleId.GetValueOrThrow())
                                                            && drmr.AllowEdition);

            return userRights.Any();
        }

        /// <summary>
        /// Returns the stored file as a download with the generic octet-stream content type.
        /// </summary>
        public IActionResult DownloadAttachedFile(string filepath, long fieldId)
        {
            var attachedFile = _metadataFileAttachmentUpdateService.GetAttachedFile(filepath);
            var memoryFile = attachedFile.GetAsMemoryFile("application/octet-stream");
            // The stream is rewound so that File() sends the content from its first byte.
            memoryFile.FileContent.Position = 0;
            // Keeps everything after the first underscore: "42_report_v2.pdf" becomes
            // "report_v2.pdf". The split count of 2 keeps any later underscores. The stored name
            // must contain an underscore for index 1 to exist.
            memoryFile.Filename = memoryFile.Filename.Split(['_'], 2)[1];
            return File(memoryFile.FileContent, memoryFile.FileMIMEType, memoryFile.Filename);
        }

        /// <summary>
        /// The order matters. Posted values are merged with the definition structure first, then
        /// applied to the stored instance's field values, then saved. Last, the view model is
        /// reloaded from the saved instance, so the response shows what was stored and not what was
        /// posted.
        /// </summary>
        public void UpdateAssociation(AssociationInstanceActionViewModel associationInstanceActionViewModel, AssociationDefinitionStructure associationDefinitionStructure)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            var userExtendedInfos = ActiveUserRightsProvider.GetActiveUser();
            associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(associationDefinitionStructure, navigationRights, null);
            var associationInstance = AssociationInstanceService.GetById(associationInstanceActionViewModel.Id.GetValueOrThrow(), false, true);

            var isNew = associationInstanceActionViewModel.IsNew;
            FieldValueOperations(associationInstanceActionViewModel, associationInstance.AssociationDefinition, associationInstance.FieldValues, isNew);

            // The result returned by the management service is discarded; the model reload below
            // uses the in-memory instance.
            _ = _associationInstanceManagementService.UpdateAssociation(associationInstance, userExtendedInfos.Id);

            associationInstanceActionViewModel.Load(
                associationInstance,
                associationDefinitionStructure,
                TranslationContext,
                UserService,
                navigationRights,
                MetadataInstanceService,
                MetadataUrlProvider,
                UpdateWorkflowService,
                MetadataConsultationModes.Portal);
        }
        /// <summary>
        /// For the portal view model: applies the posted values of all categories to the
        /// collection.
        /// </summary>
        protected void FieldValueOperations(AssociationInstanceActionViewModel associationInstanceActionViewModel, AssociationDefinition associationDefinition, FieldValueCollection fieldValueCollection, bool forEntityCreation)
        {
            FieldValueOperationsBase(associationInstanceActionViewModel.FieldValuesInfos.FieldCategories, associationDefinition, fieldValueCollection, forEntityCreation);
        }

        /// <summary>
        /// For the impact-analysis view model: applies the same values and, only for reference-data
        /// definitions, also writes the posted reference-data flag.
        /// </summary>
        protected void FieldValueOperations(AssociationInstanceActionImpactAnalysisViewModel associationInstanceActionViewModel, AssociationDefinition associationDefinition, FieldValueCollection fieldValueCollection, bool forEntityCreation)
        {
            FieldValueOperationsBase(associationInstanceActionViewModel.FieldValuesInfos.FieldCategories, associationDefinition, fieldValueCollection, forEntityCreation);

            if (associationDefinition.IsReferenceData)
            {
                SetIsReferenceDataFieldValue(associationDefinition, fieldValueCollection, associationInstanceActionViewModel.FieldValuesInfos.IsReferenceData);
            }
        }

        /// <summary>
        /// Resolves the notification, transformation and tag services on each call. Sets the
        /// factory's language and user before any value is built, so values created during
        /// formatting carry the current context. Every field in every category then goes through
        /// FormatFieldValueForRegistration with one shared role/domain list.
        /// </summary>
        private void FieldValueOperationsBase(List<FieldCategoryViewModel> fieldCategories, AssociationDefinition associationDefinition, FieldValueCollection fieldValueCollection, bool forEntityCreation)
        {
            var userNotificationManager = GetService<IUserNotificationManager>();
            var fieldValueTransformation = GetService<IFieldValueTransformation>();
            var tagTransformationManager = GetService<ITagTransformationManager>();
            _fieldValueFactory.SetContext(NavigationContextManager.ActiveLanguage, NavigationContextManager.User);

            // One RoleAndDomain per distinct pair of domain and role across all rights rows.
            // Example: rows (D1,R1,typeA), (D1,R1,typeB) and (D2,R1,typeA) give two pairs, (D1,R1)
            // and (D2,R1).
            var domainCrossPlatform = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights
                .DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                .Select(drmr => new RoleAndDomain(RoleService, DomainService)
                {
                    RoleId = drmr.RoleId,
                    DomainId = drmr.DomainId
                }).ToList();

            foreach (var action in fieldCategories.SelectMany(fc => fc.FieldsAndValues))
            {
                FormatFieldValueForRegistration(associationDefinition, fieldValueCollection, action, userNotificationManager, fieldValueTransformation, tagTransformationManager, MetadataInstanceService, domainCrossPlatform, forEntityCreation);
            }
        }

        /// <summary>
        /// Builds a value for the definition's reference-data field and adds it to the collection,
        /// or replaces the existing one, under the current user's id.
        /// </summary>
        protected void SetIsReferenceDataFieldValue(AssociationDefinition associationDefinition, FieldValueCollection fieldValueCollection, bool isReferenceData)
        {
            var isReferenceDataField = FieldService.GetReferenceData(associationDefinition, false);
            var isReferenceDataFieldValue = FieldValueFactory.Create(associationDefinition, isReferenceDataField, isReferenceData);
            fieldValueCollection.AddOrUpdate(isReferenceDataFieldValue, NavigationContextManager.UserId);
        }

        /// <summary>
        /// Deletes all the given instances in one call and turns each result into a notification. A
        /// portal refresh is required if any single result asks for one.
        /// </summary>
        protected AssociationInstancesOperationResult GenericAssociationInstancesDelete(List<long> associationIds, bool checkPortalRefresh)
        {
            var results = _associationInstanceManagementService.DeleteAssociationInstanceList(associationIds, NavigationContextManager.User, null, checkPortalRefresh)
              .ToList();

            var operationResult = new AssociationInstancesOperationResult()
            {
                RequiredPortalRefresh = results.Any(r => r.RefreshPortal)
            };

            var messageState = string.Empty;
            foreach (var result in results)
            {
                var messageTemplate = string.Empty;
                if (result.AssociationInstanceResultEnum == AssociationInstanceResultEnum.DeleteSuccess)
                {
                    messageTemplate = AssociationInstanceResultEnum.DeleteSuccess.GetDescription();
                    messageState = "success";
                }
                else if (result.AssociationInstanceResultEnum == AssociationInstanceResultEnum.DeleteError)
                {
                    messageTemplate = AssociationInstanceResultEnum.DeleteError.GetDescription();
                    messageState = "error";
                }

                // The template's positional placeholders get, in order, the link type label, the
                // first metadata names and the last metadata name.
                var message = string.Format(messageTemplate, result.LinkTypeLabel, result.FirstMetadataNames, result.LastMetadataName);
                var notif = new UserNotification(messageState, message);
                operationResult.Notifications.Add(notif);
            }

            return operationResult;
        }

        /// <summary>
        /// Fills the details model for one association as seen from metadataInstanceId. The other
        /// side is the first element whose metadata differs from it, so the instance must contain
        /// such an element. Edition and deletion flags are computed from the two types, and empty
        /// values are hidden.
        /// </summary>
        protected void PrepareModelForDetails(ref AssociationInstanceActionViewModel model, AssociationInstance associationInstance, long metadataInstanceId, MetadataConsultationModes consultationMode)
        {
            var rights = ActiveUserRightsProvider.GetNavigationRights();

            var entity = MetadataInstanceService.GetById(metadataInstanceId, false, true);
            // The definition is reloaded by id rather than taken from the instance, so the
            // structure is built from a fully loaded definition.
            var associationDefinition = _associationDefinitionService.GetById(associationInstance.AssociationDefinition.Id.GetValueOrThrow("Association Id was null"), true, true);
            var parameters = new AssociationDefinitionStructureParameters(associationDefinition, loadFieldDetails: true, FieldVisibilityFilter.ShowOnlyVisible | FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.HideInternal | CategoryVisibilityFilter.ShowOnlyVisible);
            var itemFieldsStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(parameters);
            var otherMetadata = associationInstance.InstanceElements.Find(x => x.MetadataId != metadataInstanceId).Metadata;
            model.Load(associationInstance, itemFieldsStructure, TranslationContext, UserService, rights, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, consultationMode, otherMetadata, entity);

            model.AllowEdition = CheckAllowEditionAssociation(entity.MetadataType, otherMetadata.MetadataType, rights);
            model.AllowDeletion = CheckAllowDeletionAssociation(entity.MetadataType, otherMetadata.MetadataType, rights);
            // On the details view only, fields without a value are not shown.
            model.FieldValuesInfos.HideEmptyFieldValues = true;
        }
    }
}
