/*
 * Base controller logic for creating, editing, consulting and deleting metadata instances.
 * Submitted field values are copied into a FieldValueCollection, limited to the categories the
 * user may edit. The collection is merged into a new or stored instance, and its composite key is
 * recomputed. GenericSave then persists the instance, auto-creates associations from autocomplete
 * string fields and turns each association result into a user notification. Other helpers check
 * read rights before navigation or file download, look for instances sharing a composite key, and
 * prune the portal menu kept in session before starting a background cascade deletion. View models
 * for creation, consultation, tags and invalid-form redisplay are built here too. Navigation
 * context, session and rights cache are shared by most methods.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Areas.Common.Models.Tags;
using CalreVik.Front.UI.Areas.Common.Models.Workflows;
using CalreVik.Front.UI.Models.Menu.Portal;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// Takes the field value factory only to hand it to EntityWithFieldValueController; everything
    /// else here comes from the base controller or is resolved per call.
    /// </summary>
    public class MetadataInstanceActionControllerBase : EntityWithFieldValueController
    {
        /// <summary>
        /// Evaluator supplied by the constructor; CreateModel sets its context, and association
        /// notifications use it to turn stored names into display strings.
        /// </summary>
        protected IFieldValueEvaluator FieldValueEvaluator;

        /// <summary>
        /// One static NLog logger shared by every instance of this controller type.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public MetadataInstanceActionControllerBase(
            IFieldValueEvaluator fieldValueEvaluator, FieldValueFactory fieldValueFactory) :
            base(fieldValueFactory)
        {
            FieldValueEvaluator = fieldValueEvaluator;
        }

        /// <summary>
        /// Returns a DuplicateMetadataListModel that is never null. It stays empty when creation is
        /// forced, when the composite key cannot be computed, or when no other instance with the
        /// same key survives the parent filtering. Otherwise it is loaded with those instances,
        /// together with URLs and navigation rights, so the view can list them.
        /// </summary>
        protected DuplicateMetadataListModel SearchDuplicates(MetadataInstanceActionViewModel metadataInstanceModel,
            FieldValueCollection fieldValueCollection, IMetadataUrlProvider metadataUrlProvider, MetadataConsultationModes consultationMode, string parentId = null)
        {

            // A separately resolved evaluator, not the FieldValueEvaluator field; this is the
            // instance that is configured further down and handed to the list model.
            var fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            var uriGenerator = GetService<BLL.MVC.Navigation.UriGenerator>();
            var duplicateMetadataListModel = new DuplicateMetadataListModel(uriGenerator, fieldValueEvaluator);

            // When the user has confirmed creation despite duplicates, the search is skipped and
            // the empty list model is returned.
            if (!metadataInstanceModel.ForceCreationIfDuplicate)
            {
                var hierarchyService = GetService<IMetadataInstanceSearchService>();

                // The key is computed from the submitted collection; if ComputationSuccess is
                // false, no lookup is made and the result stays empty.
                var computationResult = CompositeKeyComputationService.ComputeKey(fieldValueCollection);

                if (computationResult.ComputationSuccess)
                {
                    // HashedKey is only read after a successful computation, which is why it is
                    // asserted non-null here.
                    var duplicateMetadata = hierarchyService.GetByCompositeKey(computationResult.HashedKey!)
                        .Where(m =>
                        {
                            // An existing instance keeps its own composite key, so it would always
                            // match itself; it is excluded by Id. For a new instance every match
                            // counts.
                            if (!metadataInstanceModel.IsNew)
                                return m.Id != metadataInstanceModel.Id;
                            return true;
                        }).ToList();

                    if (duplicateMetadata.Any())
                    {
                        List<MetadataInstance> correctedMetadataInstance = new List<MetadataInstance>();

                        // The loaded instance takes precedence over parentId: parents are compared
                        // against the instance being edited. parentId is used only when no
                        // instance is attached.
                        if (metadataInstanceModel.MetadataInstance is not null)
                        {
                            correctedMetadataInstance =
                                MetadataInstanceHierarchyService.CompareParentsBetweenMetadataInstances(metadataInstanceModel.MetadataInstance,
                                                                                                        duplicateMetadata);
                        }
                        // when creating a child, we want to filter only the metadata that have the parent specified
                        else if (!string.IsNullOrEmpty(parentId))
                        {
                            correctedMetadataInstance = MetadataInstanceHierarchyService.GetMetadataInstancesWithParentSpecified(parentId,
                                                                                                        duplicateMetadata);

                        }
                        else
                        {
                            // With neither an instance nor a parent id, every key match is
                            // reported as a duplicate.
                            correctedMetadataInstance = duplicateMetadata;
                        }

                        if (correctedMetadataInstance.Any())
                        {
                            // The log entry holds a translated summary of the computed key, taken
                            // from the computation result.
                            Logger.Info("Metadata with same composite key detected : " + computationResult.StringSummary(UITranslationProvider!));

                            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

                            // The evaluator context is set only when there is something to
                            // display, using the current user's navigation rights wrapped as
                            // UserRights.
                            fieldValueEvaluator.SetContext(consultationMode,
                                new CalreVik.BLL.Services.Security.UserRights(navigationRights));

                            duplicateMetadataListModel.Load(correctedMetadataInstance, metadataUrlProvider,
                                 navigationRights, NavigationContextManager);
                        }
                    }
                }
            }

            // The same model is returned on every path, empty unless Load was called.
            return duplicateMetadataListModel;
        }

        /// <summary>
        /// Returns the current user's stored subscription to the given instance if one exists.
        /// Otherwise it builds a new entity here without saving it. isParentMetadata is applied
        /// only to that new entity; an existing subscription is returned as stored. Needs a
        /// resolved user id, since UserId is dereferenced with Value.
        /// </summary>
        protected CalreVik.BLL.Core.Entities.Meta.MetadataSubscription BuildSubscription
            (long metadataInstanceId, bool isParentMetadata)
        {
            var metadataSubscriptionService = GetService<IMetadataSubscriptionService>();

            var queryExistingSubscription = metadataSubscriptionService.GetByValues(NavigationContextManager!.UserId!.Value,
                metadataInstanceId);

            if (queryExistingSubscription is not null)
                return queryExistingSubscription;

            return new CalreVik.BLL.Core.Entities.Meta.MetadataSubscription()
            {
                MetadataId = metadataInstanceId,
                UserId = NavigationContextManager!.UserId!.Value,
                IsParentMetadata = isParentMetadata
            };
        }

        /// <summary>
        /// Loads the workflow transition panel only for instances that have a state. It expects
        /// model.WorkflowTransitionAction to exist already and the instance to have an Id.
        /// </summary>
        protected void BuildWorkflowTransition(ref MetadataInstanceActionViewModel model, MetadataInstance metadataInstance)
        {
            if (metadataInstance.State != null)
            {
                model.WorkflowTransitionAction!.Load(metadataInstance.Id!.GetValueOrThrow(), metadataInstance.State, TargetWorkflowEnum.MetadataInstance);   
            }
        }

        /// <summary>
        /// Produces the entity to persist. A new model gets a fresh MetadataInstance typed by
        /// metadataType. An existing one is reloaded by Id, including rows marked deleted. The
        /// submitted values are merged on top either way. The composite key is recomputed after the
        /// merge, so it reflects stored values plus submitted ones, not the submitted subset alone.
        /// </summary>
        protected MetadataInstance BuildMetadataInstance(MetadataInstanceActionViewModel metadataInstanceModel,
            MetadataType metadataType, FieldValueCollection fieldValueCollection)
        {
            MetadataInstance metadataInstance;
            if (metadataInstanceModel.IsNew)
            {
                metadataInstance = new MetadataInstance(TranslationContext, FieldService, MetadataTypeService, StateService, DomainService)
                {
                    MetadataTypeId = metadataType.Id
                };
            }
            else
            {
                // fetchRowDeleted: true lets a logically deleted instance still be loaded and
                // updated here.
                metadataInstance = MetadataInstanceService.GetById(metadataInstanceModel.Id.GetValueOrThrow(), fetch: false, fetchRowDeleted: true);
            }

            // Merge must come before the key computation below; reversing the order would hash the
            // values as they were before the edit.
            metadataInstance.FieldValues.MergeFromCollection(fieldValueCollection);
            metadataInstance.CompositeKey = base.CompositeKeyComputationService.ComputeKey(metadataInstance.FieldValues).HashedKey;
            return metadataInstance;
        }

        /// <summary>
        /// Copies the user's entries from the view model into fieldValueCollection and returns that
        /// same, now mutated, collection. Example: a category with Edit but not EditExtended,
        /// holding field A (editable, no extended edition needed) and field B
        /// (RequireExtendedEdition), qualifies because of A. Only A is then formatted. With
        /// onlyForCompositeKey, A is formatted only if it is part of the composite key, and the
        /// domain field is left unset.
        /// </summary>
        protected FieldValueCollection SetFieldValueCollection(MetadataInstanceActionViewModel metadataInstanceModel,
            MetadataType metadataType, FieldValueCollection fieldValueCollection,
            IUserNotificationManager userNotificationManager, IFieldValueTransformation fieldValueTransformation, ITagTransformationManager tagTransformationManager, bool onlyForCompositeKey = false)
        {
            // The factory context (active language and user) must be set before any field value is
            // created below.
            FieldValueFactory.SetContext(NavigationContextManager!.ActiveLanguage, NavigationContextManager.User);

            // A category counts as editable with the EditExtended right, or with Edit if at least
            // one of its fields is editable without extended edition.
            var editableCategories = metadataInstanceModel.FieldValuesInfos.FieldCategories.Where(x => x.Right.EditExtended || (x.Right.Edit &&
                x.FieldsAndValues.Any(y => !y.Field.RequireExtendedEdition && y.Field.IsEditable)));
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

            // DistinctBy on an anonymous type compares DomainId and RoleId by value. Three rights
            // rows for domain 5 and role 2 across different metadata types therefore yield a
            // single RoleAndDomain.
            var rolesAndDomain = navigationRights.AllUserDomainRoleMetadataRights
                .DistinctBy(rd => new { rd.DomainId, rd.RoleId }).Select(drmr => new RoleAndDomain(RoleService, DomainService)
                {
                    RoleId = drmr.RoleId!,
                    DomainId = drmr.DomainId!
                }).ToList();

            foreach (var category in editableCategories)
            {
                List<FieldAndFieldValueActionViewModel> categoryfieldsThatCanBeSet;
                // Extended edition allows every field of the category, subject only to the
                // composite-key restriction.
                if (category.Right.EditExtended)
                {
                    categoryfieldsThatCanBeSet = category.FieldsAndValues
                                    .Where(f => !onlyForCompositeKey || f.Field.IsPartOfCompositeKey).ToList();
                }
                else
                {
                    // With plain Edit, fields that require extended edition are skipped.
                    categoryfieldsThatCanBeSet = category.FieldsAndValues
                                    .Where(x => !x.Field.RequireExtendedEdition && (!onlyForCompositeKey || x.Field.IsPartOfCompositeKey)).ToList();
                }

                foreach (var categoryField in categoryfieldsThatCanBeSet)
                {
                    FormatFieldValueForRegistration(metadataType, fieldValueCollection, categoryField,
                        userNotificationManager, fieldValueTransformation, tagTransformationManager, MetadataInstanceService!, rolesAndDomain);
                }
            }
            // The domain field is written only on a full pass; a composite-key-only pass leaves it
            // unchanged.
            if (!onlyForCompositeKey)
            {
                SetDomainFieldValue(metadataInstanceModel, metadataType, fieldValueCollection);
            }

            return fieldValueCollection;
        }

        /// <summary>
        /// Writes the model's DomainId into the metadata type's domain field, adding the value or
        /// updating an existing one on behalf of the current user.
        /// </summary>
        protected void SetDomainFieldValue(MetadataInstanceActionViewModel metadataInstanceModel,
            MetadataType metadataType, FieldValueCollection fieldValueCollection)
        {
            var domainField = FieldService.GetDomainField(metadataType);
            var domainFieldValue = FieldValueFactory.Create(metadataType, domainField, metadataInstanceModel.DomainId);
            fieldValueCollection.AddOrUpdate(domainFieldValue, NavigationContextManager!.UserId);
        }

        /// <summary>
        /// Same add-or-update pattern as SetDomainFieldValue, applied to the reference-data flag
        /// taken from the model's FieldValuesInfos.
        /// </summary>
        protected void SetIsReferenceDataFieldValue(MetadataInstanceActionViewModel metadataInstanceModel, MetadataType metadataType, FieldValueCollection fieldValueCollection)
        {
            var isReferenceDataField = FieldService.GetReferenceData(metadataType);
            var isReferenceDataFieldValue = FieldValueFactory.Create(metadataType, isReferenceDataField,
                metadataInstanceModel.FieldValuesInfos.IsReferenceData);
            fieldValueCollection.AddOrUpdate(isReferenceDataFieldValue, NavigationContextManager!.UserId);
        }

        /// <summary>
        /// For every autocomplete field the user may edit, passes its active value to
        /// AutoCompleteAssociationManager, which creates association instances, and collects the
        /// returned results. The category and field selection follows SetFieldValueCollection
        /// without the composite-key option. Only clear-string fields are used, and only when the
        /// model carries a loaded MetadataInstance; otherwise the result is empty.
        /// </summary>
        private IEnumerable<AssociationInstanceResult> AutoCreateAssociationInstances
           (MetadataInstanceActionViewModel metadataInstanceModel, FieldValueCollection fieldValueCollection)
        {
            List<AssociationInstanceResult> associationInstanceResults = new List<AssociationInstanceResult>();
            List<long>? associatedIds = null;
            var editableCategories = metadataInstanceModel.FieldValuesInfos.FieldCategories.Where(x => x.Right.EditExtended || (x.Right.Edit &&
                x.FieldsAndValues.Any(y => !y.Field.RequireExtendedEdition && y.Field.IsEditable)));
            foreach (var category in editableCategories)
            {

                List<FieldAndFieldValueActionViewModel> categoryFieldsThatCanBeSet;
                if (category.Right.EditExtended)
                {
                    categoryFieldsThatCanBeSet = category.FieldsAndValues;
                }
                else
                {
                    categoryFieldsThatCanBeSet = category.FieldsAndValues
                                        .Where(x => !x.Field.RequireExtendedEdition)
                                        .ToList();
                }
                foreach (var categoryField in categoryFieldsThatCanBeSet.Where(fav => fav.Field.ApplyAutoComplete))
                {
                    // The field is reloaded so that its DataType can be checked; the view model's
                    // Field only supplies the Id.
                    var field = FieldService.GetById(categoryField.Field.Id.Value, fetch: false, fetchRowDeleted: false);
                    if (field.DataType.IsClearString() && metadataInstanceModel.MetadataInstance is not null)
                    {
                        // The associated metadata ids are fetched at most once per call, and only
                        // when a qualifying field is found. They are then shared by every later
                        // field.
                        if (associatedIds is null)
                        {
                            associatedIds = AssociationInstanceSearchService!.GetAssociatedMetadataIdsForGivenMetadataId(metadataInstanceModel.MetadataInstance);
                        }
                        var fieldValue = fieldValueCollection.GetActiveFieldValue(field, NavigationContextManager!.ActiveLanguageId, true);
                        // Fields with no active value in the current language produce no
                        // association attempt.
                        if (fieldValue != null)
                        {
                            associationInstanceResults.AddRange(
                                AutoCompleteAssociationManager!.AutoCreateAssociationInstances(metadataInstanceModel.MetadataInstance,
                                associatedIds, fieldValue.Value, NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"), isAdvancedModule: true));
                        }
                    }
                }
            }

            return associationInstanceResults;
        }

        /// <summary>
        /// Adds one ModelState error per invalid field value, keyed by the field label and carrying
        /// the translated "field is required" message. Returns true if any was added. Two invalid
        /// values of the same field add two errors under the same key.
        /// </summary>
        protected bool SetFieldsWithErrorsInModelState(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            var fieldsWithError = new List<Field>();
            foreach (var field in metadataInstanceModel.FieldValuesInfos.GetAllFieldValues())
            {
                if (!field.IsValueValid(FieldService))
                {
                    // The Field entity is reloaded by Id to get its label.
                    fieldsWithError.Add(FieldService.GetById(field.Field!.Id!.Value, false, false));
                }
            }

            foreach (var field in fieldsWithError)
            {
                ModelState.AddModelError(field.GetLabel(), UITranslationProvider.GetLabelFormat("UI.AdvancedModule.MetadataInstanceAction", "errorFieldIsRequired",
                        field.GetLabel()));
            }
            return fieldsWithError.Any();
        }

        /// <summary>
        /// For an existing instance this returns its stored collection, without deleted rows, so
        /// later edits apply on top of it. A new instance gets an empty collection bound to the
        /// metadata type.
        /// </summary>
        protected FieldValueCollection InitializeFieldValueContainer(MetadataInstanceActionViewModel metadataInstanceModel, MetadataType metadataType)
        {
            if (metadataInstanceModel.Id.HasValue)
            {
                var metadata = MetadataInstanceService!.GetById(metadataInstanceModel.Id.Value, false, false);
                return metadata.FieldValues;
            }
            else
            {
                return new FieldValueCollection(FieldService, metadataType);
            }
        }

        /// <summary>
        /// Associations are always attempted. Notifications are skipped when the form is shown as
        /// an advanced search result, which is answered with JSON rather than a page.
        /// </summary>
        protected void AutoCreateAssociationsAndNotifications(MetadataInstanceActionViewModel metadataInstanceModel, FieldValueCollection fieldValueCollection)
        {
            // ToList forces the creation to run once, before the results are checked and iterated.
            var associationInstanceResults = AutoCreateAssociationInstances(metadataInstanceModel, fieldValueCollection).ToList();

            if (associationInstanceResults.Any() && metadataInstanceModel.ConsultationMode != MetadataConsultationModes.ForAdvancedSearchResultDisplay)
            {
                foreach (var result in associationInstanceResults)
                {
                    RegisterAssociationNotification(result);
                }
            }
        }

        /// <summary>
        /// Maps one association result to a notification. The message template is the enum value's
        /// description. Auto-created instances give a success notification carrying the evaluated
        /// main label. Invalid associations and missing associated metadata give errors. The three
        /// "only feeding automatically failed" cases give an info notification. Any other result
        /// value registers nothing.
        /// </summary>
        protected void RegisterAssociationNotification(AssociationInstanceResult associationInstanceResult)
        {
            var notificationMessage = EnumTools.GetDescription(associationInstanceResult.AssociationInstanceResultEnum);
            if (associationInstanceResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.AutoCreatedInstances)
            {
                notificationMessage = GetFormattedResultMessage(associationInstanceResult);

                var notification = new UserNotification("success",
                        notificationMessage, FieldValueEvaluator!.GetFieldValueForString(associationInstanceResult.AssociationInstanceMainLabel, DataUsageEnum.FieldValueToString));
                UserNotificationManager!.RegisterNotification(notification);

            }
            else if (associationInstanceResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.InvalidAssociationInstancesAuto)
            {
                // Unlike the success and info cases, the names are inserted here as stored,
                // without going through the field value evaluator.
                var errorMessage = string.Format(notificationMessage, associationInstanceResult.LinkTypeLabel,
                 associationInstanceResult.FirstMetadataNames, associationInstanceResult.LastMetadataName);

                var errorNotification = new UserNotification("error", errorMessage);
                UserNotificationManager!.RegisterNotification(errorNotification);
            }
            else if (associationInstanceResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.FailedAutoCreationNoAssociatedMetadata)
            {

                var errorNotification = new UserNotification("error", notificationMessage);
                UserNotificationManager!.RegisterNotification(errorNotification);
            }
            else if (associationInstanceResult.AssociationInstanceResultEnum is AssociationInstanceResultEnum.OnlyFeedingAutomaticallyFailedFirstMetaNotFound
                 || associationInstanceResult.AssociationInstanceResultEnum is AssociationInstanceResultEnum.OnlyFeedingAutomaticallyFailedBothMetaNotFound
                  || associationInstanceResult.AssociationInstanceResultEnum is AssociationInstanceResultEnum.OnlyFeedingAutomaticallyFailedLastMetaNotFound)
            {

                notificationMessage = GetFormattedResultMessage(associationInstanceResult);
                var errorNotification = new UserNotification("info", notificationMessage);
                UserNotificationManager!.RegisterNotification(errorNotification);
            }
        }

        /// <summary>
        /// Fills the enum description template: {0} gets the link type label, while {1} and {2} get
        /// the first and last metadata names after evaluation to display strings.
        /// </summary>
        private string GetFormattedResultMessage(AssociationInstanceResult associationInstanceResult)
        {
            var notificationMessage = EnumTools.GetDescription(associationInstanceResult.AssociationInstanceResultEnum);

            return string.Format(notificationMessage, associationInstanceResult.LinkTypeLabel,
                      FieldValueEvaluator!.GetFieldValueForString(associationInstanceResult.FirstMetadataNames, DataUsageEnum.FieldValueToString),
                      FieldValueEvaluator!.GetFieldValueForString(associationInstanceResult.LastMetadataName, DataUsageEnum.FieldValueToString));
        }


        /// <summary>
        /// Streams an attached file only after HaveReadAccess confirms the user may read that field
        /// of that instance and that the path really belongs to it. Otherwise the user is
        /// redirected to the rights error page.
        /// </summary>
        public IActionResult DownloadAttachedFile(string filepath, long fieldId, long metadataInstanceId)
        {
            if (!HaveReadAccess(fieldId, metadataInstanceId, filepath))
            {
                Logger.Error("The requested file " + filepath + " doesn't seem to be accessible with your rights. Abort the operation");
                return RedirectToAction("RightError", "Errors");
            }
            var attachedFile = MetadataFileAttachmentUpdateService.GetAttachedFile(filepath);
            var memoryFile = attachedFile.GetAsMemoryFile("application/octet-stream", false);
            // The stream is rewound so File sends it from the first byte.
            memoryFile.FileContent.Position = 0;
            // The stored name is expected to carry a prefix ending at the first underscore. Split
            // with a count of 2 keeps everything after it, so "ab12_report_v2.pdf" is downloaded
            // as "report_v2.pdf".
            memoryFile.Filename = memoryFile.Filename.Split('_', 2)[1];
            return File(memoryFile.FileContent, memoryFile.FileMIMEType, memoryFile.Filename);
        }

        /// <summary>
        /// True only when a rights row grants read on the instance's metadata type, the field's
        /// category and the instance's domain for one of the roles active in the current domain,
        /// and the path is an active value of that field.
        /// </summary>
        private bool HaveReadAccess(long fieldId, long metadataInstanceId, string filepath)
        {
            MetadataInstance metadata = MetadataInstanceService!.GetById(metadataInstanceId, false, false);
            var activeRoles = NavigationContextManager!.ActiveRoleIdsForCurrentDomain.ToList();
            var field = FieldService!.GetById(fieldId, fetch: false, fetchRowDeleted: false);
            var haveReadAccess = ActiveUserRightsProvider.GetNavigationRights(false).AllUserDomainRoleMetadataRights.Any(r =>
                                    r.MetadataTypeId == metadata.MetadataTypeId
                                    && r.FieldCategoryId == field.FieldCategoryId
                                    && r.DomainId == metadata.GetDomainId()
                                    && activeRoles.Contains(r.RoleId!.Value)
                                    && r.AllowRead);
            // The file must be one this field of the element stores, which the rights above cover.
            return haveReadAccess && metadata.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive).Any(fv => fv.FieldId == fieldId && fv.Value == filepath);
        }

        /// <summary>
        /// Decides whether the current user may open the instance and, if so, switches the
        /// navigation context to the instance's domain. localRedirect is always null on return.
        /// Example: the user reads domain 7 through roles 1 and 3, and only role 3 is selected. The
        /// active roles become {3}, and access needs a role-3 read row for the instance's metadata
        /// type.
        /// </summary>
        protected bool CheckNavigationRights(CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights, MetadataInstance metadataInstance, out IActionResult? localRedirect)
        {
            localRedirect = null;
            // Only rows for the instance's domain that allow reading are kept; both later checks
            // work from this list.
            var rightsFromUserDomains = navigationRights.AllUserDomainRoleMetadataRights.Where(drmr =>
                        drmr.DomainId == metadataInstance.GetDomainId() &&
                        drmr.AllowRead).ToList();

            var selectedRoleIds = NavigationContextManager!.SelectedRoleIds;

            var activeRoleForMetadataDomain = rightsFromUserDomains
                .Where(drmr => selectedRoleIds.Contains(drmr.RoleId!.Value))
                .Select(drmr => drmr.RoleId!.Value).Distinct();

            var hasMetadataRights = rightsFromUserDomains.Any(drmr =>
                  activeRoleForMetadataDomain.Contains(drmr.RoleId!.Value!)
                  && drmr.MetadataTypeId == metadataInstance.MetadataTypeId
                  && drmr.AllowRead);

            if (!hasMetadataRights)
            {
                return false;
            }

            // The workflow state check applies only to instances that have a state; instances
            // without one pass.
            var allowedState = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
            if (metadataInstance.StateId.HasValue)
            {
                if (!allowedState.Contains(metadataInstance.StateId.Value))
                    return false;
            }
            // These side effects happen only after every check has passed. The cached
            // "NavigationMenu" is removed so it is rebuilt for the new domain.
            ApplyDomainNavigation(metadataInstance, activeRoleForMetadataDomain);
            ContextAccessor!.RemoveFromSession("NavigationMenu");
            return true;

        }

        /// <summary>
        /// Sets the active roles and then the active domain of the navigation context to those of
        /// the instance.
        /// </summary>
        private void ApplyDomainNavigation(MetadataInstance metadataInstance, IEnumerable<long> activeRoleForMetadataDomain)
        {
            NavigationContextManager!.ActiveRoleIdsForCurrentDomain = activeRoleForMetadataDomain;
            NavigationContextManager.ActiveDomain = metadataInstance!.GetDomain();
        }


        /// <summary>
        /// Marks the instance and its descendants as logically deleted in a background task started
        /// with Task.Run and not awaited, so this returns before the deletion finishes. The
        /// hierarchy criteria, rights and acting user are gathered on the calling thread first. The
        /// task only uses these captured values and the services.
        /// </summary>
        protected void MetadataInstanceCascadeDeletion(MetadataInstance metadataInstance)
        {
            var criteria = MetadataInstanceCascadeDeletionService.GetHierarchyCriteriaForCascadeDeletion
                (metadataInstance.MetadataType);
            criteria.LoadRightsForAdvancedAnalysis(NavigationContextManager!,
                ActiveUserRightsProvider.GetNavigationRights(false));
            var triggerUser = NavigationContextManager!.User;

            Task.Run(() =>
            {
                var metadataInstances = MetadataInstanceCascadeDeletionService!.GetTopDownMetadataInstances
                    (criteria, metadataInstance);

                if (metadataInstances.Any())
                    MetadataInstanceManagementService!.LogicalDelete(metadataInstances, triggerUser.Id!);
            });
        }

        /// <summary>
        /// Depth-first removal by ElementId. At each level the first matching node is removed after
        /// the loop, so the list is not changed while it is being enumerated. Siblings before the
        /// match are searched recursively; the matched node's children and later siblings are not.
        /// Example: [A(children [X id 5]), B id 5] removes X, then B. A missing id changes nothing.
        /// </summary>
        protected void DeleteNode(IList<PortalMenuEntryModel> nodes, long id)
        {
            PortalMenuEntryModel? nodeToDelete = null;
            foreach (var element in nodes)
            {
                if (element.ElementId == id)
                {
                    nodeToDelete = element;
                    break;
                }
                else
                {
                    DeleteNode(element.Children, id);
                }
            }
            if (nodeToDelete != null)
                nodes.Remove(nodeToDelete);
        }

        /// <summary>
        /// Applies the DeleteNode logic to each id in turn, recursing with a one-item id list.
        /// </summary>
        protected void DeleteNodes(IList<PortalMenuEntryModel> nodes, IList<long> ids)
        {
            PortalMenuEntryModel? nodeToDelete = null;
            foreach (var nodeId in ids)
            {
                foreach (var element in nodes)
                {
                    if (element.ElementId == nodeId)
                    {
                        nodeToDelete = element;
                        break;
                    }
                    else
                    {
                        DeleteNodes(element.Children, IEnumerableTools.SingleItemAsList(nodeId));
                    }
                }
                if (nodeToDelete != null)
                    nodes.Remove(nodeToDelete);
            }
        }

        /// <summary>
        /// Registers an error notification that names the requested id, which may be null, then
        /// redirects to the generic error page with an empty errorMessage.
        /// </summary>
        protected IActionResult MetadataNotExistOrDeleted(long? metadataId = null)
        {
            string message = UITranslationProvider.GetLabelFormat("Generic.Errors", "metadataNotExist", metadataId);
            var notification = new UserNotification("error", message);
            UserNotificationManager!.RegisterNotification(notification);
            return RedirectToAction("Error", "Errors", new { errorMessage = string.Empty });
        }

        /// <summary>
        /// Queues the generic translated "invalid form" error notification for the current user.
        /// </summary>
        protected void GenerateInvalidFormNotification()
        {
            var message = UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm");
            var invalidFormNotification = new UserNotification("error", message);
            UserNotificationManager!.RegisterNotification(invalidFormNotification);
        }

        /// <summary>
        /// Fills the tag panel for a saved instance; an instance without an Id leaves the model
        /// untouched. Assignment and creation rights are checked in the instance's domain. Tags are
        /// listed by descending Priority, so priorities 1, 5, 3 are shown as 5, 3, 1. The delete
        /// icon is shown only with the assignment right.
        /// </summary>
        protected void LoadTagsModel(TagsFromMetadataViewModel model, MetadataInstance metadata, bool fromImpactAnalysis = false)
        {
            if (metadata.Id is null)
                return;

            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

            model.MetadataId = metadata.Id!.Value;
            model.FromImpactAnalysis = fromImpactAnalysis;

            var tags = TagAssignmentManagementService.GetTagsForMetadataId(metadata.Id!.Value);
            model.SelectedListChoices = tags.Select(t => t.Id!.Value).ToList();

            model.HasAssignmentRight = UserSecurityService.CheckUserAccessForApplicationFeature(
                                            "FunctionalityAccess_TagAssignment", metadata.GetDomainId(), navigationRights);
            model.HasCreationRight = UserSecurityService.CheckUserAccessForApplicationFeature(
                                            "FunctionalityAccess_TagCreation", metadata.GetDomainId(), navigationRights);

            var orderedTags = tags.OrderByDescending(t => t.Priority);
            string defaultColor = GetDefaultTagColor();

            foreach (var tag in orderedTags)
            {
                var tagModel = new TagViewModel();
                tagModel.Load(tag, UriGenerator);
                // Tags without their own color use the theme main color, which is an empty string
                // when that setting is absent.
                tagModel.Color = string.IsNullOrEmpty(tag.Color) ? defaultColor : tag.Color;
                tagModel.DisplayDeleteIcon = model.HasAssignmentRight;
                model.AssignedTags.Add(tagModel);
            }
        }

        /// <summary>
        /// Read-only version of LoadTagsModel: no rights are loaded and no delete icons are shown.
        /// It expects the instance to have an Id.
        /// </summary>
        protected void LoadTagsModelForPreview(TagsFromMetadataViewModel model, MetadataInstance metadata)
        {
            model.MetadataId = metadata.Id!.Value;

            var orderedTags = TagAssignmentManagementService.GetTagsForMetadataId(metadata.Id!.Value)
                                    .OrderByDescending(t => t.Priority);
            string defaultColor = GetDefaultTagColor();

            foreach (var tag in orderedTags)
            {
                var tagModel = new TagViewModel();
                tagModel.Load(tag, UriGenerator);
                tagModel.Color = string.IsNullOrEmpty(tag.Color) ? defaultColor : tag.Color;
                tagModel.DisplayDeleteIcon = false;
                model.AssignedTags.Add(tagModel);
            }
        }

        /// <summary>
        /// Returns the "UICustomization_ThemeMainColor" application setting as a string, or an
        /// empty string when it is not defined.
        /// </summary>
        private string GetDefaultTagColor()
        {
            var appColor = "";
            var appSetting = ApplicationSettingService.GetByKey("UICustomization_ThemeMainColor", false);

            if (appSetting != null)
            {
                appColor = appSetting.GetStringValue();
            }

            return appColor;
        }

        /// <summary>
        /// When a portal menu is cached in session and the type appears in the portal, the
        /// instance's node is removed and the menu is stored again so the session holds the pruned
        /// tree. The background cascade deletion is then started.
        /// </summary>
        protected void MetadataInstanceActionDelete(MetadataInstance metadataInstance)
        {
            if (ContextAccessor!.KeyExistsInSession(SessionKeys.PortalMenu) && metadataInstance.MetadataType.ShowInPortalMenu)
            {
                var portalMenu = ContextAccessor!.GetElementInSession<PortalMenuViewModel>(SessionKeys.PortalMenu);

                DeleteNode(portalMenu!.MetadataTypes, metadataInstance.Id!.Value);
                ContextAccessor!.SetElementInSession(SessionKeys.PortalMenu, portalMenu);
            }
            MetadataInstanceCascadeDeletion(metadataInstance);
        }

        /// <summary>
        /// Prepares the model before saving. An existing instance is reloaded, rights are loaded
        /// for the model's domain (which must be set), and the history right is computed. For
        /// existing instances the subscription panel is also filled, with the metadata counted as
        /// functional when its family's InternalName is "Functional".
        /// </summary>
        protected void PrepareModelForSave(MetadataInstanceActionViewModel metadataInstanceModel,
            MetadataStructure? structure, List<long> rolesForRights, CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights,
            CalreVik.BLL.Services.DataQuality.IDataQualityReadoutService dataQualityService)
        {
            if (metadataInstanceModel.Id.HasValue)
            {
                metadataInstanceModel.MetadataInstance = MetadataInstanceService!.GetById(metadataInstanceModel.Id.Value,
                    false, false);
            }

            metadataInstanceModel.LoadRights(structure!, navigationRights, rolesForRights, metadataInstanceModel.DomainId!.Value);
            metadataInstanceModel!.Rights.AllowHistory = UserHasAccessToApplicationFeature("FunctionalityAccess_ShowHistory",
                                                        new List<long>() { metadataInstanceModel.DomainId!.Value }, navigationRights!);
            if (!metadataInstanceModel.IsNew)
            {
                var isFunctionalMetadata = structure?.MetadataType?.MetadataCategory?.MetadataFamily?.InternalName == "Functional";
                metadataInstanceModel.SubscriptionActionViewModel?.Load
                    (BuildSubscription(metadataInstanceModel.Id.Value, false), isFunctionalMetadata, false);
            }
        }

        /// <summary>
        /// Returns false only when ModelState was valid and SetFieldsWithErrorsInModelState then
        /// added field errors. An already invalid ModelState yields true and adds no field errors.
        /// </summary>
        protected bool CheckValidationForm(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            if (ModelState.IsValid)
            {
                // Item non conforme à la définition du formulaire
                bool errorFound = SetFieldsWithErrorsInModelState(metadataInstanceModel);
                if (errorFound)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Advanced search result display is answered with a JSON error object. Every other mode
        /// queues the invalid-form notification and re-renders the form through
        /// RedirectGenericFailure.
        /// </summary>
        protected IActionResult RedirectInvalidForm(MetadataInstanceActionViewModel metadataInstanceModel, MetadataStructure? structure,
            CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights)
        {
            if (metadataInstanceModel.ConsultationMode == MetadataConsultationModes.ForAdvancedSearchResultDisplay)
            {
                return new JsonResult(new
                {
                    hasError = true,
                    errorMessage = UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm"),
                });

            }
            else
            {
                // attention : si le formulaire n'est pas validé, il faut pouvoir garder la structure pour que l'utilisateur revalide ce qui a été modifié
                // => sans recharger la structure à partir de la base (il serait obligé de répéter la modification)
                GenerateInvalidFormNotification();
                return RedirectGenericFailure(metadataInstanceModel, structure, navigationRights);
            }

        }

        /// <summary>
        /// Re-renders the action view with the values the user entered merged back into the
        /// structure. Portal navigation also reloads the domains the user can choose.
        /// </summary>
        protected IActionResult RedirectGenericFailure(MetadataInstanceActionViewModel metadataInstanceModel,
            MetadataStructure? structure, CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights)
        {
            metadataInstanceModel.FieldValuesInfos.MergeStructureWithUserValues(structure!, navigationRights!);
            if (metadataInstanceModel.ConsultationMode == MetadataConsultationModes.ForPortalNavigation)
            {
                SetContextFailureForPortal(metadataInstanceModel, structure!, navigationRights!);
            }
            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", metadataInstanceModel);
        }

        private void SetContextFailureForPortal(MetadataInstanceActionViewModel metadataInstanceModel,
            MetadataStructure structure, CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights)
        {
            // on récupère les catégories visibles, on vérifie qu'il n'y a pas de champs sans valeur, dans ce cas, on récupère le fieldCategoryId.
            // on utilise ces fieldcategory ids pour récupérer les domaines sélectionables
            var mandatoryFieldsCategories = structure!.FieldCategories.Where(
                x => x.FieldCategory.IsVisible &&
                x.Fields.Any(f => f.IsMandatory)).Select(fc => fc.FieldCategory.Id!.Value).ToList();
            // Only domains whose edition rights cover every visible category with a mandatory
            // field are offered.
            var selectableDomain = LoadDomainSelectable(structure.MetadataType.Id!.Value, mandatoryFieldsCategories, navigationRights);

            metadataInstanceModel.LoadDomains(selectableDomain);
        }

        /// <summary>
        /// Groups the user's edition rights for the metadata type by domain. A domain is kept when
        /// its rows cover every mandatory category id. Example: for mandatory {10, 11}, a domain
        /// with rights on 10, 11 and 12 is kept and a domain with only 10 is dropped. An empty list
        /// keeps every domain with any edition right. Rows without a domain are ignored. The list
        /// must not be null.
        /// </summary>
        protected List<Domain> LoadDomainSelectable(long metadataTypeId, List<long>? mandatoryFieldsCategories, CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRights)
        {
            var domainSelectable = new List<Domain>();
            var activeRoleForMetadataValue =
                    navigationRights.AllUserDomainRoleMetadataRights.Where(drmr =>
                        drmr.MetadataTypeId == metadataTypeId &&
                        drmr.AllowEdition).GroupBy(fc => fc.DomainId).ToList();
            foreach (var fieldCategoriesWithEditionRight in activeRoleForMetadataValue)
            {
                if (mandatoryFieldsCategories!.All(fci => fieldCategoriesWithEditionRight.Select(fc => fc.FieldCategoryId)
                    .Contains(fci)))
                {
                    if (fieldCategoriesWithEditionRight.Key.HasValue)
                    {
                        domainSelectable.Add(DomainService!.GetById(fieldCategoriesWithEditionRight.Key.Value, false, false));
                    }
                }
            }

            return domainSelectable;
        }

        /// <summary>
        /// Builds the consultation view model for an existing instance, which must be non-null and
        /// have an Id. The structure is loaded for the roles active in the current domain and the
        /// evaluator context is set before the model loads its values. Tags, subscription and, for
        /// instances with a state, a new workflow transition panel are then filled. Empty field
        /// values are hidden.
        /// </summary>
        protected MetadataInstanceActionViewModel CreateModel(
                                 MetadataInstance? metadataInstance,
                                 MetadataType metadataType,
                                 CalreVik.BLL.Services.NavigationContext.INavigationRightsCache navigationRightsCache,
                                 MetadataConsultationModes metadataConsultationMode,
                                 MetadataInstance? initialMetadataInstance = null)
        {
            var rolesForRights = NavigationContextManager!.ActiveRoleIdsForCurrentDomain.ToList();

            var structure = MetadataStructureWithRightsService!.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.Fidel | FieldVisibilityFilter.Action, CategoryVisibilityFilter.Action | CategoryVisibilityFilter.MetadataCreationWithInheritance), rolesForRights);

            // Must run before InnerLoad, since the evaluator passed to the model is used to render
            // its values.
            FieldValueEvaluator!.SetContext(metadataConsultationMode, new CalreVik.BLL.Services.Security.UserRights(navigationRightsCache!),
                NavigationContextManager.User);

            var metadataInstanceActionViewModel = new MetadataInstanceActionViewModel(
                                 MetadataTypeColorService, WorkflowService,
                                 PortalMenuService, FieldValueEvaluator, UriGenerator,
                                 MetadataTypePictureService, MetadataTypeManagementService, UserCommentsRightService, DataQualityRightService, DataQualityService, TaskRightService);

            metadataInstanceActionViewModel.InnerLoad(metadataInstance, structure, rolesForRights,
                TranslationContext, UserService, navigationRightsCache!, NavigationContextManager, DataQualityService!, DataQualityPictureService!,
                 metadataConsultationMode, MetadataInstanceService!, MetadataUrlProvider!, UpdateWorkflowService!, MetadataInstanceHierarchyService, WorkflowEngine!, false, initialMetadataInstance);

            LoadTagsModel(metadataInstanceActionViewModel.TagsModel, metadataInstance!,
                metadataConsultationMode == MetadataConsultationModes.ForAdvancedSearchResultDisplay);

            var isFunctionalMetadata = metadataType?.MetadataCategory?.MetadataFamily?.InternalName == "Functional";
            metadataInstanceActionViewModel.SubscriptionActionViewModel.Load
                (BuildSubscription(metadataInstance!.Id!.Value, false), isFunctionalMetadata, false);
            if (metadataInstance.State != null)
            {
                metadataInstanceActionViewModel.WorkflowTransitionAction = new WorkflowTransitionActionModel();
                metadataInstanceActionViewModel.WorkflowTransitionAction.Load(metadataInstance.Id!.Value, metadataInstance.State, TargetWorkflowEnum.MetadataInstance);
            }

            metadataInstanceActionViewModel.FieldValuesInfos.HideEmptyFieldValues = true;
            return metadataInstanceActionViewModel;
        }

        /// <summary>
        /// Builds and persists the instance under the "Advanced module" label for the acting user.
        /// When an id comes back, the model receives that id and the reloaded instance before
        /// associations are auto-created, since that step skips models without a MetadataInstance.
        /// A cached portal menu is dropped if the result asks for a refresh. Without an id the
        /// result is returned as is.
        /// </summary>
        protected CalreVik.BLL.Services.Meta.MetadataInstances.MetadataInstanceResult GenericSave(
            MetadataInstanceActionViewModel metadataInstanceModel,
          MetadataType metadataType, FieldValueCollection fieldValueCollection)
        {
            var metadataInstance = BuildMetadataInstance(metadataInstanceModel, metadataType, fieldValueCollection);

            var result = MetadataInstanceManagementService!.Update(metadataInstance, NavigationContextManager!.ActiveLanguageId!.Value, "Advanced module", NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));

            if (result.MetadataInstanceId != null)
            {
                metadataInstanceModel.Id = result.MetadataInstanceId;
                metadataInstanceModel.MetadataInstance = MetadataInstanceService!.GetById(metadataInstanceModel.Id.Value, false, false);

                AutoCreateAssociationsAndNotifications(metadataInstanceModel, fieldValueCollection);

                if (result.RefreshPortal && ContextAccessor!.KeyExistsInSession(SessionKeys.PortalMenu))
                    ContextAccessor!.RemoveFromSession(SessionKeys.PortalMenu);
            }

            return result;
        }

        /// <summary>
        /// Builds an empty creation model. A domainId of 0 means the navigation context's active
        /// domain. The structure is loaded for the selected roles the user holds in that domain,
        /// with numeric fields included as well. The resolved domain is set on the model after
        /// InnerLoad.
        /// </summary>
        protected MetadataInstanceActionViewModel DefineGenericModelForCreation(IFieldValueEvaluator fieldValueEvaluator,
            MetadataType metadataType, MetadataConsultationModes metadataConsultation, long domainId, bool haveMetadataTypeAncestry = false)
        {
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
            long? currentDomainId = domainId;
            if (currentDomainId == 0)
            {
                currentDomainId = NavigationContextManager!.ActiveDomain!.Id;
            }

            var selectedRolesId = NavigationContextManager!.SelectedRoleIds.ToList();
            var currentRoles = navigationRights.AllUserRoleAndDomains
                 .Where(rd => selectedRolesId.Contains(rd.RoleId!.Value)
                     && rd.DomainId == currentDomainId)
                 .Select(rd => rd.RoleId!.Value).ToList();
            var metadataInstanceForCreation = new MetadataInstanceActionViewModel(
                MetadataTypeColorService, WorkflowService,
                PortalMenuService, fieldValueEvaluator,
                UriGenerator, MetadataTypePictureService, MetadataTypeManagementService, UserCommentsRightService, DataQualityRightService, DataQualityService, TaskRightService);

            var structureParameters = new MetadataStructureParameters(
                metadataType,
                true,
                FieldVisibilityFilter.Fidel | FieldVisibilityFilter.Action | FieldVisibilityFilter.Numeric,
                CategoryVisibilityFilter.Action | CategoryVisibilityFilter.MetadataCreationWithInheritance);
            var structure = MetadataStructureWithRightsService!.GetMetadataStructureForRights(structureParameters, currentRoles);

            metadataInstanceForCreation.InnerLoad(structure, navigationRights, metadataConsultation,
                MetadataInstanceService!, MetadataUrlProvider!, UpdateWorkflowService!, NavigationContextManager.ActiveLanguage, haveMetadataTypeAncestry);
            metadataInstanceForCreation.DomainId = currentDomainId;
            return metadataInstanceForCreation;
        }
    }
}
