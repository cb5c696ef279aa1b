/*
 * Resolves the metadata instances and associations that a mapping schedule run builds from
 * connectivity elements, reusing existing ones where it can and recording each in
 * MappingEngineResult lists for saving. GetOrCreateMetadataInstance finds or creates an instance
 * by uid, then by composite key. RegisterMetadataToBeSaved then sorts that instance into the add,
 * update or unchanged lists and indexes it in the per-type dictionary that
 * FindMetadataInstanceInScheduleMetadataInstancesToBeSaved reads. RegisterAssociationToBeSaved
 * resolves a cached association definition, reuses or creates the association instance, and
 * records it. The schedule-wide dictionaries, _updatedMetadataInstances,
 * _notChangedMetadataInstances and MappingEngineResult are the state shared across calls.
 */
using LinqKit;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Scheduling.Management;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Framework.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;


namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    /// <summary>
    /// Base service for mapping engine
    /// regroup common service for the mapping engine
    /// </summary>
    public abstract partial class MappingEngineBaseService
    {
        /// <summary>
        /// Lookup order is uid first, then composite key. A root (no parent) is searched in the
        /// database; a child is searched in relatedMetadata, and in the database by uid only when
        /// authorizeSearchInDatabase is true. When nothing matches, a new instance is built. The
        /// result is never null and always carries the incoming field values.
        /// </summary>
        protected MetadataInstance GetOrCreateMetadataInstance(FieldValueCollection fieldValueCollection,
                                                               long? metadataTypeId,
                                                               MetadataInstance parentMetadataInstance,
                                                               IList<MetadataInstance> relatedMetadata,
                                                               string uid,
                                                               bool authorizeSearchInDatabase = false)

        {
            // Whether there is a parent decides database versus local-list searching in both
            // lookup steps below.
            var isRootMetadata = parentMetadataInstance == null;

            // The key is computed once from the incoming values and used both as the search key
            // and as the key of a newly created instance.
            var metadataCompositeKey = ComputeCompositeKey(fieldValueCollection);

            MetadataInstance metadataToUper = null;

            //search metadata with the same Uid
            if (!string.IsNullOrEmpty(uid))
            {
                if (isRootMetadata)
                {
                    // A root has no parent list to search, so its uid goes straight to the
                    // database, restricted to the current domain.
                    metadataToUper = FindMetadataHavingSameUidInDatabase(uid);
                }
                else
                {
                    // A child is first looked for among the related instances of its parent that
                    // this run already holds.
                    metadataToUper = FindMetadataHavingSameUidInScheduleLocalList(uid, parentMetadataInstance, relatedMetadata);

                    // The database fallback happens only when the caller opts in and the local
                    // list had no match.
                    if (authorizeSearchInDatabase && metadataToUper == null)
                    {
                        metadataToUper = FindMetadataHavingSameUidInDatabase(uid);
                    }
                }

            }

            // search metadata having the same composite key
            if (metadataToUper == null)
            {
                // Both composite-key searches skip candidates that already carry a uid. An element
                // keyed by uid therefore never takes over, by key alone, an instance identified by
                // another uid.
                if (isRootMetadata)
                {
                    // The type id argument is not used by this search, so matching is by composite
                    // key and current domain only.
                    metadataToUper = FindMetadataHavingSameFieldValuesInDatabase(metadataCompositeKey, null);
                }
                else
                {
                    // Children have no database fallback for the composite key, whatever
                    // authorizeSearchInDatabase says.
                    metadataToUper = FindMetadataHavingSameParentAndFieldValuesInScheduleLocalList(metadataCompositeKey, parentMetadataInstance, relatedMetadata);
                }
            }


            // Create the metadata if we can't find in database
            if (metadataToUper == null)
            {
                // A fresh instance has no Id, so it always takes the creation branch below.
                metadataToUper = new MetadataInstance(TranslationContext, FieldService, MetadataTypeService, StateService, DomainService);
            }

            //Creatioin
            if (!metadataToUper.Id.HasValue)
            {
                // This branch also covers instances found in the local list that are not yet
                // persisted. Their key, type, creating user and uid are overwritten with this
                // call's values.
                metadataToUper.CompositeKey = metadataCompositeKey;
                metadataToUper.MetadataTypeId = metadataTypeId;
                metadataToUper.CreationUserId = ScheduleExecution.UserId;
                metadataToUper.MetadataUid = uid;
            }
            else //Update 
            {
                // For a persisted instance only the update user is stamped; its composite key and
                // type are left as stored.
                metadataToUper.UpdateUserId = ScheduleExecution.UserId;

                //if the metadata had no uid we add it uid
                //all the metadata with an uid the system had to fetch in database will be updated with the UID
                //this will allow if the metadata uid change to fetch faster the metadata
                //also if you have different uid but same composite key you can fetch it faster with the uid if it's the same information
                //if there is difference in information it will compute different
                if (string.IsNullOrEmpty(metadataToUper.MetadataUid))
                {
                    // Uid backfill on a persisted instance that had none, so later runs can find
                    // it by uid.
                    metadataToUper.MetadataUid = uid;

                    // Deduplicated by Id, so a database row reached several times in one run is
                    // listed once for the uid update.
                    if (!MappingEngineResult.UpdateSuccessMetadataInstanceUid.Any(m => m.Id == metadataToUper.Id))
                    {
                        MappingEngineResult.UpdateSuccessMetadataInstanceUid.Add(metadataToUper);
                    }
                }
            }


            // Merging comes last so that new and reused instances alike end up with the element's
            // values.
            metadataToUper.FieldValues.MergeFromCollection(fieldValueCollection);

            return metadataToUper;
        }


        /// <summary>
        /// Method will search if a cartography element has the same composite key of a metadata in the schedule
        /// </summary>
        /// <param name="cartographyElement"></param>
        /// <returns></returns>
        protected MetadataInstance FindMetadataInstanceInScheduleMetadataInstancesToBeSaved(ICartographyElement cartographyElement)
        {

            // A null element yields null, not an error.
            if (cartographyElement == null)
            {
                return null;
            }

            //find the metadata type
            CommonElementTypeByMetadataType.TryGetValue(cartographyElement.GetType(), out var metadataType);
            // The type mapping is keyed by the element's runtime type. A missing mapping is logged
            // and returns null rather than throwing.
            if (metadataType == null)
            {
                var message = $"Mapping Element to Metadata Type {cartographyElement.GetType()} is not possible, verify array concordance or seeding is already exist";
                Logger.Error(message);
                return null;
            }

            //search with the uid
            if (!string.IsNullOrEmpty(cartographyElement.InternalIdentifiant)
                && MetadataIDdOfCompositeKeyOfMetadataInstanceDictionary[metadataType.Id].TryGetValue(cartographyElement.InternalIdentifiant, out var metadataInstance))
            {
                // The per-type dictionary holds entries under either a uid or a hashed composite
                // key. The element's InternalIdentifiant is tried first, and a hit skips building
                // field values.
                return metadataInstance;
            }


            //search with the composite key
            ToolTechnologyFieldsDictionary.TryGetValue(metadataType.Id!.Value, out var field); // find if the metadata has a technology field


            //Create the field values
            var elementFieldValues = CartographyElementMapper.MapToFieldValueCollection(cartographyElement, metadataType, CurrentDomain!.Id, ScheduleExecution.Id, TechnologyValueListChoiceId, field);

            //Find The composite key
            var computedCompositeKey = CompositeKeyComputationService.ComputeKey(elementFieldValues);

            //verify if the element composite key is like a metadata of the schedule
            MetadataIDdOfCompositeKeyOfMetadataInstanceDictionary[metadataType.Id].TryGetValue(computedCompositeKey.HashedKey, out var metadataInScheduleDictionary);

            // This uses the same per-type dictionary, now keyed by the hashed key of freshly
            // mapped field values. It returns null when neither key is present.
            return metadataInScheduleDictionary;
        }


        /// <summary>
        /// Find a metadata in database based on fields
        /// </summary>
        /// <param name="compositeKey"></param>
        /// <returns></returns>
        protected MetadataInstance FindMetadataHavingSameFieldValuesInDatabase(string compositeKey, long? metadataTypeId)
        {
            // Only instances in the current domain that have no uid qualify, and the first such
            // match is returned. A null result means the caller creates a new instance.
            return MetadataInstanceSearchService.GetByCompositeKey(compositeKey)
                                                .Where(mi => mi.GetDomainId() == CurrentDomain!.Id)
                                                .Where(m => m.MetadataUid == null)
                                                .FirstOrDefault();
        }

        /// <summary>
        /// Find a metadata in database based on the uid field
        /// The uid is always linked by Domain
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        protected MetadataInstance FindMetadataHavingSameUidInDatabase(string uid)
        {
            // Uid matches are limited to the current domain; the first one is returned, or null.
            return MetadataInstanceService.GetByMetadataUid(uid)
                                          .Where(mi => mi.GetDomainId() == CurrentDomain!.Id)
                                          .FirstOrDefault();
        }

        /// <summary>
        /// Find a metadata instance in the schedule local list and search in child metadata
        /// based on the parent and the field composite key of the metadata
        /// </summary>
        /// <param name="childMetadataCompositeKey"></param>
        /// <param name="sourceMetadataInstance"></param>
        /// <returns></returns>
        private MetadataInstance FindMetadataHavingSameParentAndFieldValuesInScheduleLocalList(string childMetadataCompositeKey, MetadataInstance sourceMetadataInstance, IList<MetadataInstance> relatedMetadataInstance)
        {

            // With no parent there is no local list to search, so roots never match here.
            if (sourceMetadataInstance == null)
            {
                return null;
            }

            // A null or empty related list gives null.
            if (relatedMetadataInstance != null && relatedMetadataInstance.Any())
            {
                // Instances that already have a uid are skipped, so they can only be matched
                // through the uid search.
                return relatedMetadataInstance.FirstOrDefault(m => m.CompositeKey == childMetadataCompositeKey
                                                                   && m.MetadataUid == null);
            }
            return null;
        }

        /// <summary>
        /// Find a metadata instance in the schedule local list by its uid
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="sourceMetadataInstance"></param>
        /// <param name="relatedMetadataInstance"></param>
        /// <returns></returns>
        private MetadataInstance FindMetadataHavingSameUidInScheduleLocalList(string uid, MetadataInstance sourceMetadataInstance, IList<MetadataInstance> relatedMetadataInstance)
        {

            // Same guard as the composite-key variant: no parent, no local match.
            if (sourceMetadataInstance == null)
            {
                return null;
            }

            if (relatedMetadataInstance != null && relatedMetadataInstance.Any())
            {
                // Uses ordinal, case-sensitive string equality on the uid; the first match wins.
                return relatedMetadataInstance.FirstOrDefault(m => m.MetadataUid == uid);
            }
            return null;
        }

        /// <summary>
        /// Each instance goes to exactly one list: new instances to AddSuccessMetadataInstance,
        /// persisted ones with non-empty values to UpdateSuccessMetadataInstance, and the rest to
        /// NotChangeMetadata. Its warning and information messages are then recorded, and it is
        /// indexed for later lookups.
        /// </summary>
        protected void RegisterMetadataToBeSaved(MetadataInstance metadataInstance, MessageElements metadataInstanceConnectivityMessages, bool addToDictionary = true)
        {
            // New instances are appended on every call, without the per-Id deduplication used for
            // persisted ones.
            if (metadataInstance.IsNew)
            {
                Logger.Debug("metadata with composite key : " + metadataInstance.CompositeKey + " has to be created");
                MappingEngineResult.AddSuccessMetadataInstance.Add(metadataInstance);
            }
            else
            {
                //Find if the metadata already exist in the list
                if (metadataInstance.FieldValues.GetList(FieldValuesFilterEnum.NotEmpty).Any())
                {
                    Logger.Debug($"metadata with id : {metadataInstance.Id} has to be updated");

                    // The first registration of an Id goes into the update list and is remembered
                    // as the kept object for that Id.
                    if (!_updatedMetadataInstances.TryGetValue(metadataInstance.Id!.Value, out var existMetadataInstance))
                    {
                        MappingEngineResult.UpdateSuccessMetadataInstance.Add(metadataInstance);
                        _updatedMetadataInstances.Add(metadataInstance.Id!.Value, metadataInstance);
                    }
                    else
                    {
                        // A later registration of the same Id merges its values into the kept
                        // object. For example, two elements both mapping to Id 42 leave one entry
                        // in the update list holding both sets of values.
                        existMetadataInstance.FieldValues.MergeFromCollection(metadataInstance.FieldValues);
                        // Reassigned so that the messages and dictionary entry below point at the
                        // kept object, not the duplicate.
                        metadataInstance = existMetadataInstance;
                    }

                }
                else
                {
                    Logger.Debug($"metadata with id : {metadataInstance.Id} is not change");
                    // Deduplicated by Id, so each unchanged instance is listed once per run.
                    if (metadataInstance.Id.HasValue && !_notChangedMetadataInstances.ContainsKey(metadataInstance.Id!.Value))
                    {
                        MappingEngineResult.NotChangeMetadata.Add(metadataInstance);
                        _notChangedMetadataInstances.Add(metadataInstance.Id!.Value, metadataInstance);
                    }
                }
            }

            // Each warning becomes its own result row. The message key is an internal name
            // resolved to a message id, and the message value is stored as the complement.
            if (metadataInstanceConnectivityMessages.WarningMessages.Any())
            {
                foreach (var message in metadataInstanceConnectivityMessages.WarningMessages)
                {
                    MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase
                    {
                        Metadata = metadataInstance,
                        MessageComplement = message.Value,
                        ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName(message.Key).Id.GetValueOrThrow()
                    });
                }
            }

            // Information messages follow the same pattern, going into their own list.
            if (metadataInstanceConnectivityMessages.InformationMessages.Any())
            {
                foreach (var message in metadataInstanceConnectivityMessages.InformationMessages)
                {
                    MappingEngineResult.InformationScheduledMetadata.Add(new ScheduleExecutionResultBase
                    {
                        Metadata = metadataInstance,
                        MessageComplement = message.Value,
                        ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName(message.Key).Id.GetValueOrThrow()
                    });
                }
            }

            // The first registration under a key wins; later instances with the same key do not
            // replace it. Passing addToDictionary as false skips indexing, so
            // FindMetadataInstanceInScheduleMetadataInstancesToBeSaved will not find the instance.
            if (addToDictionary && !MetadataIDdOfCompositeKeyOfMetadataInstanceDictionary[metadataInstance.MetadataTypeId].ContainsKey(GetMetaDataUidOrCOmpositeKey(metadataInstance)))
            {
                MetadataIDdOfCompositeKeyOfMetadataInstanceDictionary[metadataInstance.MetadataTypeId].Add(GetMetaDataUidOrCOmpositeKey(metadataInstance), metadataInstance);
            }
        }

        /// <summary>
        /// Does nothing when the second instance is null. When no association instance is given, it
        /// resolves the definition and the instance first. When both metadata are persisted, a new
        /// association is checked against the run's local list and the association dictionary
        /// before being added. When either end is not persisted, the association is always added.
        /// </summary>
        protected void RegisterAssociationToBeSaved(MetadataInstance firstMetadataInstance, MetadataInstance secondMetadataInstance, AssociationLinkTermination linkTerminationForFistMetadataInstance = null, bool associationExist = false, AssociationInstance associationInstance = null)
        {
            if (secondMetadataInstance == null)
            {
                return;
            }

            // The definition is known only when it is resolved here; it stays null when the caller
            // supplies the instance.
            AssociationDefinition? associationDefinition = null;
            if (associationInstance == null)
            {
                GetAssociationDefinitionAndAssociationInstance(firstMetadataInstance, secondMetadataInstance, linkTerminationForFistMetadataInstance, out associationDefinition, out associationInstance);
            }


            // Only when both ends already exist can the association already exist.
            if (firstMetadataInstance.Id != null && secondMetadataInstance.Id != null)
            {
                // An association that has an Id, or that the caller flags as existing, goes to
                // NotChangeAssociation untouched.
                if (!associationExist && associationInstance.Id == null)
                {
                    //Search if an association is already in the Schedule local list
                    //If the association is already in the schedule local list.Link Termination will be in associationInstance.InstanceElements
                    if (string.IsNullOrEmpty(associationInstance.CompositeKey))
                    {
                        // The key is computed lazily from the field values plus the instance
                        // elements, so the link terminations take part in it.
                        associationInstance.CompositeKey = ComputeCompositeKey(associationInstance.FieldValues, associationInstance.InstanceElements);
                    }

                    // A match means another element in this run already produced an equivalent
                    // association, so it is counted as unchanged.
                    var associationInstanceFromLocalList = FindAssociationHavingSameCompositeKeyInScheduleLocalList(associationInstance.CompositeKey);

                    if (associationInstanceFromLocalList != null)
                    {
                        Logger.Debug($"Association already exists. Id : {associationInstanceFromLocalList}");
                        MappingEngineResult.NotChangeAssociation.Add(associationInstanceFromLocalList);
                    }
                    else
                    {
                        Logger.Debug($"The association with composite key : {associationInstance} was not found in schedule local list. It has to be created");

                        // Added only if this definition has no entry for the key yet, so repeated
                        // registrations of the same association are not listed twice.
                        if (!AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary.ContainsKey(associationInstance.AssociationDefinitionId) || !AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary[associationInstance.AssociationDefinitionId].ContainsKey(associationInstance.CompositeKey))
                        {
                            MappingEngineResult.AddSuccessAssociationInstance.Add(associationInstance);
                        }

                        // The inner dictionary for a definition id is created on first use.
                        if (!AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary.ContainsKey(associationInstance.AssociationDefinitionId))
                        {
                            AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary.Add(associationInstance.AssociationDefinitionId, new Dictionary<string, AssociationInstance>());
                        }

                        // Indexing under definition id and key lets the lookup above detect
                        // duplicates later in the run.
                        if (!AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary[associationInstance.AssociationDefinitionId].ContainsKey(associationInstance.CompositeKey))
                        {
                            AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary[associationInstance.AssociationDefinitionId].Add(associationInstance.CompositeKey, associationInstance);
                        }
                    }
                }
                else
                {
                    Logger.Debug($"Association already exists. Id : {associationInstance}");
                    MappingEngineResult.NotChangeAssociation.Add(associationInstance);
                }
            }
            else
            {
                // At least one end is not persisted, so the association must be new. The "Name"
                // fields are fetched only for the debug message.
                var initialInternalName = secondMetadataInstance.FieldValues.GetList(FieldValuesFilterEnum.All).FirstOrDefault(f => f.Field?.InternalName == "Name");

                var finalInternalName = firstMetadataInstance.FieldValues.GetList(FieldValuesFilterEnum.All).FirstOrDefault(f => f.Field?.InternalName == "Name");

                Logger.Debug($"Assocition has been added to AddSuccessAssociation list. Source or target Metadata Internal name : {initialInternalName}, Child metadata internal name : {finalInternalName} ");

                // Logged as an error, and nothing is recorded for this pair.
                if (associationInstance == null)
                {
                    Logger.Error($"Association was null {associationDefinition!.Id}");
                    return;
                }
                // This branch has no deduplication; each call appends.
                MappingEngineResult.AddSuccessAssociationInstance.Add(associationInstance);
            }

        }


        /// <summary>
        /// will Compute the association definition and Search in DB or the schedule run with the two metadata
        /// </summary>
        /// <param name="firstMetadataInstance"></param>
        /// <param name="secondMetadataInstance"></param>
        /// <param name="linkTerminationForFirstMetadataInstance"></param>
        /// <param name="associationDefinition"></param>
        /// <param name="associationInstance"></param>
        private void GetAssociationDefinitionAndAssociationInstance(MetadataInstance firstMetadataInstance, MetadataInstance secondMetadataInstance, AssociationLinkTermination linkTerminationForFirstMetadataInstance, out AssociationDefinition associationDefinition, out AssociationInstance associationInstance)
        {
            // The first instance's link termination picks both the definition search and the
            // termination id used for the new link. Definitions are cached by a key of the form
            // termination + "@" + type + "@" + type. For example, Source with types TypeA then
            // TypeB gives "Source@TypeA@TypeB".
            var firstType = firstMetadataInstance.MetadataType;
            var secondType = secondMetadataInstance.MetadataType;
            // With no termination, concatenating null gives an empty string, so the key starts
            // with just "@".
            var metadataTypesKey = linkTerminationForFirstMetadataInstance?.InternalName + "@";

            if (linkTerminationForFirstMetadataInstance != null && linkTerminationForFirstMetadataInstance.InternalName == "Source")
            {
                metadataTypesKey += firstType!.InternalName + "@" + secondType!.InternalName;
                // A cache hit avoids a repeated definition search for the same termination and
                // type pair.
                if (tsdAssociationDefinition.ContainsKey(metadataTypesKey))
                {
                    associationDefinition = tsdAssociationDefinition[metadataTypesKey];

                }
                else
                {
                    // For Source, the first instance's type is the source and the second's is the
                    // target.
                    associationDefinition = AssociationDefinitionSearchService.GetSourceTargetAssociationDefinitionFor(firstType!, secondType!, false);
                    tsdAssociationDefinition.GetOrAdd(metadataTypesKey, associationDefinition);
                }
                // The link is created with the Source termination for the first instance.
                associationInstance = GetOrCreateAssociationInstance(firstMetadataInstance, secondMetadataInstance, associationDefinition, SourceLinkTermination!.Id, ScheduleExecution.UserId);
            }
            else if (linkTerminationForFirstMetadataInstance != null && linkTerminationForFirstMetadataInstance.InternalName == "Parent")
            {
                // For Parent, the key lists the second type first. The "Parent" prefix keeps it
                // distinct from the Target key, which has the same type order.
                metadataTypesKey += secondType!.InternalName + "@" + firstType!.InternalName;
                if (tsdAssociationDefinition.ContainsKey(metadataTypesKey))
                {
                    associationDefinition = tsdAssociationDefinition[metadataTypesKey];

                }
                else
                {
                    // The parent-child search takes the first type as the first argument.
                    associationDefinition = AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(firstType!, secondType!, false);
                    tsdAssociationDefinition.GetOrAdd(metadataTypesKey, associationDefinition);
                }
                associationInstance = GetOrCreateAssociationInstance(firstMetadataInstance, secondMetadataInstance, associationDefinition, ParentLinkTermination!.Id, ScheduleExecution.UserId);
            }
            else if (linkTerminationForFirstMetadataInstance != null && linkTerminationForFirstMetadataInstance.InternalName == "Target")
            {
                // For Target, the key lists the second type first, matching the source-target
                // search below.
                metadataTypesKey += secondType!.InternalName + "@" + firstType!.InternalName;

                if (tsdAssociationDefinition.ContainsKey(metadataTypesKey))
                {
                    associationDefinition = tsdAssociationDefinition[metadataTypesKey];

                }
                else
                {
                    // The source-target search takes the second instance's type as source and the
                    // first's as target.
                    associationDefinition = AssociationDefinitionSearchService.GetSourceTargetAssociationDefinitionFor(secondType!, firstType!, false);
                    tsdAssociationDefinition.GetOrAdd(metadataTypesKey, associationDefinition);
                }

                associationInstance = GetOrCreateAssociationInstance(firstMetadataInstance, secondMetadataInstance, associationDefinition, TargetLinkTermination!.Id, ScheduleExecution.UserId);
            }
            else
            {
                // The default branch covers a null termination and any name other than Source,
                // Parent or Target.
                metadataTypesKey += firstType!.InternalName + "@" + secondType!.InternalName;

                if (tsdAssociationDefinition.ContainsKey(metadataTypesKey))
                {
                    associationDefinition = tsdAssociationDefinition[metadataTypesKey];

                }
                else
                {
                    // Here the parent-child search takes the second type first, the reverse of the
                    // Parent branch, and the link uses the Child termination.
                    associationDefinition = AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(secondType!, firstType!, false);
                    tsdAssociationDefinition.GetOrAdd(metadataTypesKey, associationDefinition);
                }
                associationInstance = GetOrCreateAssociationInstance(firstMetadataInstance, secondMetadataInstance, associationDefinition, ChildLinkTermination!.Id, ScheduleExecution.UserId);
            }
        }

        /// <summary>
        /// Create a new association instance or take it from the schedule run local list created
        /// </summary>
        /// <param name="firstMetadataInstance"></param>
        /// <param name="secondMetadataInstance"></param>
        /// <param name="associationDefinition"></param>
        /// <param name="linkTerminaisonIdToAssociate"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        private AssociationInstance GetOrCreateAssociationInstance(MetadataInstance firstMetadataInstance, MetadataInstance secondMetadataInstance, AssociationDefinition associationDefinition, long? linkTerminaisonIdToAssociate, long? userId)
        {
            //Find in the local list
            var associationInstance = FindAssociationFromMetadataInstancesInScheduleLocalList(associationDefinition, firstMetadataInstance, secondMetadataInstance, linkTerminaisonIdToAssociate);

            // The run's local list is checked first, so the same pair under the same definition
            // and termination reuses one instance; a new one is created only when none is found.
            if (associationInstance == null)
            {
                associationInstance = AssociationInstanceManagementService.CreateNewAssociation(firstMetadataInstance, secondMetadataInstance, associationDefinition, linkTerminaisonIdToAssociate, userId);
            }

            return associationInstance;
        }
    }
}
