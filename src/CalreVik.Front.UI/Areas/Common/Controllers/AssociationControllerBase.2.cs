/*
 * Controller base that builds the association panel for a record and carries out edits, deletions,
 * detail loading and attachment downloads for association instances.
 * InnerLoadAssociatedMetadataTypeModel walks every association definition related to the record's
 * type. It keeps only the elements the user's navigation rights allow and produces entries with
 * grid fields and creation/deletion flags. The update path merges posted values with the
 * definition structure, applies them through FieldValueOperationsBase, saves, drops the cached
 * portal menu from the session when needed and reloads the view model. Injected services live in
 * fields, while roles, rights and language come per call from NavigationContextManager and
 * ActiveUserRightsProvider of the base controller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalreVik.BLL.Core.Collections.Extends;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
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
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.AdvancedModule.Models;
using CalreVik.Front.UI.Areas.Common.Models.Associations;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Front.UI.Areas.ImpactAnalysis.Models;
using Microsoft.AspNetCore.Mvc;
using NLog;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// This class currently used for associations.
    /// </summary>
    public class AssociationControllerBase : EntityWithFieldValueController
    {
        #region Fields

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
        private readonly IMetadataFileAttachmentUpdateService _metadataFileAttachmentUpdateService;
        private readonly FieldValueFactory _fieldValueFactory;

        protected readonly IDataTypeConversionManager DataTypeConversionManager;

        private readonly IAssociationLinkTypeService _associationLinkTypeService;

        protected readonly IMetadataUrlProvider MetadataUrlProvider;
        protected readonly IUpdateWorkflowService UpdateWorkflowService;

        /// <summary>
        /// One static NLog logger shared by every instance of this controller type.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Constructor
        public AssociationControllerBase(IMetadataStructureWithRightsService metadataStructureWithRightsService, IMetadataInstanceService metadataInstanceService, IAssociationDefinitionSearchService associationDefinitionSearchService, IMetadataTypeService metadataTypeService, IAssociationDefinitionService associationDefinitionService, IAssociationInstanceSearchService associationInstanceSearchService, IFieldValueEvaluator fieldValueEvaluator, IUserService userService, IAssociationInstanceService associationInstanceService, IAssociationInstanceManagementService associationInstanceManagementService, IFieldService fieldService, IAssociationDefinitionStructureService associationDefinitionStructureService, IMetadataFileAttachmentUpdateService metadataFileAttachmentUpdateService, IAssociationVisibilityService associationVisibilityService, IAssociationLinkTerminationService associationLinkTerminationService, IFieldRightsService fieldRightsService, FieldValueFactory fieldValueFactory, IRoleService roleService, IDomainService domainService, IAssociationLinkTypeService associationLinkTypeService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService)
            : base(fieldValueFactory)
        {
            if (fieldValueEvaluator == null)
            {
                throw new ArgumentNullException(nameof(fieldValueEvaluator));
            }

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

            // Created here rather than injected, so each controller instance gets its own
            // conversion manager.
            DataTypeConversionManager = new DataTypeConversionManager();
            // This and the three services below are stored without a null check, unlike the ones
            // above; a missing one only shows up as a NullReferenceException in the method that
            // first uses it.
            _associationLinkTypeService = associationLinkTypeService;

            MetadataUrlProvider = metadataUrlProvider;

            UpdateWorkflowService = updateWorkflowService;
            _metadataFileAttachmentUpdateService = metadataFileAttachmentUpdateService;
        }

        #endregion Constructor

        #region Private Methods

        // Remplissage de tous les ViewFlags nécessaires à la view Association (_AssociationPartial)
        protected AssociatedMetadataTypeListViewModel InnerLoadAssociatedMetadataTypeModel(MetadataInstance metadataInstance, long? familyFilterId = null, bool readOnly = false)
        {
            // Builds the association panel for one record and rejects a null record with
            // ArgumentNullException after logging, before any lookup is made.
            if (metadataInstance == null)
            {
                Logger.Error($"metadata with id {metadataInstance?.Id} is not found in database");
                throw new ArgumentNullException(nameof(metadataInstance));
            }

            // GetValueOrThrow makes a record without a type fail here instead of inside the rights
            // checks below.
            long metadataTypeId = metadataInstance.MetadataTypeId.GetValueOrThrow();
            Logger.Trace("Executing GetAssociatedMetadataType with MetadataInstanceId : " + metadataInstance.Id + " , MetadataTypeId : " + metadataTypeId);

            MetadataType metadataType = _metadataTypeService.GetById(metadataTypeId);
            var model = new AssociatedMetadataTypeListViewModel();
            model.MetadataTypeId = metadataTypeId;
            model.MetadataInstanceId = metadataInstance.Id.Value;
            // Rights are fetched once and reused by every check in this method, including
            // UserCanReadAssociation and the creation/deletion checks, so all of them see the same
            // snapshot.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            var accessibleDomainsAcrossDomainGroup = navigationRights.AllDomainsAcrossDomainGroups;
            // Type ids readable in any accessible domain, whatever the role. This is a deferred
            // LINQ query, so it is enumerated again on every Contains call in the loop below.
            var allowedMetadataTypes = navigationRights.AllUserDomainRoleMetadataRights.Where(
                drmr =>
                    accessibleDomainsAcrossDomainGroup.Contains(drmr.DomainId.Value) && drmr.AllowRead)
                .Select(drmr => drmr.MetadataTypeId).Distinct();
            // Selected roles feed the reference-field filter, while active roles for the current
            // domain feed the structure lookup; the two lists are used for different checks.
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            List<long> activeRoleIds = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();

            var accessibleDomainIds = navigationRights.AllDomainsAcrossDomainGroups;
            
            // Looked up once by name. Its id decides below whether several element definitions of
            // one association definition are merged into a single entry.
            var neutralLinkType = _associationLinkTypeService.GetByName("Neutral");
            IEnumerable<AssociationDefinition> associationDefinitions = _associationDefinitionSearchService.FindAssociationDefinitionsRelatedTo(metadataType, true, true, true);
            foreach (AssociationDefinition association in associationDefinitions)
            {
                List<AssociationElementDefinition> currentAssociationElementDefinitions = new List<AssociationElementDefinition>();
                //If I clicked on a "Part", I want to select all MetadataTypes elements of my current Metadata
                if (association.ElementDefinitions.All(aed => aed.MetadataTypeId == metadataTypeId))
                {
                    // Both branches keep every element definition: the non-neutral branch reuses
                    // the definition's own list and the neutral branch copies it. Nothing below
                    // modifies the list.
                    if (association.AssociationLinkTypeId != neutralLinkType.Id)
                    {
                        currentAssociationElementDefinitions = association.ElementDefinitions;
                    }
                    else
                    {
                        currentAssociationElementDefinitions = association.ElementDefinitions.ToList();
                    }
                }
                else
                {
                    currentAssociationElementDefinitions = association.ElementDefinitions.FindOtherMetadataTypes(metadataType).ToList();
                }

                // The whole definition is skipped unless every kept element type is readable.
                // Example: elements of types 5 and 7 with read right only on 5 produce no entries
                // at all for that definition.
                if (currentAssociationElementDefinitions.All(x => allowedMetadataTypes.Contains(x.MetadataTypeId.Value)))
                {
                    foreach (var elementDefinition in currentAssociationElementDefinitions)
                    {
                        // With a family filter, elements whose type's category belongs to another
                        // family are skipped; a null filter keeps all of them.
                        if (familyFilterId != null && elementDefinition.MetadataType.MetadataCategory.MetadataFamilyId !=
                            familyFilterId)
                        {
                            continue;
                        }

                        var associatedMetadataType = elementDefinition.MetadataType;
                        // A stricter per-type check than the one above, because it also requires
                        // the read right to belong to one of the selected roles.
                        if (UserCanReadAssociation(associatedMetadataType, navigationRights))
                        {

                            // Finds an entry already built for the same association definition,
                            // which only matters for the neutral link type.
                            AssociatedMetadataTypeViewModel vm =
                                model.AssociatedMetadataTypes.FirstOrDefault(a =>
                                    a.AssociationDefinitionId ==
                                    elementDefinition.AssociationDefinitionId);

                            // For a neutral link, elements of one definition collapse into a
                            // single entry that collects all their element definition ids. For
                            // other link types each element gets its own entry. Example: a neutral
                            // definition with two elements gives one entry with two ids, while a
                            // non-neutral one gives two entries.
                            if (vm != null && association.AssociationLinkTypeId == neutralLinkType.Id)
                            {
                                vm.AssociationElementDefinitionIds.Add(elementDefinition.Id.GetValueOrThrow());
                                continue;//We don't want to create a new view model since this association was already found

                            }

                            vm = new AssociatedMetadataTypeViewModel()
                            {
                                AssociationDefinitionId = association.Id.GetValueOrThrow()
                            };

                            AssociationLinkTermination linkTermination = elementDefinition.AssociationLinkTermination;

                            // Only a Parent termination marks the entry as parent and checks
                            // whether a parent is already linked, so the view can react to an
                            // existing parent.
                            if (elementDefinition.AssociationLinkTermination.InternalName == "Parent")
                            {
                                vm.IsParent = true;
                                vm.ParentAlreadyExist = ParentAlreadyExists(linkTermination,
                                    metadataInstance.Id.Value, association);
                            }

                            vm.MetadataTypeId = elementDefinition.MetadataTypeId.GetValueOrThrow();
                            // The label joins the type label and the termination label, e.g. a
                            // type labelled Server with termination Child gives "Server (Child)".
                            vm.AssociationInstanceLabelName = associatedMetadataType.GetLabel() + " (" +
                                                              linkTermination.GetLabel() + ")";
                            vm.AssociationLinkTerminationId = linkTermination.Id.GetValueOrThrow();
                            vm.AssociationElementDefinitionIds.Add(elementDefinition.Id.GetValueOrThrow());
                            // Both flags depend on either of the two types having an edition
                            // right; CheckAllowDeletionAssociation tests AllowEdition as well, so
                            // the two values always match.
                            vm.AllowCreation = CheckAllowEditionAssociation(metadataInstance.MetadataType,
                                associatedMetadataType, navigationRights);
                            vm.AllowDeletion = CheckAllowDeletionAssociation(metadataInstance.MetadataType,
                                associatedMetadataType, navigationRights);

                            #region Filling model fields

                            // Grid columns come from the associated type's structure restricted to
                            // the active roles, then narrowed further by the rights on reference
                            // fields.
                            var assSearchParams = new MetadataStructureParameters(associatedMetadataType, true, CriteriaHelper.GridVisibilityFilter, CriteriaHelper.GridCategoryVisibilityFilter);
                            MetadataStructure assTypeFieldCategories = MetadataStructureWithRightsService.GetMetadataStructureForRights(assSearchParams, activeRoleIds);

                            vm.Fields =
                                assTypeFieldCategories.AllFields()
                                .Where(f => FieldRightsService.FilterWithRightOnReferenceFields(f, navigationRights,
                                    selectedRoleIds, accessibleDomainIds))
                                .Select(f =>
                                    {
                                        var fModel = new FieldGridViewModel();
                                        fModel.Load(f);
                                        return fModel;
                                    }
                                ).ToList();

                            // The association definition's own fields are appended after the type
                            // fields without the reference-field rights filter.
                            AssociationDefinitionStructureParameters assDefSearchParams = new AssociationDefinitionStructureParameters(association, true, CriteriaHelper.GridVisibilityFilter, CriteriaHelper.GridCategoryVisibilityFilter);
                            AssociationDefinitionStructure assDefStructure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(assDefSearchParams);

                            List<FieldGridViewModel> assDefFields =
                                assDefStructure.AllFields()
                                    .Select(f =>
                                    {
                                        var fModel = new FieldGridViewModel();
                                        fModel.Load(f);
                                        return fModel;
                                    }
                                    ).ToList();

                            vm.Fields.AddRange(assDefFields);
                            #endregion

                            model.AssociatedMetadataTypes.Add(vm);
                        }

                    }

                    // Sorting runs after each definition, so the final list is ordered by
                    // termination id; OrderBy is stable, so entries with the same termination keep
                    // the order in which they were added.
                    model.AssociatedMetadataTypes = model.AssociatedMetadataTypes.OrderBy(l => l.AssociationLinkTerminationId).ToList();
                }

            }

            // When no definition qualifies, the model still carries the type and record ids with
            // an empty entry list.
            return model;
        }

        /// <summary>
        /// True when at least one rights row exists for this type in an accessible domain, for a
        /// selected role, with AllowRead; a row without a domain or role id throws through
        /// GetValueOrThrow.
        /// </summary>
        private bool UserCanReadAssociation(MetadataType associatedMetadataType,
    INavigationRightsCache navigationRights)
        {
            var domainCrossPlatform = navigationRights.AllDomainsAcrossDomainGroups;
            List<long> selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
            List<DomainRoleMetadataRights> drmrs = navigationRights.AllUserDomainRoleMetadataRights;
            var associationCanRead = drmrs.Where(drmr => drmr.MetadataTypeId == associatedMetadataType.Id.Value
                                                         && domainCrossPlatform.Contains(drmr.DomainId.GetValueOrThrow())
                                                         && selectedRoles.Contains(
                                                             drmr.RoleId.GetValueOrThrow())
                                                         && drmr.AllowRead);
            return associationCanRead.Any();
        }

        /// <summary>
        /// True when an instance of this definition that involves the record already links another
        /// record through this Parent termination. Example: record 10 tied to record 12 as Parent
        /// gives true for record 10, and the record itself is never counted as its own parent.
        /// </summary>
        private bool ParentAlreadyExists(AssociationLinkTermination linkTermination, long metadataId, AssociationDefinition associationDefinition)
        {
            if (linkTermination.InternalName == "Parent")
            {
                // Loads every association instance of the record, of any definition, and then
                // filters it in memory.
                IList<AssociationInstance> associationInstances = _associationInstanceSearchService.GetByMetadataIds(new List<long>() { metadataId });
                return associationInstances.Any(a => a.AssociationDefinitionId == associationDefinition.Id
                                                     && a.InstanceElements.Any(e =>
                                                                                    e.ElementDefinition.AssociationLinkTerminationId == linkTermination.Id
                                                                                    && e.MetadataId != metadataId));
            }

            // Any termination other than Parent never counts as an existing parent.
            return false;
        }
        #endregion

        //To have the "+"
        #region Utilities

        protected bool CheckAllowEditionAssociation(MetadataType metadataTypeFrom, MetadataType metadataTypeTo, INavigationRightsCache navigationRights)
        {
            // True when the user has an edition right on either the source or the target type, in
            // an accessible domain and for a selected role. One of the two is enough, e.g. edition
            // on the source type alone returns true.
            var domainCrossPlatform = navigationRights.AllDomainsAcrossDomainGroups;
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
            var drmrs = navigationRights.AllUserDomainRoleMetadataRights;
            var associationCanEdit = drmrs.Where(drmr => ((drmr.MetadataTypeId == metadataTypeFrom.Id.Value || drmr.MetadataTypeId == metadataTypeTo.Id.Value)
                                                         && domainCrossPlatform.Contains(drmr.DomainId.GetValueOrThrow())
                                                          && selectedRoles.Contains(drmr.RoleId.GetValueOrThrow())) && drmr.AllowEdition);
            return associationCanEdit.Any();
        }

        /// <summary>
        /// Uses the same AllowEdition predicate as CheckAllowEditionAssociation, so the deletion
        /// flag always equals the edition flag for the same pair of types.
        /// </summary>
        private bool CheckAllowDeletionAssociation(MetadataType metadataTypeFrom, MetadataType metadataTypeTo, INavigationRightsCache navigationRights)
        {
            var domainCrossPlatform = navigationRights.AllDomainsAcrossDomainGroups;
            var selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
            var drmrs = navigationRights.AllUserDomainRoleMetadataRights;
            var associationCanEdit = drmrs.Where(drmr => ((drmr.MetadataTypeId == metadataTypeFrom.Id.Value || drmr.MetadataTypeId == metadataTypeTo.Id.Value)
                                                         && domainCrossPlatform.Contains(drmr.DomainId.GetValueOrThrow())
                                                          && selectedRoles.Contains(drmr.RoleId.GetValueOrThrow())) && drmr.AllowEdition);
            return associationCanEdit.Any();
        }

        /// <summary>
        /// Streams a stored attachment as a download with the MIME type of the loaded memory file.
        /// </summary>
        public IActionResult DownloadAttachedFile(string filepath, long fieldId)
        {
            IDiskFile file = _metadataFileAttachmentUpdateService.GetAttachedFile(filepath);
            IMemoryFile memFile = file.GetAsMemoryFile("application/octet-stream", false);
            // Rewound so File sends the content from the first byte rather than from wherever
            // loading left the stream.
            memFile.FileContent.Position = 0;
            // The download name is everything after the first underscore, e.g. "42_report_v2.pdf"
            // becomes "report_v2.pdf"; a name with no underscore makes the index throw
            // IndexOutOfRangeException.
            memFile.Filename = memFile.Filename.Split(new[] { '_' }, 2)[1];
            return File(memFile.FileContent, memFile.FileMIMEType, memFile.Filename);

        }

        /// <summary>
        /// Loads the termination by id, then returns what the service's
        /// GetAssociatedLinkTermination gives for that loaded termination.
        /// </summary>
        private AssociationLinkTermination GetAssociatedLinkTermination(long linkTerminationId)
        {
            var linkTermination =
                AssociationLinkTerminationService.GetById(linkTerminationId);
            return
                AssociationLinkTerminationService.GetAssociatedLinkTermination(linkTermination);
        }

        /// <summary>
        /// The order matters here. Posted values are merged with the structure first, so the field
        /// operations see full categories. The instance is then loaded, changed and saved under the
        /// active user. Finally the view model is reloaded from the saved instance, so the response
        /// shows stored values rather than the posted ones.
        /// </summary>
        public void UpdateAssociationAndRefreshPortal(AssociationInstanceActionViewModel associationInstanceActionViewModel, AssociationDefinitionStructure associationDefinitionStructure)
        {

            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            IUserExtendedInfos loggedInUser = ActiveUserRightsProvider.GetActiveUser();

            associationInstanceActionViewModel.FieldValuesInfos.MergeStructureWithUserValues(associationDefinitionStructure, navigationRights);
            AssociationInstance associationInstance = AssociationInstanceService.GetById(associationInstanceActionViewModel.Id.GetValueOrThrow(), false, true);
            FieldValueOperations(associationInstanceActionViewModel, associationInstance.AssociationDefinition, associationInstance.FieldValues);
            _associationInstanceManagementService.UpdateAssociation(associationInstance, loggedInUser.Id);
            // The cached portal menu is removed only when this association affects the portal and
            // the key is actually present in the session.
            if (NeedRefreshUserPortalMenu(new[] { associationInstance }) && (ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu)))
            {
                ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);

            }
            associationInstanceActionViewModel.Load(associationInstance, associationDefinitionStructure, TranslationContext, UserService, navigationRights, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService);
        }

        /// <summary>
        /// True only when at least one instance's definition shows in the portal page and every
        /// record linked by the instances has a type shown in the portal menu. Example: two records
        /// where one type hides the portal menu gives false. An empty list also gives false,
        /// because Any fails even though All holds.
        /// </summary>
        private bool NeedRefreshUserPortalMenu(IList<AssociationInstance> associationInstances)
        {
            var metadataInstances = associationInstances.Select(a => a.InstanceElements.Select(ie => ie.Metadata)).SelectMany(e => e).ToList();
            var metadataShowInPortalMenu = metadataInstances.All(m => m.MetadataType.ShowInPortalMenu);

            if (associationInstances.Any(m => m.AssociationDefinition.ShowInPortalPage) && metadataShowInPortalMenu)
            {
                return true;
            }
            return false;
        }

        protected void FieldValueOperations(AssociationInstanceActionViewModel associationInstanceActionViewModel, AssociationDefinition associationDefinition, FieldValueCollection fieldValueCollection)
        {
            // Applies posted field values onto the given collection; this overload never touches
            // the reference-data flag.
            FieldValueOperationsBase(associationInstanceActionViewModel.FieldValuesInfos.FieldCategories, associationDefinition, fieldValueCollection);
        }

        protected void FieldValueOperations(AssociationInstanceActionImpactAnalysisViewModel associationInstanceActionViewModel, AssociationDefinition associationDefinition, FieldValueCollection fieldValueCollection)
        {
            FieldValueOperationsBase(associationInstanceActionViewModel.FieldValuesInfos.FieldCategories, associationDefinition, fieldValueCollection);

            // The impact-analysis overload also writes the posted reference-data flag, but only
            // when the definition is reference data.
            if (associationDefinition.IsReferenceData)
            {
                SetIsReferenceDataFieldValue(associationDefinition, fieldValueCollection, associationInstanceActionViewModel.FieldValuesInfos.IsReferenceData);
            }
        }

        private void FieldValueOperationsBase(List<FieldCategoryViewModel> fieldCategories, AssociationDefinition associationDefinition, FieldValueCollection fieldValueCollection)
        {
            // Helpers are resolved per call, and the factory context is set before formatting so
            // created values carry the active language and user.
            var notifications = GetService<IUserNotificationManager>();
            var transformationManager = GetService<IFieldValueTransformation>();
            var tagManagerTransform = GetService<ITagTransformationManager>();
            _fieldValueFactory.SetContext(NavigationContextManager.ActiveLanguage, NavigationContextManager.User);
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            // One entry per distinct domain/role pair across all rights rows. Example: rows
            // (D1,R1,type A), (D1,R1,type B) and (D2,R1,type A) yield two pairs.
            var roleAndDomains = navigationRights.AllUserDomainRoleMetadataRights.DistinctBy(rd => new { rd.DomainId, rd.RoleId }).Select(drmr => new RoleAndDomain(RoleService, DomainService)
            {
                RoleId = drmr.RoleId,
                DomainId = drmr.DomainId
            }).ToList();

            // Every posted field of every category is formatted into the collection in category
            // order.
            foreach (FieldAndFieldValueActionViewModel item in fieldCategories.SelectMany(fc => fc.FieldsAndValues))
            {
                FormatFieldValueForRegistration(associationDefinition, fieldValueCollection, item, notifications, transformationManager, tagManagerTransform, MetadataInstanceService, roleAndDomains);
            }
        }

        protected void SetIsReferenceDataFieldValue(AssociationDefinition associationDefinition, FieldValueCollection fieldValueCollection, bool isReferenceData)
        {
            // Finds the definition's reference-data field and stores the flag through AddOrUpdate
            // under the current user id.
            Field isReferenceDataField = FieldService.GetReferenceData(associationDefinition);
            FieldValue isReferenceDataFieldvalue = FieldValueFactory.Create(associationDefinition, isReferenceDataField, isReferenceData);
            fieldValueCollection.AddOrUpdate(isReferenceDataFieldvalue, NavigationContextManager.UserId);
        }

        protected UserNotification GenericAssociationInstanceDelete(long associationId, long InitialMetadataInstanceId, bool forPortal = false)
        {
            UserNotification notification = null;
            // Deletion runs on a one-item list, and the results are materialized so they can be
            // checked for the portal refresh and then read again.
            List<AssociationInstanceResult> results = _associationInstanceManagementService.DeleteAssociationInstanceList(associationId.SingleItemAsEnumerable().ToList(), NavigationContextManager.User).ToList();

            if (forPortal)
            {
                // Only portal callers clear the cached menu, and only when some result asks for a
                // refresh and the key is in the session.
                if (results.Any(a => a.RefreshPortal) && ContextAccessor.KeyExistsInSession(SessionKeys.PortalMenu))
                {
                    ContextAccessor.RemoveFromSession(SessionKeys.PortalMenu);
                }
            }

            // Only the first result is turned into a notification. When there are no results or
            // the outcome is some other value, null is returned.
            AssociationInstanceResult result = results.FirstOrDefault();
            if (result != null)
            {
                string response;
                string message;
                if (result.AssociationInstanceResultEnum == AssociationInstanceResultEnum.AssociationSuccessfullyDeleted)
                {
                    response = AssociationInstanceResultEnum.AssociationSuccessfullyDeleted.GetDescription();
                    // The enum description is used as a format string and filled with the link
                    // type label, the first record names and the last record name, in that order.
                    message = string.Format(response, result.LinkTypeLabel, result.FirstMetadataNames, result.LastMetadataName);
                    notification = new UserNotification("success", message, string.Empty);
                }
                else if (result.AssociationInstanceResultEnum == AssociationInstanceResultEnum.UnableToDeleteAssociation)
                {
                    response = AssociationInstanceResultEnum.UnableToDeleteAssociation.GetDescription();
                    message = string.Format(response, result.LinkTypeLabel, result.FirstMetadataNames, result.LastMetadataName);
                    notification = new UserNotification("error", message, string.Empty);
                }
            }

            return notification;
        }

        protected void PrepareModelForDetails(ref AssociationInstanceActionViewModel model, AssociationInstance associationInstance,
    long metadataInstanceId, MetadataConsultationModes consultationMode)
        {
            // Loads the record and the full definition, then builds the structure with the grid
            // visibility filters before loading the model.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            var metadataInstance = MetadataInstanceService.GetById(metadataInstanceId, false, true);
            var associationDefinition = _associationDefinitionService.GetById(associationInstance.AssociationDefinition.Id.GetValueOrThrow("Association Id was null"), true, true);
            var structure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, CriteriaHelper.GridVisibilityFilter, CriteriaHelper.GridCategoryVisibilityFilter));
            // The other side is the first element whose record differs from the given id. If every
            // element points to that record, Find returns null and reading Metadata throws.
            MetadataInstance joinMetadataInstance = associationInstance.InstanceElements.Find(x => x.MetadataId != metadataInstanceId).Metadata;
            model.Load(associationInstance, structure, TranslationContext, UserService, navigationRights, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, consultationMode, joinMetadataInstance, metadataInstance, false);
            model.AllowEdition = CheckAllowEditionAssociation(metadataInstance.MetadataType, joinMetadataInstance.MetadataType, navigationRights);
            model.AllowDeletion = CheckAllowDeletionAssociation(metadataInstance.MetadataType, joinMetadataInstance.MetadataType, navigationRights);
            // Set after Load so the model's own loading cannot change it, which means empty values
            // are always hidden in the details view.
            model.FieldValuesInfos.HideEmptyFieldValues = true;
        }

        #endregion
    }
}
