/*
 * Supplies the shared steps that the metadata instance controllers use to show, create, edit,
 * save, duplicate-check and delete metadata instances. A typical save first converts the posted
 * field values into a FieldValueCollection with SetFieldValueCollection. It then looks for
 * composite-key duplicates with SearchDuplicates and persists through GenericSave, which builds
 * the entity, updates it, reloads it and auto-creates associations that are turned into user
 * notifications. The display side checks rights with CheckNavigationRights and
 * CheckMetadataCanBeDisplayed and then builds view models with CreateModel or
 * DefineGenericModelForCreation, including tags and favorites. FieldValueEvaluator is one shared
 * instance whose context must be set with SetContext before it renders values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Tags;


using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Security.UserMetadataRights;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Areas.Common.Models.Tags;
using CalreVik.Front.UI.Areas.Common.Models.Workflows;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;

using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// Base controller for metadataInstance actions
    /// </summary>
    public class MetadataInstanceActionControllerBase : EntityWithFieldValueController
    {
        /// <summary>
        /// Shared evaluator that renders field values. SearchDuplicates and CreateModel reset its
        /// context (consultation mode, rights, user) before loading models, so its output depends
        /// on the last SetContext call.
        /// </summary>
        protected CalreVik.BLL.Services.FieldValues.IFieldValueEvaluator FieldValueEvaluator;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fieldValueEvaluator"></param>
        /// <param name="fieldValueFactory"></param>
        /// <param name="logger"></param>
        public MetadataInstanceActionControllerBase(CalreVik.BLL.Services.FieldValues.IFieldValueEvaluator fieldValueEvaluator, CalreVik.BLL.Core.Factories.Meta.FieldValueFactory fieldValueFactory, NLog.ILogger logger = null) : base(fieldValueFactory, logger ?? Logger)
        {
            // The logger passed to the base falls back to the static class logger. Static fields
            // are initialised before any instance exists, so the fallback is available inside the
            // base constructor call.
            FieldValueEvaluator = fieldValueEvaluator;
        }

        /// <summary>
        /// Returns a list of duplicates based on composite key
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="fieldValueCollection"></param>
        /// <param name="metadataUrlProvider"></param>
        /// <param name="consultationMode"></param>
        /// <param name="parentId"> Parent Id for metadata in State Proposal </param>
        /// <returns></returns>
        protected DuplicateMetadataListModel SearchDuplicates(MetadataInstanceActionViewModel metadataInstanceModel, CalreVik.BLL.Core.Collections.Fields.FieldValueCollection fieldValueCollection, CalreVik.BLL.Services.NavigationUrl.IMetadataUrlProvider metadataUrlProvider, CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes consultationMode, long? parentId = null)
        {
            // The model starts empty and is returned as is whenever no duplicate survives the
            // checks below.
            DuplicateMetadataListModel model = new DuplicateMetadataListModel(UriGenerator, FieldValueEvaluator);

            // When the user has already chosen to create despite duplicates, the search is skipped
            // and an empty model is returned.
            if (!metadataInstanceModel.ForceCreationIfDuplicate)
            {
                // Search by composite key
                CompositeKeyResult result = CompositeKeyComputationService.ComputeKey(fieldValueCollection);
                // A key that cannot be computed (for example, missing key values) means no
                // duplicate search is done.
                if (result.ComputationSuccess)
                {
                    // Exclude entity itself from search results
                    List<MetadataInstance> duplicates = MetadataInstanceSearchService.GetByCompositeKey(result.HashedKey, null).Where(m => m.Id != metadataInstanceModel.Id).ToList();
                    // Only key matches other than the edited instance itself reach the ancestor
                    // comparison. A new instance with a null Id never equals a stored Id.
                    if (duplicates.Count > 0)
                    {
                        // Duplicates only count when they also share parents with the current
                        // instance. This list collects those that do.
                        List<MetadataInstance> duplicatesWithSameAncestors = new List<MetadataInstance>();

                        // Search if there are parents on metadata
                        if (metadataInstanceModel.MetadataInstance != null)
                        {
                            //retrieve same parent for direct parents
                            duplicatesWithSameAncestors = MetadataInstanceHierarchyService.CompareParentsBetweenMetadataInstances(metadataInstanceModel.MetadataInstance, duplicates);
                        }
                        else
                        {
                            // The "Parent" termination identifies which element of an association
                            // points at the parent metadata. It is used both for the reference
                            // parents and for each duplicate's parents.
                            AssociationLinkTermination linkTerminationParent = AssociationLinkTerminationService.GetByName("Parent");
                            // Reference parent ids for an instance not yet persisted. If neither
                            // branch below fills the list, it stays empty, and only duplicates
                            // without any parent then match.
                            List<long> linkedMetadatasIds = new List<long>();
                            // An explicit parentId takes precedence over looking up the ancestry
                            // of an initial metadata.
                            if (parentId != null)
                            {
                                //specific case for proposal creation, the parent is specified by the front in order to reach the referential
                                linkedMetadatasIds.Add(parentId.Value);
                            }
                            else if (metadataInstanceModel.AssociationsShouldBeDuplicate)
                            {
                                // we look for the ancestries of the original metadata for duplication or metadata to revert
                                if (metadataInstanceModel.InitialMetadataId != null)
                                {
                                    // Loads the source metadata of a duplication or revert so that
                                    // its parents become the reference set.
                                    MetadataInstance initialMetadataInstance = MetadataInstanceService.GetById(metadataInstanceModel.InitialMetadataId.Value);
                                    // Fetches the associations in which the initial metadata is
                                    // the child.
                                    IList<AssociationInstance> associationInstancesWithInitialMetadataAsChild = MetadataInstanceHierarchyService.GetAssociationsAncestries(new List<MetadataInstance>() { initialMetadataInstance });
                                    // Each association is reduced to the MetadataId of its parent
                                    // element. First expects every such association to have an
                                    // element with the parent termination.
                                    linkedMetadatasIds = associationInstancesWithInitialMetadataAsChild.Select(a =>
                                                                a.InstanceElements.First(ie => ie.ElementDefinition.AssociationLinkTerminationId == linkTerminationParent.Id).MetadataId.Value).ToList();
                                }
                            }

                            // Retriewe the links of the duplicated metadata
                            IList<AssociationInstance> associationInstancesWithDuplicatedMetadataAsChild = MetadataInstanceHierarchyService.GetAssociationsAncestries(duplicates);

                            // The "Child" termination is used to pick, for each duplicate, only
                            // the associations in which that duplicate is the child.
                            AssociationLinkTermination linkTerminationChild = AssociationLinkTerminationService.GetByName("Child");

                            //retrieve same parent for each generation
                            foreach (MetadataInstance metadataInstanceToCompare in duplicates)
                            {
                                // Filters the bulk-loaded ancestries down to those whose child
                                // element is this particular duplicate.
                                var associationInstanceToCompare = associationInstancesWithDuplicatedMetadataAsChild.Where(a => a.InstanceElements.Any(ie => ie.MetadataId == metadataInstanceToCompare.Id && ie.ElementDefinition.AssociationLinkTerminationId == linkTerminationChild.Id)).ToList();
                                // Projects those associations to the parent metadata ids of the
                                // duplicate, using the same parent termination as the reference
                                // set.
                                var linkedMetadataDuplicatedIds = associationInstanceToCompare.Select(a =>
                                        a.InstanceElements.First(ie => ie.ElementDefinition.AssociationLinkTerminationId == linkTerminationParent.Id).MetadataId.Value);
                                // Requires the two parent sets to match exactly. With reference
                                // {5,7} and duplicate {5,7}, the intersection is 2 and the max is
                                // 2, so it matches. With duplicate {5}, the intersection is 1 and
                                // the max is 2, so it is rejected. Two empty sets give 0 == 0,
                                // which matches.
                                if (linkedMetadatasIds.Intersect(linkedMetadataDuplicatedIds).Count() == Math.Max(linkedMetadatasIds.Count, linkedMetadataDuplicatedIds.Count()))
                                {
                                    // Only duplicates with identical parents are kept and shown to
                                    // the user.
                                    duplicatesWithSameAncestors.Add(metadataInstanceToCompare);
                                }
                            }
                        }

                        // If key matches exist but none share parents, the model stays empty and
                        // creation is not blocked.
                        if (duplicatesWithSameAncestors.Any())
                        {
                            // Logs a readable summary of the composite key values that collided.
                            Logger.Info("Metadata with same composite key detected : " + result.StringSummary(UITranslationProvider));
                            // Rights are read once here and shared by the evaluator context and
                            // the model load, so both apply the same rights.
                            INavigationRightsCache cache = ActiveUserRightsProvider.GetNavigationRights(false);
                            // The evaluator context must be set before model.Load, because the
                            // load renders duplicate labels through this evaluator.
                            FieldValueEvaluator.SetContext(consultationMode, new UserRights(cache), NavigationContextManager.User);
                            // Fills the model with the duplicates, their navigation URLs and the
                            // rights needed to display them.
                            model.Load(duplicatesWithSameAncestors, metadataUrlProvider, cache, NavigationContextManager, ContextAccessor);
                        }
                    }
                }
            }

            // The caller checks the model's contents to decide whether to warn about duplicates or
            // go ahead.
            return model;
        }

        /// <summary>
        /// Builds the favorite entity
        /// </summary>
        /// <param name="metadataInstanceId"></param>
        /// <returns></returns>
        protected CalreVik.BLL.Core.Entities.Meta.Favorite BuildFavorite(long metadataInstanceId)
        {
            // Resolves the favorite service from the container on each call instead of holding it
            // as a field.
            var service = GetService<CalreVik.BLL.Core.Services.Abstractions.IFavoriteService>();

            // Find if exists
            CalreVik.BLL.Core.Entities.Meta.Favorite result = service.GetByValues(NavigationContextManager.UserId.Value, metadataInstanceId);
            // An existing favorite of the current user for this metadata is returned as stored.
            // This requires a resolved UserId, since .Value is read.
            if (result != null)
            {
                return result;
            }

            // Create transient favorite is it doesn't exists
            result = new CalreVik.BLL.Core.Entities.Meta.Favorite();
            // Otherwise a new, unsaved favorite is built for the current user and metadata.
            // Nothing is persisted here.
            result.MetadataId = metadataInstanceId;
            result.UserId = NavigationContextManager.UserId.Value;
            return result;
        }

        /// <summary>
        /// Sets the workflow transition action for the given model
        /// </summary>
        /// <param name="model"></param>
        /// <param name="metadataInstance"></param>
        protected void BuildWorkflowTransition(ref MetadataInstanceActionViewModel model, MetadataInstance metadataInstance)
        {
            // Instances without a workflow state leave the transition action untouched.
            if (metadataInstance.State != null)
            {
                // The model's WorkflowTransitionAction must already exist, because it is loaded
                // and not created here. GetValueOrThrow requires a persisted instance.
                model.WorkflowTransitionAction.Load(metadataInstance.Id.GetValueOrThrow(), metadataInstance.State, CalreVik.Contracts.Constants.Workflows.TargetWorkflowEnum.MetadataInstance);
            }
        }

        /// <summary>
        /// Builds metadataInstance entity from the model
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="metadataType"></param>
        /// <param name="fieldValueCollection"></param>
        /// <returns> The metadataInstance entity</returns>
        protected MetadataInstance BuildMetadataInstance(MetadataInstanceActionViewModel metadataInstanceModel, MetadataType metadataType, FieldValueCollection fieldValueCollection)
        {
            // Either a fresh entity for creation or the stored one for editing. Both then get the
            // posted values merged in.
            MetadataInstance result;

            // Build entity
            if (metadataInstanceModel.IsNew)
            {
                // A new instance is built with the services it needs and bound to the given type.
                // It has no Id until saved.
                result = new MetadataInstance(TranslationContext, FieldService, MetadataTypeService, StateService, DomainService);
                result.MetadataTypeId = metadataType.Id;
            }
            else
            {
                // forceReload fetches the stored instance fresh instead of reusing an already
                // loaded copy, so the merge applies to current data.
                result = MetadataInstanceService.GetById(metadataInstanceModel.Id.GetValueOrThrow(), forceReload: true);
            }
            // Merges the converted posted values into the entity's own collection. For an edit,
            // stored values that were not posted remain.
            result.FieldValues.MergeFromCollection(fieldValueCollection);
            // The composite key is recomputed from the merged collection, so it reflects the final
            // values and not only the posted subset.
            result.CompositeKey = CompositeKeyComputationService.ComputeKey(result.FieldValues).HashedKey;

            return result;
        }
        /// <summary>
        /// Build the field value collection for metadataInstance definition
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="metadataType"></param>
        /// <param name="fieldValueCollection"></param>
        /// <param name="userNotificationManager"></param>
        /// <param name="onlyForCompositeKey">Specify if we have to convert only the fields concerned by the composite key </param>
        /// <param name="fieldValueTransformation"></param>
        /// <param name="tagTransformationManager"></param>
        /// <returns></returns>
        protected FieldValueCollection SetFieldValueCollection(MetadataInstanceActionViewModel metadataInstanceModel, MetadataType metadataType, FieldValueCollection fieldValueCollection, IUserNotificationManager userNotificationManager, IFieldValueTransformation fieldValueTransformation, CalreVik.BLL.Services.Abstractions.TagTransformationManager.ITagTransformationManager tagTransformationManager, bool onlyForCompositeKey = false)
        {
            // The factory needs the active language and user before any value is created, because
            // FormatFieldValueForRegistration builds values through it.
            FieldValueFactory.SetContext(NavigationContextManager.ActiveLanguage, NavigationContextManager.User);

            // Keeps categories the user may extend-edit, or may edit when at least one of their
            // fields is editable and needs no extended edition. Other categories are ignored, so
            // their fields keep their stored values.
            var fieldValueCategories = metadataInstanceModel.FieldValuesInfos.FieldCategories.Where(x => (x.Right.EditExtended || (x.Right.Edit && x.FieldsAndValues.Any(y => y.Field.RequireExtendedEdition == false && y.Field.IsEditable))));
            // Rights are read from the cache without forcing a refresh.
            INavigationRightsCache cache = ActiveUserRightsProvider.GetNavigationRights(false);
            // Builds one RoleAndDomain per distinct (domain, role) pair from the user's rights.
            // Several rights rows for the same pair would otherwise give repeated roles.
            var roles = cache.AllUserDomainRoleMetadataRights.DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                                                             .Select(drmr => new RoleAndDomain(RoleService, DomainService) { RoleId = drmr.RoleId, DomainId = drmr.DomainId })
                                                             .ToList();
            foreach (var category in fieldValueCategories)
            {
                // Fields to convert in this category, chosen by edition right and by the
                // composite-key-only flag.
                List<FieldAndFieldValueActionViewModel> fieldValues;
                //If we have the right to do the extended edition, we can use the field which as the "RequireExtendedEdition" tag
                fieldValues = category.Right.EditExtended ? category.FieldsAndValues.Where(f => onlyForCompositeKey == false || f.Field.IsPartOfCompositeKey).ToList()
                                                          : category.FieldsAndValues.Where(x => x.Field.RequireExtendedEdition == false && (onlyForCompositeKey == false || x.Field.IsPartOfCompositeKey)).ToList();
                // Each kept field is converted from its view model into a registered field value
                // in the collection.
                foreach (FieldAndFieldValueActionViewModel f in fieldValues)
                {
                    // Conversion also receives whether the instance is new and whether this is a
                    // duplication, so creation and duplication can be handled differently during
                    // registration.
                    FormatFieldValueForRegistration(metadataType, fieldValueCollection, f, userNotificationManager, fieldValueTransformation, tagTransformationManager, MetadataInstanceService, roles, forEntityCreation:metadataInstanceModel.IsNew, duplicateAction: metadataInstanceModel.ToDuplicate);
                }
            }


            //Only for the domain field
            if (!onlyForCompositeKey)
            {
                // The domain field is skipped in composite-key-only mode, because that mode
                // prepares values for the duplicate search only.
                SetDomainFieldValue(metadataInstanceModel, metadataType, fieldValueCollection);
            }

            // Returns the same collection instance that was passed in, now filled.
            return fieldValueCollection;
        }

        /// <summary>
        /// Create a field value for the domain
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="metadataType"></param>
        /// <param name="fieldValueCollection"></param>
        protected void SetDomainFieldValue(MetadataInstanceActionViewModel metadataInstanceModel, CalreVik.BLL.Core.Entities.Meta.MetadataType metadataType, CalreVik.BLL.Core.Collections.Fields.FieldValueCollection fieldValueCollection)
        {
            // Every metadata type has a dedicated domain field that stores the instance's domain.
            Field domainField = FieldService.GetDomainField(metadataType);

            // Creates the domain value from the DomainId selected in the model.
            var domainFieldValue = FieldValueFactory.Create(metadataType, domainField, metadataInstanceModel.DomainId);
            // AddOrUpdate replaces an existing domain value instead of adding a second one and
            // records the acting user id.
            fieldValueCollection.AddOrUpdate(domainFieldValue, NavigationContextManager.UserId);
        }

        /// <summary>
        /// Compute the association instances to be generated and create them (if they do not exist or edit their termination)
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="fieldValueCollection"></param>
        /// <returns></returns>
        private IEnumerable<AssociationInstanceResult> AutoCreateAssociationInstances(MetadataInstanceActionViewModel metadataInstanceModel, FieldValueCollection fieldValueCollection)
        {
            // Collects results from every auto-complete field, so one save can produce several
            // association outcomes.
            List<AssociationInstanceResult> associationsResults = new();

            // Null marks "not fetched yet". The associated ids are loaded at most once, and only
            // if some field actually needs them.
            List<long> associatedMetadataIds = null; // retrieve associated metadata ids in one call

            // Uses the same category filter as SetFieldValueCollection, so only fields the user
            // could edit can create associations.
            var fieldValueCategories = metadataInstanceModel.FieldValuesInfos.FieldCategories.Where(x => (x.Right.EditExtended || (x.Right.Edit && x.FieldsAndValues.Any(y => y.Field.RequireExtendedEdition == false && y.Field.IsEditable))));
            foreach (var category in fieldValueCategories)
            {
                List<FieldAndFieldValueActionViewModel> fieldValues;
                // Extended edition right allows every field of the category, including those
                // marked for extended edition.
                if (category.Right.EditExtended)
                {
                    fieldValues = category.FieldsAndValues;
                }
                else
                {
                    fieldValues = category.FieldsAndValues.Where(x => x.Field.RequireExtendedEdition == false).ToList();
                }

                // Only fields flagged for auto-complete can create associations from their text.
                foreach (FieldAndFieldValueActionViewModel f in fieldValues.Where(fav => fav.Field.ApplyAutoComplete))
                {
                    // Reloads the full Field entity, since the view model field does not carry the
                    // data type used next.
                    Field field = FieldService.GetById(f.Field.Id.Value);

                    // Associations are derived only from clear-string fields, and only once the
                    // instance exists. For a model without MetadataInstance this method returns an
                    // empty list.
                    if (field.DataType.IsClearString() && metadataInstanceModel.MetadataInstance != null)
                    {
                        // First qualifying field: fetch the ids of metadata already associated
                        // with this instance and reuse them for later fields.
                        if (associatedMetadataIds == null)
                        {
                            associatedMetadataIds = AssociationInstanceSearchService.GetAssociatedMetadataIdsForGivenMetadataId(metadataInstanceModel.MetadataInstance);
                        }

                        // Reads the active value in the current language. A field with no such
                        // value creates nothing.
                        FieldValue value = fieldValueCollection.GetActiveFieldValue(field, NavigationContextManager.ActiveLanguageId);
                        if (value != null)
                        {

                            // The manager receives the text value and the existing association
                            // ids, and filters on navigation roles. A missing user id raises an
                            // error with the given message.
                            associationsResults.AddRange(AutoCompleteAssociationManager.AutoCreateAssociationInstances(metadataInstanceModel.MetadataInstance,
                                                                                                                       associatedMetadataIds,
                                                                                                                       value.Value,
                                                                                                                       userId: NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"),
                                                                                                                       filterOnNavigationRoles: true)
                                                                        );
                        }

                    }
                }
            }

            // The results feed the notification building in
            // AutoCreateAssociationsAndNotifications.
            return associationsResults;
        }

        /// <summary>
        /// get fields whose value in model are not valid and add for each an error in Model State
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <returns></returns>
        protected bool SetFieldsWithErrorsInModelState(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            // Invalid fields are gathered first and the errors added afterwards, one error per
            // invalid field value.
            List<Field> fields = new List<Field>();

            foreach (FieldAndFieldValueActionViewModel fvm in metadataInstanceModel.FieldValuesInfos.GetAllFieldValues())
            {
                // Validity is judged by the view model against the field definitions. Invalid
                // entries are reloaded as full Field entities to obtain their labels.
                if (!fvm.IsValueValid(FieldService))
                    fields.Add(FieldService.GetById(fvm.Field.Id.Value));
            }
            // The error key and the message both use the field label. Two invalid fields with the
            // same label therefore add two errors under the same key.
            foreach (CalreVik.BLL.Core.Entities.Meta.Field field in fields)
                ModelState.AddModelError(field.GetLabel(), UITranslationProvider.GetLabelFormat("UI.AdvancedModule.MetadataInstanceAction", "errorFieldIsRequired", field.GetLabel()));
            // True means at least one field error was added to ModelState.
            return fields.Any();
        }

        /// <summary>
        /// Initialize fieldValueCollection from the one in MetadataInstance for Edit OR via new fieldValueCollection for Create
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="metadataType"></param>
        /// <returns></returns>
        protected FieldValueCollection InitializeFieldValueContainer(MetadataInstanceActionViewModel metadataInstanceModel, CalreVik.BLL.Core.Entities.Meta.MetadataType metadataType)
        {
            FieldValueCollection fieldValueCollection;
            // An Id means editing, so the stored instance's own collection is returned. Changes
            // made to it later act on that loaded instance's values.
            if (metadataInstanceModel.Id != null)
            {
                MetadataInstance metadataInstance = MetadataInstanceService.GetById(metadataInstanceModel.Id.Value);
                fieldValueCollection = metadataInstance.FieldValues;
            }
            else
            {
                // For creation, an empty collection bound to the metadata type is created.
                fieldValueCollection = new FieldValueCollection(FieldService, metadataType);
            }

            return fieldValueCollection;
        }

        /// <summary>
        /// create the entity link and the notifications to user from model
        /// </summary>
        /// <returns></returns>
        protected List<UserNotification> AutoCreateAssociationsAndNotifications(MetadataInstanceActionViewModel metadataInstanceModel, FieldValueCollection fieldValueCollection)
        {
            List<UserNotification> notifications = new List<UserNotification>();

            // Associations are created before any mode check, so they are created in every
            // consultation mode.
            List<AssociationInstanceResult> associationInstanceResults = AutoCreateAssociationInstances(metadataInstanceModel, fieldValueCollection).ToList();
            // In impact analysis mode the results are not turned into notifications, and the
            // returned list stays empty.
            if (associationInstanceResults.Any() && metadataInstanceModel.ConsultationMode != MetadataConsultationModes.ImpactAnalysis)
            {
                foreach (AssociationInstanceResult associationInstanceResult in associationInstanceResults)
                {
                    List<UserNotification> associationNotifications = GenerateAssociationNotification(associationInstanceResult);
                    notifications.AddRange(associationNotifications);
                }
            }
            return notifications;
        }

        /// <summary>
        /// Generate a list of Notification after result of associations instanecs ( success, warning or error)
        /// </summary>
        /// <param name="associationInstanceResult"></param>
        /// <returns></returns>
        protected List<UserNotification> GenerateAssociationNotification(AssociationInstanceResult associationInstanceResult)
        {
            // Each result gives at most one notification. Result kinds not handled below give an
            // empty list.
            List<UserNotification> notifications = new List<UserNotification>();
            // The enum description is a format string. {0} is the link type label, {1} the first
            // metadata names and {2} the last metadata name.
            string message = associationInstanceResult.AssociationInstanceResultEnum.GetDescription();

            // A successful add yields a success notification whose extra argument is the rendered
            // main label of the association.
            if (associationInstanceResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.AddSuccess)
            {
                message = this.GetFormattedResultMessage(associationInstanceResult);
                // Labels are rendered through the evaluator for display, so the evaluator context
                // set earlier applies here.
                var notification = new UserNotification("success", message, FieldValueEvaluator.GetFieldValueForString(associationInstanceResult.AssociationInstanceMainLabel, DataUsageEnum.ForRendering, null));
                notifications.Add(notification);
            }
            else if (associationInstanceResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.AddErrorMultipleParent)
            {
                // For the multiple-parent error, the names are inserted raw, without going through
                // the evaluator.
                string alreadyLinkedMessage = string.Format(message, associationInstanceResult.LinkTypeLabel, associationInstanceResult.FirstMetadataNames, associationInstanceResult.LastMetadataName);
                var notification = new UserNotification("error", alreadyLinkedMessage);
                notifications.Add(notification);
            }
            else if (associationInstanceResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.UpdateError)
            {
                // An update error uses the description as is, with no placeholders filled.
                var notification = new UserNotification("error", message);
                notifications.Add(notification);
            }
            else if (associationInstanceResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.AlreadyExist ||
                     associationInstanceResult.AssociationInstanceResultEnum == AssociationInstanceResultEnum.UpdateSuccess
            )
            {
                // Both an existing association and a successful update are reported as info, with
                // rendered names.
                message = this.GetFormattedResultMessage(associationInstanceResult);
                var notification = new UserNotification("info", message);
                notifications.Add(notification);
            }
            return notifications;
        }

        /// <summary>
        /// Fills the result's description format with the link type label and the rendered first
        /// and last metadata names.
        /// </summary>
        private string GetFormattedResultMessage(AssociationInstanceResult associationInstanceResult)
        {
            string message = associationInstanceResult.AssociationInstanceResultEnum.GetDescription();
            // Example: a description of "{0} link between {1} and {2}" gives the label followed by
            // the two rendered names.
            return string.Format(message, associationInstanceResult.LinkTypeLabel, FieldValueEvaluator.GetFieldValueForString(associationInstanceResult.FirstMetadataNames, DataUsageEnum.ForRendering, null), FieldValueEvaluator.GetFieldValueForString(associationInstanceResult.LastMetadataName, DataUsageEnum.ForRendering, null));
        }

        /// <summary>
        /// Downloads an atachment that exists on disk
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="fieldId"></param>
        /// <param name="metadataInstanceId"></param>
        public IActionResult DownloadAttachedFile(string filepath, long fieldId, long metadataInstanceId)
        {
            // Access is checked before the file is touched. A failure logs the path and redirects
            // to the rights error page.
            if (!HaveReadAccess(fieldId, metadataInstanceId, filepath))
            {
                Logger.Error("The requested file " + filepath + " doesn't seem to be accessible with your rights. Abort the operation");
                return RedirectToAction("RightError", "Errors");
            }

            // Fetches the attachment by its stored path.
            var file = MetadataFileAttachmentUpdateService.GetAttachedFile(filepath);

            // Served as a generic binary type, so the browser downloads the file rather than
            // showing it.
            IMemoryFile mem = file.GetAsMemoryFile("application/octet-stream");
            // The stream is rewound to its start so that File sends the whole content.
            mem.FileContent.Position = 0;

            // Drops everything up to and including the first underscore of the stored name. For
            // example, "123_report.pdf" becomes "report.pdf".
            mem.Filename = mem.Filename.Split("_", 2)[1];
            return File(mem.FileContent, mem.FileMIMEType, mem.Filename);
        }

        /// <summary>
        /// Grants read access to an attachment when the user has read rights on the metadata's
        /// type, the field's category and the metadata's domain through an active role, and the
        /// path is an active value of that field.
        /// </summary>
        private bool HaveReadAccess(long fieldId, long metadataInstanceId, string filepath)
        {
            CalreVik.BLL.Core.Entities.Meta.MetadataInstance metadata = MetadataInstanceService.GetById(metadataInstanceId);
            var activeRoles = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            var field = FieldService.GetById(fieldId);

            // All five conditions must hold on one single rights row. Rights spread over different
            // rows do not combine.
            bool haveRight = ActiveUserRightsProvider.GetNavigationRights().AllUserDomainRoleMetadataRights.Any(r => r.MetadataTypeId == metadata.MetadataTypeId
                                                                                                            && r.FieldCategoryId == field.FieldCategoryId
                                                                                                            && r.DomainId == metadata.GetDomainId()
                                                                                                            && activeRoles.Contains(r.RoleId.Value)
                                                                                                            && r.AllowRead);
            // The file must be one this field of the element stores, which the rights above cover.
            return haveRight && metadata.FieldValues.GetList(FieldValuesFilterEnum.OnlyActive).Any(fv => fv.FieldId == fieldId && fv.Value == filepath);
        }

        /// <summary>
        /// Apply security to verify rights of the user on the metadatatype and on the state of the current metadatainstance
        /// </summary>
        /// <param name="metadataInstance"></param>
        /// <param name="applyDomainNavigation">If true, the navigation context domain will be set to metadataInstance.Domain</param>
        /// <returns></returns>
        protected bool CheckNavigationRights(INavigationRightsCache navigationRights, MetadataInstance metadataInstance, bool applyDomainNavigation, out CheckNavigationRightAccessResultEnum accessResult)
        {
            // Controle right VIEW on MetadataInstance
            var roleByDomain = navigationRights.AllUserDomainRoleMetadataRights.Where(drmr => drmr.DomainId == metadataInstance.GetDomainId() && drmr.AllowRead).ToList();
            // Roles the user selected in the navigation context. Only these count toward access.
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds;

            // This is a deferred query, so it is evaluated each time it is enumerated, including
            // later through ApplyDomainNavigation.
            var activeRoleForMetadataDomain = roleByDomain.Where(drmr => selectedRoleIds.Contains(drmr.RoleId.Value)).Select(drmr => drmr.RoleId.Value).Distinct();

            // Read access needs a row with the instance's type, in its domain, for a selected
            // role. roleByDomain already holds only rows with AllowRead.
            bool haveRight = roleByDomain.Any(drmr => activeRoleForMetadataDomain.Contains(drmr.RoleId.Value)
                                               && drmr.MetadataTypeId == metadataInstance.MetadataTypeId && drmr.AllowRead);

            if (!haveRight)
            {
                accessResult = CheckNavigationRightAccessResultEnum.AccessDeniedFromMetadataType;
                return false;
            }

            // Control workflow allowed states
            List<long> allowedStates = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
            // Instances without a state skip the workflow check. Those with a state must have one
            // of the states the user may see.
            if (metadataInstance.StateId.HasValue)
            {
                // A type right is not enough when the state is not among the user's allowed
                // states.
                if (!allowedStates.Contains(metadataInstance.StateId.Value))
                {
                    accessResult = CheckNavigationRightAccessResultEnum.AccessDeniedFromWorkflowState;
                    return false;
                }
            }

            // Optionally switches the navigation context to the instance's domain and its active
            // roles.
            if (applyDomainNavigation)
            {
                ApplyDomainNavigation(metadataInstance, activeRoleForMetadataDomain);
            }
            // Clears the cached navigation menu on every successful check, so it is rebuilt for
            // the current context.
            ContextAccessor.RemoveFromSession("NavigationMenu");

            accessResult = CheckNavigationRightAccessResultEnum.AccessOk;
            return true;
        }

        /// <summary>
        /// Sets the active roles before the active domain. Both values come from the instance's
        /// domain as computed in CheckNavigationRights.
        /// </summary>
        private void ApplyDomainNavigation(MetadataInstance metadataInstance, IEnumerable<long> activeRoleForMetadataDomain)
        {
            NavigationContextManager.ActiveRoleIdsForCurrentDomain = activeRoleForMetadataDomain;
            NavigationContextManager.ActiveDomain = metadataInstance.GetDomain();
        }


        /// <summary>
        /// Delete descendants of a metadata
        /// </summary>
        /// <param name="metadataInstance"></param>
        protected void MetadataInstanceCascadeDeletion(MetadataInstance metadataInstance)
        {
            // - Compute hierarchy criteria based on metadata type (depends on the number of levels)
            CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy.MetadataInstanceHierarchyCriteria hierarchyCriteria = MetadataInstanceCascadeDeletionService.GetHierarchyCriteriaForCascadeDeletion(metadataInstance.MetadataType);
            // The criteria are restricted by the user's current rights, so only descendants the
            // user may see are selected.
            hierarchyCriteria.LoadRightsForAdvancedAnalysis(NavigationContextManager, ActiveUserRightsProvider.GetNavigationRights(false));

            // - Homogenize user
            IUserExtendedInfos triggerUser = NavigationContextManager.User;

            //The deletion is done in the background, so the services it uses are captured beforehand.
            var metadataInstanceManagementService = MetadataInstanceManagementService;
            // The services and the user are copied into locals before Task.Run, so the background
            // work uses these references.
            var deletionManagementService = DeletionManagementService;

            // Runs in the background without being awaited. The method returns before the
            // descendants are found or deleted.
            Task.Run(() =>
            {
                // Collects the instances below this one using the criteria computed for its type.
                List<MetadataInstance> childrenAndGrandChildren = MetadataInstanceHierarchyService.GetTopDownMetadataInstances(hierarchyCriteria, metadataInstance);
                if (childrenAndGrandChildren.Any())
                {
                    // A single Deletion record groups all instances deleted in this run. It is
                    // only created if there is something to delete.
                    Deletion deletion = deletionManagementService.GenerateDeletion("Manual");
                    metadataInstanceManagementService.LogicalDelete(childrenAndGrandChildren, triggerUser.Id, "Manual", deletion);
                }
            });
        }

        /// <summary>
        /// Generates an error notification for not existing metadata and specify an error view to return
        /// </summary>
        /// <param name="metadataId"></param>
        /// <returns></returns>
        protected IActionResult MetadataNotExist(long? metadataId = null)
        {
            // The message format takes the metadata id, which may be null.
            string notification = UITranslationProvider.GetLabelFormat("Generic.Errors", "metadataNotExist", metadataId);
            UserNotification userNotification = new UserNotification("error", notification);
            UserNotificationManager.RegisterNotification(userNotification);

            // Redirects to the generic error page with an empty param. The registered notification
            // carries the explanation.
            return RedirectToAction("Error", "Errors", new
            {
                param = string.Empty
            });
        }

        /// <summary>
        /// generate an ErrorNotification message 
        /// </summary>
        protected void GenerateInvalidFormNotification()
        {
            // Registers a generic invalid-form error for the current user.
            string operationSavedNotification = UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm");
            UserNotification notification = new UserNotification("error", operationSavedNotification);
            UserNotificationManager.RegisterNotification(notification);
        }

        /// <summary>
        /// Load model with the tags associated to the metadata
        /// </summary>
        /// <param name="model"></param>
        /// <param name="metadata"></param>
        protected void LoadTagsModel(TagsFromMetadataViewModel model, MetadataInstance metadata, bool fromImpactAnalysis = false)
        {
            // Unsaved instances have no tags, so the model is left unchanged.
            if (!metadata.Id.HasValue)
            {
                return;
            }
            // Rights are read without forcing a refresh and are used for the feature checks below.
            INavigationRightsCache cache = ActiveUserRightsProvider.GetNavigationRights(false);

            model.MetadataId = metadata.Id.Value;
            model.FromImpactAnalysis = fromImpactAnalysis;

            // DeletionId is passed along so that tags of a deleted instance can still be resolved.
            var assignedTags = TagAssignmentManagementService.GetTagsForMetadataId(metadata.Id.Value, metadata.DeletionId);

            model.SelectedListChoices = assignedTags.Select(t => t.Id.Value).ToList();

            // Deleted instances get no assignment or creation rights, so the model's defaults for
            // those flags remain.
            if (!metadata.IsDeleted)
            {
                model.HasAssignmentRight = UserSecurityService.CheckUserAccessForApplicationFeature("FunctionalityAccess_TagAssignment", metadata.GetDomainId(), cache);
                model.HasCreationRight = UserSecurityService.CheckUserAccessForApplicationFeature("FunctionalityAccess_TagCreation", metadata.GetDomainId(), cache);
            }

            // Tags are shown by priority, highest first.
            var tags = assignedTags.OrderByDescending(t => t.Priority);
            // Read once, for the tags that have no color of their own.
            string defaultColor = GetDefaultTagColor();

            foreach (var tag in tags)
            {
                TagViewModel tagViewModel = new TagViewModel();
                tagViewModel.Load(tag, UriGenerator);
                // Tags without a color fall back to the setting value read above.
                tagViewModel.Color = string.IsNullOrEmpty(tag.Color) ? defaultColor : tag.Color;
                // The delete icon appears only when the user may assign tags, and so may also
                // remove them.
                tagViewModel.DisplayDeleteIcon = model.HasAssignmentRight;

                model.AssignedTags.Add(tagViewModel);
            }
        }

        /// <summary>
        /// Load model with the tags associated to the metadata for preview
        /// </summary>
        /// <param name="model"></param>
        /// <param name="metadata"></param>
        protected void LoadTagsModelForPreview(TagsFromMetadataViewModel model, MetadataInstance metadata)
        {
            // Requires a persisted instance, since Id.Value is read without a check.
            model.MetadataId = metadata.Id.Value;

            // Unlike LoadTagsModel, no DeletionId is passed and no rights are checked here.
            var assignedTags = TagAssignmentManagementService.GetTagsForMetadataId(metadata.Id.Value).OrderByDescending(t => t.Priority);
            string defaultColor = GetDefaultTagColor();

            foreach (var tag in assignedTags)
            {
                TagViewModel tagViewModel = new TagViewModel();
                tagViewModel.Load(tag, UriGenerator);
                tagViewModel.Color = string.IsNullOrEmpty(tag.Color) ? defaultColor : tag.Color;
                // The preview is read-only, so tags never show a delete icon.
                tagViewModel.DisplayDeleteIcon = false;

                model.AssignedTags.Add(tagViewModel);
            }
        }

        /// <summary>
        /// Returns the color that needs to be applied as default for tags
        /// </summary>
        /// <returns></returns>
        private string GetDefaultTagColor()
        {
            // Stays empty when the theme color setting does not exist.
            string result = "";
            ApplicationSetting applicationSetting = ApplicationSettingService.GetByKey(
                "UICustomization_ThemeMainColor");

            if (applicationSetting != null)
            {
                result = applicationSetting.GetStringValue();
            }
            return result;
        }

        /// <summary>
        /// Deletes the metadata, and its descendants in the background when requested
        /// </summary>
        /// <param name="metadataInstance"></param>
        /// <param name="deleteDescendants"></param>
        protected void MetadataInstanceActionDelete(MetadataInstance metadataInstance, bool deleteDescendants)
        {
            // The cascade path hands the whole deletion to the background method. The other path
            // deletes this instance immediately on the current thread.
            if (deleteDescendants)
            {
                MetadataInstanceCascadeDeletion(metadataInstance);
            }
            else
            {
                // Logical deletion takes a list, so the single instance is wrapped in one.
                List<MetadataInstance> metadataInstances = [metadataInstance];
                MetadataInstanceManagementService.LogicalDelete(metadataInstances, NavigationContextManager.UserId, "Manual");
            }
        }

        /// <summary>
        /// Restores the data the posted model lacks before saving: the stored instance, the rights
        /// for its domain, the history flag and the favorite. DomainId must be set.
        /// </summary>
        protected void PrepareModelForSave(MetadataInstanceActionViewModel metadataInstanceModel, MetadataStructure structure, List<long> rolesForRights, INavigationRightsCache navigationRights)
        {
            // Complete Model
            if (metadataInstanceModel.Id != null)
            {
                // The posted model carries only values, so the stored instance is reloaded for
                // edits.
                metadataInstanceModel.MetadataInstance = MetadataInstanceService.GetById(metadataInstanceModel.Id.Value);
            }
            // Rights are computed for the model's domain with the given roles.
            metadataInstanceModel.LoadRights(structure, navigationRights, rolesForRights, metadataInstanceModel.DomainId.Value);
            // History is allowed only when the user has the history feature in this one domain.
            metadataInstanceModel.Rights.AllowHistory = base.UserHasAccessToApplicationFeature("FunctionalityAccess_ShowHistory", new List<long>() { metadataInstanceModel.DomainId.Value }, navigationRights);

            // Clear favorite list substate
            if (!metadataInstanceModel.IsNew)
            {
                // Favorite state is loaded only for existing instances. Its view model may be
                // absent, in which case nothing is loaded.
                metadataInstanceModel.FavoriteActionViewModel?.Load(BuildFavorite(metadataInstanceModel.Id.Value), false);
            }
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so field errors are checked only when ModelState is
        /// valid. The method returns false only when that check adds errors, and true otherwise.
        /// </summary>
        protected bool CheckValidationForm(MetadataInstanceActionViewModel metadataInstanceModel)
        {
            // Check validity
            if (ModelState.IsValid && SetFieldsWithErrorsInModelState(metadataInstanceModel))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Generates the redirection on invalid form
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="structure"></param>
        /// <param name="navigationRights"></param>
        /// <returns></returns>
        protected IActionResult RedirectInvalidForm(MetadataInstanceActionViewModel metadataInstanceModel, MetadataStructure structure, INavigationRightsCache navigationRights)
        {
            // Impact analysis posts expect JSON, so an invalid form there returns a JSON flag and
            // message instead of a page.
            if (metadataInstanceModel.ConsultationMode == MetadataConsultationModes.ImpactAnalysis)
            {
                return new JsonResult(new
                {
                    formIsInvalid = true,
                    message = UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm")
                });
            }

            // Other modes register the notification and render the form again with the user's
            // input.
            GenerateInvalidFormNotification();
            return RedirectGenericFailure(metadataInstanceModel, structure, navigationRights);
        }

        /// <summary>
        /// Returns the metadata action view with the values entered by the user after a failure
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="structure"></param>
        /// <param name="navigationRights"></param>
        /// <returns></returns>
        protected IActionResult RedirectGenericFailure(MetadataInstanceActionViewModel metadataInstanceModel, MetadataStructure structure, INavigationRightsCache navigationRights)
        {
            // Merges the posted values back into the full structure, so the view shows all fields
            // with what the user entered.
            metadataInstanceModel.FieldValuesInfos.MergeStructureWithUserValues(structure, navigationRights, metadataInstanceModel.DomainId);
            // Portal mode also needs the list of selectable domains reloaded for the form.
            if (metadataInstanceModel.ConsultationMode == CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Portal)
            {
                SetContextFailureForPortal(metadataInstanceModel, structure, navigationRights);
            }
            // Renders the action view directly, with no redirect, so ModelState errors stay
            // visible.
            return View("~/Areas/Common/Views/Metadata/MetadataInstanceAction.cshtml", metadataInstanceModel);
        }


        /// <summary>
        /// Needs to initialize the context info (when perfoming a save action)
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="structure"></param>
        /// <param name="navigationRights"></param>
        private void SetContextFailureForPortal(MetadataInstanceActionViewModel metadataInstanceModel, MetadataStructure structure, INavigationRightsCache navigationRights)
        {
            // The rights are not passed on, so the domain lookup fetches the navigation rights
            // itself.
            var domains = LoadDomainSelectableForTransferOrCreation(structure);

            metadataInstanceModel.LoadDomains(domains);
        }

        /// <summary>
        /// Get the visible domains from the metadata structure passed in parameter
        /// </summary>
        /// <param name="metadataStructure"></param>
        /// <param name="navigationRights"></param>
        /// <returns></returns>
        protected List<CalreVik.BLL.Core.Entities.Domains.Domain> LoadDomainSelectableForTransferOrCreation(MetadataStructure metadataStructure, INavigationRightsCache navigationRights = null)
        {
            // Without given rights, the current user's rights are fetched.
            if (navigationRights == null)
            {
                navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            }

            var metadataType = metadataStructure.MetadataType;

            List<Domain> domains = new List<Domain>();
            // Mandatory fields of visible, non-internal categories. A domain qualifies only if the
            // user can edit all of them there.
            List<Field> lstMandatoryField = metadataStructure.FieldCategories.Where(fc => fc.FieldCategory.IsVisible && !fc.FieldCategory.IsInternalCategory).SelectMany(fc => fc.Fields.Where(f => f.IsMandatory)).ToList();
            // Feature ids used to find the domains where the user can reach the portal or the
            // advanced module.
            var portalFeatureId = ApplicationFeatureService.GetByInternalName("FunctionalityAccess_Portal").Id;
            var advanceModuleFeatureId = ApplicationFeatureService.GetByInternalName("FunctionalityAccess_AdvancedModule").Id;

            // The advanced module feature always counts. The portal feature counts only if the
            // type is shown in the portal menu.
            var domainIdsAccessToPortalOrAdvancedModule = navigationRights.UserDomainRoleApplicationFeature.Where(udraf => (udraf.ApplicationFeatureId == advanceModuleFeatureId || (udraf.ApplicationFeatureId == portalFeatureId && metadataType.ShowInPortalMenu))).Select(udraf => udraf.DomainId).Distinct().ToList();
            // Récupération des domaines associés aux rôles du user pour permettre l’accès à la modificationau moins sur une catégorie
            List<IGrouping<long?, DomainRoleMetadataRights>> fieldCategoriesWithEditionRight = navigationRights.AllUserDomainRoleMetadataRights.Where(drmr => drmr.MetadataTypeId == metadataType.Id && domainIdsAccessToPortalOrAdvancedModule.Contains(drmr.DomainId) && drmr.AllowEdition).GroupBy(fc => fc.DomainId).ToList();
            // Rights with edition are grouped per domain, and each domain is tested on its own.
            foreach (var fieldCategoriesWithEditionRightForDomain in fieldCategoriesWithEditionRight)
            {
                //On verifie que pour le domaine actuel tous les champs obligatoires ainsi que les catégories associées provienne bien du même domaine
                if (lstMandatoryField.All(f => fieldCategoriesWithEditionRightForDomain.Any(drmr => drmr.FieldCategoryId == f.FieldCategoryId && (!f.RequireExtendedEdition || (f.RequireExtendedEdition && drmr.AllowExtendedEdition)))))
                {
                    // Example: mandatory fields in category A and in extended-only category B.
                    // Domain 10 with edit on A and extended edit on B qualifies, and domain 20
                    // with edit on A only does not. With no mandatory fields, All is true for
                    // every group. Null-keyed groups are skipped.
                    if (fieldCategoriesWithEditionRightForDomain.Key != null)
                    {
                        domains.Add(DomainService.GetById(fieldCategoriesWithEditionRightForDomain.Key.Value));
                    }
                }
            }
            return domains;
        }

        /// <summary>
        /// Prepares the model of a create screen
        /// </summary>
        /// <param name="metadataInstance"></param>
        /// <param name="metadataType"></param>
        /// <returns></returns>
        protected MetadataInstanceActionViewModel CreateModel(MetadataInstance metadataInstance, MetadataType metadataType, INavigationRightsCache navigationRightsCache, MetadataConsultationModes metadataConsultationMode, IUserInfos userInfos, MetadataInstance initialMetadataInstance = null, bool forMarketplace = false, bool fromUserFavorites = false)
        {
            // Structure rights are computed with the active roles of the current domain.
            List<long> roles = NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList();
            // Only visible fields and visible categories are included in the structure.
            MetadataStructure structure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new CalreVik.BLL.Services.Meta.Structure.MetadataStructureParameters(metadataType, true, fieldVisibilityFilter: CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.ShowOnlyVisible, categoryVisibilityFilter: CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.ShowOnlyVisible), roles);

            // The evaluator context must be set before InnerLoad, since the model renders values
            // through the same evaluator.
            FieldValueEvaluator.SetContext(metadataConsultationMode, new UserRights(navigationRightsCache), userInfos);
            var model = new MetadataInstanceActionViewModel(MetadataTypeColorService, WorkflowService, PortalMenuService, FieldValueEvaluator, UriGenerator,
                                                            MetadataTypePictureService, MetadataTypeManagementService, DataQualityRightService, DataQualityService, TaskRightService, UserSecurityService, ContextAccessor, MetadataInstancePictureService);
            // Fills the model from the instance, its structure, rights and workflow, in the
            // instance's own domain.
            model.InnerLoad(metadataInstance, structure, NavigationContextManager.ActiveRoleIdsForCurrentDomain.ToList(), TranslationContext, UserService,
                            navigationRightsCache, NavigationContextManager, metadataConsultationMode,
                            MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, MetadataInstanceHierarchyService, WorkflowEngine, ValueListChoiceService, MetadataInstanceRightAccessService, false, initialMetadataInstance, metadataInstance.GetDomainId(), fromMarketplace: forMarketplace, fromUserFavorites: fromUserFavorites);

            //Load the tags only if the metadata isn't deleted or can be recovered
            if (!metadataInstance.IsDeleted || (metadataInstance.IsDeleted && metadataInstance.CanBeRecovered))
            {
                // Deleted instances that cannot be recovered get no tags. Impact analysis mode is
                // passed on to the tags model.
                LoadTagsModel(model.TagsModel, metadataInstance, metadataConsultationMode == MetadataConsultationModes.ImpactAnalysis);
            }

            // Requires a persisted instance, since Id.Value is read.
            model.FavoriteActionViewModel.Load(BuildFavorite(metadataInstance.Id.Value), false);

            // Unlike BuildWorkflowTransition, a new transition model is created here before it is
            // loaded.
            if (metadataInstance.State != null)
            {
                model.WorkflowTransitionAction = new WorkflowTransitionActionModel();
                model.WorkflowTransitionAction.Load(metadataInstance.Id.Value, metadataInstance.State, CalreVik.Contracts.Constants.Workflows.TargetWorkflowEnum.MetadataInstance);
            }
            // Empty fields are hidden in the display model.
            model.FieldValuesInfos.HideEmptyFieldValues = true;
            return model;
        }

        /// <summary>
        /// Generic save operation
        /// </summary>
        /// <param name="metadataInstanceModel"></param>
        /// <param name="metadataType"></param>
        /// <param name="fieldValueCollection"></param>
        /// <param name="notifications"></param>
        /// <returns></returns>
        protected MetadataInstanceResult GenericSave(MetadataInstanceActionViewModel metadataInstanceModel, MetadataType metadataType, FieldValueCollection fieldValueCollection, out List<UserNotification> notifications)
        {
            // Stays empty when the update returns no instance id.
            notifications = new List<UserNotification>();

            // Builds the entity from the model and merges the converted values into it. The
            // composite key is computed there.
            MetadataInstance metadataInstance = BuildMetadataInstance(metadataInstanceModel, metadataType, fieldValueCollection);

            // Persists with the active language, a source label and the acting user. Both the
            // language and the user must be resolved.
            MetadataInstanceResult result = MetadataInstanceManagementService.Update(metadataInstance, NavigationContextManager.ActiveLanguageId.Value, "Advanced module" , NavigationContextManager.UserId.GetValueOrThrow("Unable to resolve acting user"));
            // A returned id means the save succeeded. The model is updated with it, so new
            // instances now have their id.
            if (result.MetadataInstanceId != null)
            {
                metadataInstanceModel.Id = result.MetadataInstanceId;
                metadataInstanceModel.MetadataInstance = MetadataInstanceService.GetById(metadataInstanceModel.Id.Value);

                // Associations are created only after the save, since they need the stored
                // instance.
                notifications = AutoCreateAssociationsAndNotifications(metadataInstanceModel, fieldValueCollection);
            }
            return result;
        }

        /// <summary>
        /// Generic operation to define model for Create
        /// </summary>
        /// <param name="fieldValueEvaluator"></param>
        /// <param name="metadataType"></param>
        /// <param name="metadataConsultation"></param>
        /// <param name="domainId"></param>
        /// <param name="haveMetadataTypeAncestry"></param>
        /// <returns></returns>
        protected MetadataInstanceActionViewModel DefineGenericModelForCreation(CalreVik.BLL.Services.FieldValues.IFieldValueEvaluator fieldValueEvaluator, MetadataType metadataType, MetadataConsultationModes metadataConsultation, long domainId, bool haveMetadataTypeAncestry = false)
        {
            // Rights are fetched fresh for the creation form.
            var navigationRights = ActiveUserRightsProvider.GetNavigationRights();
            long? currentDomainId = domainId;
            // A domain id of 0 is replaced by the active domain's id.
            if (currentDomainId == 0)//For popin creation in metadataLink tab, it will be impossible to change the domain
            {
                currentDomainId = NavigationContextManager.ActiveDomain.Id;
            }


            // The selected role ids are materialised once and then used for the domain filter
            // below.
            var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
            // Keeps the selected roles the user holds in the resolved domain. These roles drive
            // the structure rights.
            var roleIds = navigationRights.AllUserRoleAndDomains.Where(rd => selectedRoleIds.Contains(rd.RoleId.Value) && rd.DomainId == currentDomainId)
                                       .Select(rd => rd.RoleId.Value).ToList();

            MetadataInstanceActionViewModel model = new MetadataInstanceActionViewModel(MetadataTypeColorService, WorkflowService, PortalMenuService, fieldValueEvaluator, UriGenerator, MetadataTypePictureService, MetadataTypeManagementService, DataQualityRightService, DataQualityService, TaskRightService, UserSecurityService, ContextAccessor, MetadataInstancePictureService);

            MetadataStructureParameters metadataStructureParam = new MetadataStructureParameters(metadataType, true, fieldVisibilityFilter: CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.ShowOnlyVisible, categoryVisibilityFilter: CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.ShowOnlyVisible);
            CalreVik.BLL.Services.Meta.Structure.MetadataStructure metadataStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(metadataStructureParam, roleIds);
            // InnerLoad receives the domainId argument as given, which may be 0, and DomainId is
            // then set to the resolved value.
            model.InnerLoad(metadataStructure, navigationRights, metadataConsultation, MetadataInstanceService, MetadataUrlProvider, UpdateWorkflowService, ValueListChoiceService, NavigationContextManager.ActiveLanguage, domainId, haveMetadataTypeAncestry);
            // The model holds the resolved domain, which is the active domain for a 0 input.
            model.DomainId = currentDomainId;

            return model;
        }

        /// <summary>
        /// Decides whether an instance may be shown. A null instance cannot be shown, a recoverable
        /// deleted one needs the recycle bin feature, an unrecoverable deleted one cannot be shown,
        /// and any other instance can.
        /// </summary>
        protected bool CheckMetadataCanBeDisplayed(MetadataInstance metadataInstance, INavigationRightsCache navigationRights)
        {
            if (metadataInstance is null)
            {
                return false;
            }

            if (metadataInstance.IsDeleted)
            {
                if (metadataInstance.CanBeRecovered)
                {
                    // The recycle bin right is checked in the deleted instance's own domain.
                    bool haveRecycleBinRight = UserSecurityService.CheckUserAccessForApplicationFeature("Management_RecycleBin", metadataInstance.GetDomainId(), navigationRights);
                    return haveRecycleBinRight;
                }
                else
                {
                    return false;
                }
            }

            // Non-deleted instances pass here. Navigation rights are checked separately in
            // CheckNavigationRights.
            return true;
        }

        /// <summary>
        /// Class logger, also used as the fallback logger handed to the base constructor.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
