/*
 * Manages association definitions, meaning saved link patterns between metadata types. It handles
 * creating or updating a definition from an entry, soft-deleting one or more definitions with
 * their instances, and hiding definitions. Save looks for an existing definition that matches the
 * entry's metadata types and link terminations, then either updates that one or builds a new one
 * with element definitions. Delete, hide and save all report through AssociationDefinitionResult,
 * push the changed definitions to the portal menu calculation, and for parent-child links queue a
 * background recompute of the affected reference fields.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.BLL.Services.Meta.MetadataTypes.Hierarchy;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.ReferenceData;
using MoreLinq;
using NLog;
using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;

namespace CalreVik.BLL.Services.Associations.AssociationDefinitionManagement
{
    /// <summary>
    /// Every public operation catches its own exceptions per definition and reports them in the
    /// result enum, except for lookups done before the try blocks.
    /// </summary>
    public class AssociationDefinitionManagementService : IAssociationDefinitionManagementService
    {
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IFieldsManagementService _fieldManagementService;
        private readonly IMetadataTypeService _metadataTypeService;
        /// <summary>
        /// Link terminations are read through this field in Save and in the neutral branch of
        /// GetAssociationElementDefinitions.
        /// </summary>
        private readonly IAssociationLinkTerminationService _linkTerminationService;
        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        /// <summary>
        /// Link terminations for source-target and parent-child element building are read through
        /// this field.
        /// </summary>
        private IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly ILanguageService _languageService;
        /// <summary>
        /// Receives every changed definition so the portal menu can be recalculated.
        /// </summary>
        private readonly IPortalMenuCalculationService _portalMenuCalculationService;
        private readonly IAssociationInstanceService _associationInstanceService;
        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
        private readonly IReferenceDataManagementService _referenceDataManagementService;
        private readonly IMetadataTypeHierarchyService _metadataTypeHierarchyService;
        private readonly IFieldService _fieldService;
        private readonly IReferenceFieldTransformationManager _referenceFieldTransformationManager;
        /// <summary>
        /// Rebuilds reference field values in the temporary table, and is only called from the
        /// background task in RefreshReferenceFieldsInTemporaryTable.
        /// </summary>
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;

        /// <summary>
        /// Only stores the injected services; no work is done until a public method is called.
        /// </summary>
        public AssociationDefinitionManagementService(IAssociationDefinitionService associationDefinitionService,
            ITranslationUpdateService translationUpdateService,
            IAssociationLinkTypeService associationLinkTypeService,
            IEntityTranslationProvider entityTranslationProvider,
            INavigationContextManager navigationContextManager,
            IFieldsManagementService fieldManagementService,
            IMetadataTypeService metadataTypeService,
            IAssociationLinkTerminationService linkTerminationService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationLinkTerminationService associationLinkTerminationService,
            ILanguageService languageService,
            IPortalMenuCalculationService portalMenuCalculationService,
            IAssociationInstanceService associationInstanceService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            IReferenceDataManagementService referenceDataManagementService,
            IMetadataTypeHierarchyService metadataTypeHierarchyService,
            IFieldService fieldService,
            IReferenceFieldTransformationManager referenceFieldTransformationManager,
            IUncrossedTableUpdateService uncrossedTableUpdateService)
        {
            _associationDefinitionService = associationDefinitionService;
            _translationUpdateService = translationUpdateService;
            _associationLinkTypeService = associationLinkTypeService;
            _entityTranslationProvider = entityTranslationProvider;
            _navigationContextManager = navigationContextManager;
            _fieldManagementService = fieldManagementService;
            _metadataTypeService = metadataTypeService;
            _linkTerminationService = linkTerminationService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _associationLinkTerminationService = associationLinkTerminationService;
            _languageService = languageService;
            _portalMenuCalculationService = portalMenuCalculationService;
            _associationInstanceService = associationInstanceService;
            _associationInstanceManagementService = associationInstanceManagementService;
            _referenceDataManagementService = referenceDataManagementService;
            _metadataTypeHierarchyService = metadataTypeHierarchyService;
            _fieldService = fieldService;
            _referenceFieldTransformationManager = referenceFieldTransformationManager;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
        }

        /// <summary>
        /// Soft-deletes one definition and its instances, unless the definition is not
        /// user-deletable and forceDelete is false. If the loaded definition has no Id, the result
        /// comes back with only its defaults set. Any exception is logged and turned into
        /// DeleteError.
        /// </summary>
        public AssociationDefinitionResult AssociationDefinitionDelete(long associationDefinitionId, bool forceDelete = false)
        {
            var associationDefinitionResult = new AssociationDefinitionResult();

            try
            {
                var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId);

                // A definition without an Id is treated as not found, and no delete is attempted.
                if (associationDefinition.Id.HasValue)
                {
                    associationDefinitionResult.LabelName = associationDefinition.GetLabel();
                    associationDefinitionResult.Id = associationDefinition.Id;

                    if (associationDefinition.UserDeletable || forceDelete)
                    {
                        // Instances are marked before the definition itself, both with the current
                        // user's id, so that no live instance points at a deleted definition.
                        LogicalDeleteAssociationInstance(associationDefinition);

                        // This is a logical delete: the entity is flagged and saved, not removed,
                        // so UpdateAssociationDefinition can later call Undelete on it.
                        associationDefinition.MarkForDeletion(_navigationContextManager.UserId);

                        _associationDefinitionService.Save(associationDefinition);
                        associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.DeleteSuccess;
                        associationDefinitionResult.AssociationDefinition = associationDefinition;
                    }
                    else
                    {
                        // The definition is still attached to the result, so callers can show
                        // which one was refused.
                        associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.Undeletable;
                        associationDefinitionResult.AssociationDefinition = associationDefinition;
                    }

                    // Only self-associations ask for a portal refresh; this is set for both the
                    // deleted and the refused case.
                    associationDefinitionResult.PortalRefresh = associationDefinition.IsSelfAssociation;
                }
            }
            catch (Exception exception)
            {
                associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.DeleteError;
                Logger.Warn(exception, $"Error while trying to delete the domain with the id : {associationDefinitionId}");
            }

            return associationDefinitionResult;
        }

        /// <summary>
        /// Loads all instances of the definition, flags each one for deletion with the acting
        /// user's id, and saves them together in one SaveList call.
        /// </summary>
        private void LogicalDeleteAssociationInstance(AssociationDefinition associationDefinition)
        {
            var actingUserId = _navigationContextManager.UserId;

            var associationInstances = _associationInstanceService.GetAllForAssociationDefinition(associationDefinition); 
                
            associationInstances.ForEach(ai => ai.MarkForDeletion(actingUserId));
                
            _associationInstanceManagementService.SaveList(associationInstances, actingUserId);
        }

        /// <summary>
        /// Hides one definition by clearing IsVisible and saving it. A definition that is already
        /// hidden, or that has no Id, comes back with only its label and id (or nothing), no
        /// AssociationDefinition and no result enum set. Failures become HideError.
        /// </summary>
        private AssociationDefinitionResult AssociationDefinitionHide(long associationDefinitionId)
        {
            var associationDefinitionResult = new AssociationDefinitionResult();

            try
            {
                var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId);

                if (associationDefinition.Id.HasValue)
                {
                    associationDefinitionResult.LabelName = associationDefinition.GetLabel();
                    associationDefinitionResult.Id = associationDefinition.Id;

                    if (associationDefinition.IsVisible)
                    {
                        associationDefinition.IsVisible = false;
                        _associationDefinitionService.Save(associationDefinition);
                        associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.HideSuccess;
                        associationDefinitionResult.AssociationDefinition = associationDefinition;
                        associationDefinitionResult.PortalRefresh = associationDefinition.IsSelfAssociation;
                    }
                }
            }
            catch (Exception exception)
            {
                associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.HideError;
                Logger.Warn(exception, $"Error while trying to hide the association with the id : {associationDefinitionId}");
            }

            return associationDefinitionResult;
        }

        /// <summary>
        /// Deletes each id in turn through AssociationDefinitionDelete, so one failure does not
        /// stop the others. After the loop, the portal menu is refreshed once for the whole batch.
        /// </summary>
        public IEnumerable<AssociationDefinitionResult> AssociationDefinitionListDelete(List<long> associationDefinitionIds, bool forceDelete = false)
        {
            var associationDefinitionResults = new List<AssociationDefinitionResult>();

            foreach (var associationDefinitionId in associationDefinitionIds)
            {
                associationDefinitionResults.Add(AssociationDefinitionDelete(associationDefinitionId, forceDelete));
            }

            ForcePortalMenuRefresh(associationDefinitionResults);
            return associationDefinitionResults;
        }

        /// <summary>
        /// Collects the definition from every result, one entry per result, including results that
        /// carry none. The menu service is called once whenever at least one id was processed.
        /// </summary>
        private void ForcePortalMenuRefresh(List<AssociationDefinitionResult> associationDefinitionManagementResults)
        {
            List<AssociationDefinition> associationDefinitions = associationDefinitionManagementResults
                .Select(r => r.AssociationDefinition)
                .ToList();
            
            if (associationDefinitions.Count > 0)
            {
                _portalMenuCalculationService.ApplyAssociationDefinitionChanges(associationDefinitions);
            }
        }

        /// <summary>
        /// Hides each id, then refreshes the portal menu. For example, hiding ids [5, 9] where only
        /// 5 was visible gives one HideSuccess, and that is enough to start the reference field
        /// recompute.
        /// </summary>
        public IEnumerable<AssociationDefinitionResult> AssociationDefinitionListHide(List<long> associationDefinitionIds)
        {
            var associationDefinitionResults = new List<AssociationDefinitionResult>();

            // The reference fields are computed before any hide runs, from every requested id. An
            // id not found in the definition list throws KeyNotFoundException here, and that
            // exception is not caught in this method.
            var referenceFieldToRecompute = GetReferenceFieldToRecomputeForParentChildAssociationDefinition(associationDefinitionIds);

            foreach (var associationDefinitionId in associationDefinitionIds)
            {
                associationDefinitionResults.Add(AssociationDefinitionHide(associationDefinitionId));
            }

            ForcePortalMenuRefresh(associationDefinitionResults);

            // The recompute is skipped when no definition actually changed visibility, because the
            // reference fields would then be unchanged.
            int resultCount = associationDefinitionResults
                .Where(r => r.AssociationDefinitionResultEnum == AssociationDefinitionResultEnum.HideSuccess)
                .Count(); 
            bool foundHiddenResult = resultCount > 0; 

            if (foundHiddenResult)
                RefreshReferenceFieldsInTemporaryTable(referenceFieldToRecompute);
            
            return associationDefinitionResults;
        }

        /// <summary>
        /// For each parent-child definition, finds parent-reference fields on the child type or its
        /// descendants whose target field lives on the parent type or one of its ancestors.
        /// Definitions of other link types add nothing. Returns distinct field ids.
        /// </summary>
        private List<long> GetReferenceFieldToRecomputeForParentChildAssociationDefinition(List<long> associationDefinitionIds)
        {
            var metadataTypes = _metadataTypeService.GetAll();
            // Both lookups load everything once and index it by Id, so the loop below does
            // dictionary reads instead of repeated service calls.
            var associationDefinitions = _associationDefinitionService.GetAll().ToDictionary(ad => ad.Id.Value);
            var metadataTypesDict = metadataTypes.ToDictionary(mt => mt.Id.Value);
            var metadataTypesIds = metadataTypesDict.Keys.ToList();
            List<long> referenceFieldToRecompute = new List<long>();

            foreach (var associationDefinitionId in associationDefinitionIds)
            {
                var associationDefinition = associationDefinitions[associationDefinitionId];
                // Only parent-child definitions affect reference fields; the link type is matched
                // by its internal name.
                if (associationDefinition.AssociationLinkType.InternalName == "ParentChild")
                {
                    //Get children
                    var childMetadataTypeId = associationDefinition.ElementDefinitions.First(ed => ed.AssociationLinkTermination.InternalName == "Child")
                                .MetadataTypeId.Value;
                    // First throws if the definition has no element with the Child termination;
                    // the matching Parent lookup below behaves the same way.
                    var childMetadataType = metadataTypesDict[childMetadataTypeId];
                    var childrenIds = _metadataTypeHierarchyService.GetChildDescendants(childMetadataType.Id.Value, metadataTypesIds, false)
                        .AllChildren().Select(c => c.MetadataType).ToList();
                    // The child type itself is added after its descendants, so its own reference
                    // fields are checked too.
                    childrenIds.Add(childMetadataType);

                    //Get parent
                    var parentMetadataTypeId = associationDefinition.ElementDefinitions.First(ed => ed.AssociationLinkTermination.InternalName == "Parent")
                            .MetadataTypeId.Value;
                    var parentMetadataType = metadataTypesDict[parentMetadataTypeId];
                    // Only ids are kept on the parent side, because they are compared against each
                    // parent field's MetadataTypeId.
                    var ancestorMetadataTypeIds = _metadataTypeHierarchyService.GetParentAncestry(parentMetadataType.Id.Value, metadataTypesIds, false)
                        .AllChildren().Select(c => c.MetadataType.Id).ToList();
                    // The parent type itself is added after its ancestry, so it is included in the
                    // comparison.
                    ancestorMetadataTypeIds.Add(parentMetadataType.Id);

                    //Recheck all reference field from children
                    foreach (var metadataType in childrenIds)
                    {
                        //Reference fields
                        var referenceFieldsIds = _fieldService.GetAllForMetadataTypeId(metadataType.Id.Value).Where(
                            f => f.DataType.IsParentReferenceField()).ToDictionary(f => f.Id.Value, f => _referenceFieldTransformationManager.GetParentFieldByReferenceFieldId(f.ReferenceField).Value);
                        //Parent fields
                        var parentFieldIds = _fieldService.GetByIds(referenceFieldsIds.Values.ToList()).ToDictionary(f => f.Id.Value);

                        // Example: child type C has descendant D, and parent type P has ancestor
                        // A. A reference field on D whose parent field belongs to A is added. One
                        // whose parent field belongs to an unrelated type X is skipped.
                        foreach (var reference in referenceFieldsIds)
                        {
                            var parentField = parentFieldIds[reference.Value].MetadataTypeId;
                            // The Contains check keeps each field id once, even when several
                            // definitions or child types reach the same field.
                            if (ancestorMetadataTypeIds.Contains(parentField) && !referenceFieldToRecompute.Contains(reference.Key))
                            {
                                referenceFieldToRecompute.Add(reference.Key);
                            }
                        }
                    }
                }
            }

            return referenceFieldToRecompute;
        }

        /// <summary>
        /// Creates or updates the definition that matches the entry's metadata types, link type and
        /// that type's terminations. A null MetadataTypes throws ArgumentNullException, and a null
        /// AssociationLinkTypeId throws on .Value; both happen before any try block.
        /// </summary>
        public AssociationDefinitionResult Save(AssociationDefinitionEntry associationDefinitionEntry)
        {
            var metadataTypes = associationDefinitionEntry.MetadataTypes?.ToList() ?? throw new ArgumentNullException("metadata types", "metadata types are required for association definition");

            var associationLinkType = _associationLinkTypeService.GetById(associationDefinitionEntry.AssociationLinkTypeId.Value);

            var associationLinkTerminations = _linkTerminationService.GetAll().Where(x => x.AssociationLinkTypeId == associationDefinitionEntry.AssociationLinkTypeId).ToList();

            // A null result means no definition exists yet for this set of metadata types and
            // terminations, so a new one is built.
            var associationDefinition = _associationDefinitionSearchService.FindAssociationDefinitionsByAssociationElementDefinitions(metadataTypes, associationLinkTerminations, associationLinkType);

            if (associationDefinition == null)
            {
                return CreateNewAssociationDefinition(associationDefinitionEntry);
            }

            return UpdateAssociationDefinition(associationDefinition, associationDefinitionEntry);
        }

        /// <summary>
        /// Updates an existing definition, undeleting it first if it was soft-deleted. Translations
        /// are always rewritten. The other settings are copied only when the entry is not flagged
        /// IsNew. Any exception replaces the success status with Error.
        /// </summary>
        private AssociationDefinitionResult UpdateAssociationDefinition(AssociationDefinition existingAssociationDefinition, AssociationDefinitionEntry associationDefinitionEntry)
        {
            var associationDefinitionResult = new AssociationDefinitionResult();

            try
            {
                if (existingAssociationDefinition.IsDeleted)
                {
                    existingAssociationDefinition.Undelete();
                    // Undelete and update report different statuses so callers can tell a revived
                    // definition from an edited one.
                    associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.UnDeleteSuccess;
                }
                else
                {
                    associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.UpdateSuccess;
                }

                var translationHolder = new TranslationLabelValueHolder
                {
                    Description = associationDefinitionEntry.LabelDescription,
                    MainLabel   = associationDefinitionEntry.LabelName
                };
                _translationUpdateService.UpdateEntityTranslation(existingAssociationDefinition, translationHolder);

                // This must be computed before IsVisible is overwritten below, because it compares
                // the stored value with the entry's value. Only a parent-child definition whose
                // visibility changes needs a reference field recompute.
                bool needRefreshReferenceFields = existingAssociationDefinition.IsVisible != associationDefinitionEntry.IsVisible && existingAssociationDefinition.AssociationLinkType.InternalName == "ParentChild";
                // The affected fields are gathered before saving, from the same loaded data used
                // by the hide path.
                var referenceFieldToRecompute = needRefreshReferenceFields ? GetReferenceFieldToRecomputeForParentChildAssociationDefinition(new List<long>() { existingAssociationDefinition.Id.Value }) : new List<long>();

                if (!associationDefinitionEntry.IsNew)
                {
                    existingAssociationDefinition.ShowInPortalPage = associationDefinitionEntry.ShowInPortal;
                    existingAssociationDefinition.IsVisible = associationDefinitionEntry.IsVisible;
                    existingAssociationDefinition.RegroupInImpactAnalysis = associationDefinitionEntry.RegroupInImpactAnalysis;
                    existingAssociationDefinition.IsReferenceData = associationDefinitionEntry.IsReferenceData;
                    existingAssociationDefinition.ReferenceDataLinkTerminationId = associationDefinitionEntry.ReferenceDataLinkTerminationId;
                    existingAssociationDefinition.DisplayFieldForImpactAnalysis = associationDefinitionEntry.DisplayFieldForImpactAnalysis;
                    existingAssociationDefinition.FieldIdForImpactAnalysis = associationDefinitionEntry.FieldIdForImpactAnalysis;
                }
                
                // The entity is saved before reference data, the portal menu and the background
                // recompute run, so they work on the persisted definition.
                _associationDefinitionService.Save(existingAssociationDefinition);

                if (needRefreshReferenceFields)
                    RefreshReferenceFieldsInTemporaryTable(referenceFieldToRecompute);

                // Reference data is enabled or disabled from the entry flag on every update, even
                // when IsNew skipped copying IsReferenceData onto the entity.
                if (associationDefinitionEntry.IsReferenceData)
                {
                    _referenceDataManagementService.EnableReferenceData(existingAssociationDefinition);
                }
                else
                {
                    _referenceDataManagementService.DisableReferenceDataOnAssociationDefinition(existingAssociationDefinition);
                }

                _portalMenuCalculationService.ApplyAssociationDefinitionChanges(new List<AssociationDefinition> { existingAssociationDefinition });

                associationDefinitionResult.AssociationDefinition = existingAssociationDefinition;
                associationDefinitionResult.Id = existingAssociationDefinition.Id;
                // Labels in the result come from the entry, not from the entity after the
                // translation update.
                associationDefinitionResult.LabelName = associationDefinitionEntry.LabelName;
                associationDefinitionResult.LabelDescription = associationDefinitionEntry.LabelDescription;
            }
            catch (Exception exception)
            {
                associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.Error;
                Logger.Warn(exception, $"Error while trying to update the association definition with id : {associationDefinitionEntry.Id}");
            }

            return associationDefinitionResult;
        }

        /// <summary>
        /// Starts the recompute on a new task and returns without waiting, so a caller's result
        /// does not reflect whether the refresh finished or failed. An empty list starts a task
        /// that does nothing.
        /// </summary>
        private void RefreshReferenceFieldsInTemporaryTable(List<long> referenceFieldToRecompute)
        {
            Task referenceFieldRefreshAfterHideTask = new Task(() =>
            {
                // The emptiness check runs inside the task, so callers can pass the list as it is
                // without checking it first.
                if (referenceFieldToRecompute.Any())
                {
                    var referenceFieldRefreshParameter = new ReferenceFieldRefreshParameter()
                    {
                        FieldIds = referenceFieldToRecompute
                    };

                    _uncrossedTableUpdateService.RefreshReferenceFieldsInTemporaryTable(referenceFieldRefreshParameter);
                }
            });

            referenceFieldRefreshAfterHideTask.Start();
        }

        /// <summary>
        /// Builds a new visible definition with element definitions created from the entry's
        /// metadata types, then saves it. After the save it queues the reference field recompute,
        /// creates default fields and writes translations. For a self-association it also refreshes
        /// the portal menu. Exceptions after construction become Error.
        /// </summary>
        private AssociationDefinitionResult CreateNewAssociationDefinition(AssociationDefinitionEntry associationDefinitionEntry)
        {
            var associationDefinitionResult = new AssociationDefinitionResult();

            var newAssociationDefinition = new AssociationDefinition(_associationLinkTypeService, _entityTranslationProvider)
            {
                AssociationLinkTypeId = associationDefinitionEntry.AssociationLinkTypeId,
                IsVisible = true, //New association definition always shown.
                UserDeletable = associationDefinitionEntry.UserDeletable,
                ShowInPortalPage = associationDefinitionEntry.ShowInPortal,
                IsDataQuality = associationDefinitionEntry.IsDataQuality,
                RegroupInImpactAnalysis = associationDefinitionEntry.RegroupInImpactAnalysis,
                DisplayFieldForImpactAnalysis = associationDefinitionEntry.DisplayFieldForImpactAnalysis,
                FieldIdForImpactAnalysis = associationDefinitionEntry.FieldIdForImpactAnalysis
            };

            // Local helper that captures newAssociationDefinition, so every translation below is
            // written to the entity being created, in the given language.
            void UpdateTranslation(string description, string mainLabel, ILanguage language)
            {
                var translationHolder = new TranslationLabelValueHolder
                {
                    Description = description,
                    MainLabel = mainLabel
                };
                _translationUpdateService.UpdateEntityTranslation(newAssociationDefinition, translationHolder, null, language);
            }

            // The element definitions are attached before saving, so they are persisted with the
            // definition. Building them runs outside the try block.
            newAssociationDefinition.AddDefinitionElements(GetAssociationElementDefinitions(associationDefinitionEntry));

            try
            {
                _associationDefinitionService.Save(newAssociationDefinition);

                // The Id is only read after Save, because the recompute below takes Id.Value.
                associationDefinitionResult.Id = newAssociationDefinition.Id;
                associationDefinitionResult.AssociationDefinition = newAssociationDefinition;

                // The recompute reads the definitions again through GetAll, so it runs after the
                // save. Non-parent-child definitions yield an empty list.
                var referenceFieldToRecompute = GetReferenceFieldToRecomputeForParentChildAssociationDefinition(new List<long>() { associationDefinitionResult.Id.Value });
                RefreshReferenceFieldsInTemporaryTable(referenceFieldToRecompute);

                _fieldManagementService.CreateDefaultFieldsForAssociationDefinition(newAssociationDefinition);

                string frenchLabelDescription = associationDefinitionEntry.FrenchLabelDescription;
                string englishLabelDescription = associationDefinitionEntry.EnglishLabelDescription;

                // French and English descriptions are written separately, each with the same
                // LabelName. When both are given, both languages get a translation.
                if (!String.IsNullOrEmpty(frenchLabelDescription))
                {
                    var frenchLanguage = _languageService.GetByISO("fr");
                    UpdateTranslation(frenchLabelDescription, associationDefinitionEntry.LabelName, frenchLanguage);
                }

                if (!String.IsNullOrEmpty(englishLabelDescription))
                {
                    var englishLanguage = _languageService.GetByISO("en");
                    UpdateTranslation(englishLabelDescription, associationDefinitionEntry.LabelName, englishLanguage);
                }

                // Only when neither language-specific description is given is the generic
                // LabelDescription written, in the user's active language.
                if (String.IsNullOrEmpty(frenchLabelDescription) && String.IsNullOrEmpty(englishLabelDescription))
                {
                    UpdateTranslation(associationDefinitionEntry.LabelDescription, associationDefinitionEntry.LabelName, _navigationContextManager.ActiveLanguage);
                }

                // Label and description are read back from the entity, so they reflect the
                // translations just written.
                associationDefinitionResult.LabelName = newAssociationDefinition.GetLabel();
                associationDefinitionResult.LabelDescription = newAssociationDefinition.GetDescription();
                associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.AddSuccess;

                // Only self-associations trigger the portal menu update here, unlike updates,
                // which always apply the changes.
                if (newAssociationDefinition.IsSelfAssociation)
                {
                    _portalMenuCalculationService.ApplyAssociationDefinitionChanges(new List<AssociationDefinition> { newAssociationDefinition });
                    associationDefinitionResult.PortalRefresh = true;
                }
            }
            catch (Exception exception)
            {
                associationDefinitionResult.AssociationDefinitionResultEnum = AssociationDefinitionResultEnum.Error;
                Logger.Warn(exception, $"Error while trying to create or update the association definition with id : {newAssociationDefinition.Id}");
            }

            return associationDefinitionResult;
        }

        /// <summary>
        /// Builds one unsaved element definition per metadata type in the entry. Source-target and
        /// parent-child types are paired with terminations by position, and neutral types all share
        /// one termination. Any other link type produces an empty list.
        /// </summary>
        private IEnumerable<AssociationElementDefinition> GetAssociationElementDefinitions(AssociationDefinitionEntry associationDefinitionEntry)
        {
            var associationElementDefinitions = new List<AssociationElementDefinition>();
            var metadataTypes = associationDefinitionEntry.MetadataTypes.ToList();

            var linkTypeSourceTarget = _associationLinkTypeService.GetByName("SourceTarget");
            var linkTypeParentChild = _associationLinkTypeService.GetByName("ParentChild");
            // Both directional link types are resolved by name on each call and compared by id
            // with the entry's link type.
            if (associationDefinitionEntry.AssociationLinkTypeId == linkTypeSourceTarget.Id || associationDefinitionEntry.AssociationLinkTypeId == linkTypeParentChild.Id)
            {
                //order matter
                long? linkTypeId = associationDefinitionEntry.AssociationLinkTypeId;
                // Element i gets termination i in the order GetAll returns them. Example: metadata
                // types [A, B] with terminations [T0, T1] give A-T0 and B-T1. More metadata types
                // than terminations throws ArgumentOutOfRangeException.
                var linkTerminations = _associationLinkTerminationService.GetAll().
                    Where(a => a.AssociationLinkTypeId == linkTypeId).ToList();
                for (int i = 0; i < metadataTypes.Count; i++)
                {
                    var metadataType = metadataTypes[i];
                    var termination = linkTerminations[i];
                    var elementDefinition = GetNewAssociationElementDefinition(null, metadataType.Id, termination.Id);
                    associationElementDefinitions.Add(elementDefinition);
                }
            }
            // This is checked independently of the block above; an id can match at most one of the
            // named link types.
            if (associationDefinitionEntry.AssociationLinkTypeId == _associationLinkTypeService.GetByName("Neutral").Id)
            {
                //only one termination
                long neutralId = _linkTerminationService.GetAll().Where(a => a.AssociationLinkTypeId == associationDefinitionEntry.AssociationLinkTypeId).Select(x => x.Id.Value).FirstOrDefault();

                foreach (var metadataType in metadataTypes)
                {
                    var elementDefinition = GetNewAssociationElementDefinition(null, metadataType.Id, neutralId);
                    associationElementDefinitions.Add(elementDefinition);
                }
            }
            return associationElementDefinitions;
        }

        /// <summary>
        /// Creates an element definition wired to the termination, metadata type and translation
        /// services. Callers in this class pass a null definition id because the owning definition
        /// is not yet saved.
        /// </summary>
        private AssociationElementDefinition GetNewAssociationElementDefinition(
            long? associationDefinitionId,
            long? metadataTypeId,
            long? associationLinkTerminationId)
        {
            return new AssociationElementDefinition(
               _linkTerminationService,
               _metadataTypeService,
               _entityTranslationProvider)
            {
                AssociationDefinitionId = associationDefinitionId,
                MetadataTypeId = metadataTypeId,
                AssociationLinkTerminationId = associationLinkTerminationId
            };
        }

        /// <summary>
        /// A single logger shared by all instances, used only to warn about exceptions that are
        /// caught.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
