/*
 * Automatically creates association instances between a metadata instance and the metadata ids
 * found in its clear-string field values. For each field, the tag transformation manager turns the
 * text into metadata ids. Ids that are already associated are skipped. Each remaining id is
 * loaded, matched to an association definition by trying several role orders, checked against
 * parent-child constraints and then saved through the instance management service. The per-tag
 * method is a lazy iterator, while the per-metadata and per-list entry points gather its results
 * eagerly into lists, dropping null results (nothing created or reported).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Logging;
using CalreVik.Framework.Extensions;
using LightInject;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.InstanceSearch;

namespace CalreVik.BLL.Services.Associations.AutoComplete
{
    public class AutoCompleteAssociationManager : IAutoCompleteAssociationManager
    {
        private readonly ITagTransformationManager _tagTransformationManager;

        private readonly IMetadataInstanceService _metadataInstanceService;

        private readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;       

        private readonly IAssociationInstanceManagementService _associationInstanceManagementService;

        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;

        private readonly IAssociationInstanceSearchService _associationInstanceSearchService;

        public AutoCompleteAssociationManager(
            ITagTransformationManager tagTransformationManager,
            IMetadataInstanceService metadataInstanceService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IAssociationInstanceManagementService associationInstanceManagementService,
            IAssociationLinkTerminationService associationLinkTerminationService,
            IAssociationInstanceSearchService associationInstanceSearchService)
        {
            // The first four dependencies are rejected when null at construction; the link
            // termination and instance search services are stored as given.
            _tagTransformationManager = tagTransformationManager ?? throw new ArgumentNullException(nameof(tagTransformationManager));
            _metadataInstanceService = metadataInstanceService ?? throw new ArgumentNullException(nameof(metadataInstanceService));
            _associationDefinitionSearchService = associationDefinitionSearchService ?? throw new ArgumentNullException(nameof(associationDefinitionSearchService));
            _associationInstanceManagementService = associationInstanceManagementService ?? throw new ArgumentNullException(nameof(associationInstanceManagementService));
            _associationLinkTerminationService = associationLinkTerminationService;
            _associationInstanceSearchService = associationInstanceSearchService;
        }

        /// <summary>
        /// Iterator method: nothing runs, not even the tag parsing, until the caller enumerates the
        /// result. Each parsed id that is not in alreadyAssociatedMetadataId goes to
        /// AutoCreateAssociationInstance, and only non-null results are yielded. The skip list is
        /// read but never extended here, so it holds only associations known before the call.
        /// </summary>
        public IEnumerable<AssociationInstanceResult> AutoCreateAssociationInstances(MetadataInstance initialMetadata, List<long> alreadyAssociatedMetadataId, string autoCompleteTagValue, long userId, bool filterOnNavigationRoles = true, bool saveOnDatabase = true)
        {
            var metadataIdsToAssociate = _tagTransformationManager.GetMetadataIdsFromAutoCompleteTag(autoCompleteTagValue).ToList();

            if (metadataIdsToAssociate.Any())
            {
                foreach (var metadataIdToAssociate in metadataIdsToAssociate)
                {
                    // A skipped id produces only an info log entry and no result.
                    if (alreadyAssociatedMetadataId.Contains(metadataIdToAssociate))
                    {
                        Logger.Info($"The metadata with ID {metadataIdToAssociate} was already associated with metadata with ID {initialMetadata.Id}");
                        continue;
                    }

                    var result = AutoCreateAssociationInstance(initialMetadata, metadataIdToAssociate, userId, filterOnNavigationRoles, saveOnDatabase);

                    if (result != null)
                    {
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the tag parsing to every clear-string field of one metadata instance, with
        /// saveOnDatabase left at its default of true. A metadata with no field values makes no
        /// search call and returns an empty list.
        /// </summary>
        public IEnumerable<AssociationInstanceResult> AutoCreateAssociationInstancesForMetadata(MetadataInstance metadata, long userId, bool filterOnNavigationRoles = true)
        {
            var associationInstanceResults = new List<AssociationInstanceResult>();

            List<long> alreadyAssociatedMetadataId = null;
            foreach (var fieldValue in metadata.FieldValues.GetList())
            {
                // The already-associated ids are fetched once, on the first field value, and the
                // same list is shared by every later field.
                if (alreadyAssociatedMetadataId == null)
                {
                    alreadyAssociatedMetadataId = _associationInstanceSearchService.GetAssociatedMetadataIdsForGivenMetadataId(metadata);
                }

                if (fieldValue.Field.DataType.IsClearString())
                {
                    string autoCompleteTagValue = fieldValue.Value;
                    // AddRange enumerates the lazy iterator immediately, so the associations from
                    // one field are created before the next field is read.
                    associationInstanceResults.AddRange(AutoCreateAssociationInstances(metadata, alreadyAssociatedMetadataId, autoCompleteTagValue, userId, filterOnNavigationRoles));
                }
            }

            return associationInstanceResults;
        }

        /// <summary>
        /// Processes the instances in the order given and concatenates their results; each instance
        /// fetches its own already-associated list.
        /// </summary>
        public IEnumerable<AssociationInstanceResult> AutoCreateAssociationInstancesForMetadataList(IEnumerable<MetadataInstance> metadataList, long userId, bool filterOnNavigationRoles = true)
        {
            var associationInstanceResults = new List<AssociationInstanceResult>();

            foreach (var metadataInstance in metadataList)
            {
                associationInstanceResults.AddRange(AutoCreateAssociationInstancesForMetadata(metadataInstance, userId, filterOnNavigationRoles));
            }

            return associationInstanceResults;
        }

        /// <summary>
        /// Returns null when nothing is done. That happens when the target is missing or deleted,
        /// when it is the initial metadata itself, when no definition fits, or when saveOnDatabase
        /// is false and the parent check does not block. A non-null result is either a blocking
        /// outcome from the parent check or the outcome of the save.
        /// </summary>
        private AssociationInstanceResult AutoCreateAssociationInstance(MetadataInstance initialMetadata, long metadataIdToAssociate, long userId, bool filterOnNavigationRoles = true, bool saveOnDatabase = true)
        {
            var initialMetadataType = initialMetadata.MetadataType;

            // Throws when the initial metadata has no id, so an unsaved instance cannot be
            // auto-associated.
            var initialMetadataId = initialMetadata.Id.GetValueOrThrow("initialMetadata id was null");

            var metadataToAssociate = _metadataInstanceService.GetById(metadataIdToAssociate, true);

            if (metadataToAssociate == null || metadataToAssociate.IsDeleted)
            {
                Logger.Debug($"The association will not be created because the metadata with id {metadataIdToAssociate} was deleted or not found");
                return null;
            }

            // The self-association check comes after the load, so passing the initial id still
            // costs one GetById call.
            if (metadataIdToAssociate == initialMetadataId)
            {
                Logger.Debug($"Unable to create association instance between the same metadata instance with id {initialMetadataId}");
                return null;
            }

            var metadataToAssociateType = metadataToAssociate.MetadataType;

            // The lookups run in this order and the first non-null definition wins. Source-target
            // is therefore preferred over parent-child, and both are preferred over neutral. For
            // example, if a source-target and a parent-child definition both exist for these two
            // types, the source-target one is used.
            AssociationDefinition associationDefinition =
                // Case if the initialMetadata acts as the Source and the metadataToAssociate acts as the Target
                _associationDefinitionSearchService.GetSourceTargetAssociationDefinitionFor(metadataToAssociateType, initialMetadataType)
                // Case if the initialMetadata acts as the Parent and the metadataToAssociate acts as the Child
                ?? _associationDefinitionSearchService.GetParentChildAssociationDefinitionFor(metadataToAssociateType, initialMetadataType)
                // Case if the initialMetadata acts as the Target and the metadataToAssociate acts as the Source
                ?? _associationDefinitionSearchService.GetSourceTargetAssociationDefinitionFor(initialMetadataType, metadataToAssociateType)
                // Case if the initialMetadata acts as the Child and the metadataToAssociate acts as the Parent
                ?? _associationDefinitionSearchService.GetParentChildAssociationDefinitionFor(initialMetadataType, metadataToAssociateType)
                // Case if the initialMetadata acts as the MetadataType and the metadataToAssociate acts as the MetadataType
                ?? _associationDefinitionSearchService.GetNeutralAssociationDefinitionFor(initialMetadataType, metadataToAssociateType);

            if (associationDefinition != null)
            {
                // Picks the termination that the associated metadata will hold: the first element
                // definition whose metadata type differs from the initial type. It falls back to
                // the descending termination from the termination service when no element differs
                // or that element's termination is null.
                var defaultAssociationLinkTermination =
                    // Case if the initialMetadata acts as the Parent or the Source
                    associationDefinition.ElementDefinitions.FirstOrDefault(ed => ed.MetadataTypeId != initialMetadataType.Id)?.AssociationLinkTermination
                    // Case if the initialMetadata acts as the Child or the Target
                    ?? _associationLinkTerminationService.GetDescendingLinkTermination(associationDefinition);

                // When both instances share a type, no element differs from the initial type, so
                // the first element's termination overrides whatever the previous step chose.
                if (initialMetadataType.Id == metadataToAssociateType.Id)
                {
                    // Case if the initialMetadataType acts as the MetadataType
                    defaultAssociationLinkTermination = associationDefinition.ElementDefinitions[0].AssociationLinkTermination;
                }

                // Blocking multiple 
                var failedAssociationInstanceResult = BlockingMultipleParentsInsertion(initialMetadata, metadataToAssociate, associationDefinition, defaultAssociationLinkTermination);
                // A blocking result is returned even when saveOnDatabase is false, so callers
                // still see already-existing and multiple-parent outcomes without anything being
                // written.
                if (failedAssociationInstanceResult != null)
                {
                    return failedAssociationInstanceResult;
                }

                // Without saveOnDatabase nothing is written and nothing is reported.
                if (!saveOnDatabase)
                {
                    return null;
                }

                // Throws when the chosen link termination has no id.
                return _associationInstanceManagementService.SaveWithoutFieldValues(associationDefinition, initialMetadata, metadataToAssociate, defaultAssociationLinkTermination.Id.GetValueOrThrow(), userId, filterOnNavigationRoles: filterOnNavigationRoles);
            }

            Logger.Debug("No association definition found between initialMetadata and metadataToAssociate");

            return null;
        }

        /// <summary>
        /// Only parent-child definitions are checked; any other link type yields null and lets the
        /// save go ahead. With termination Child the initial metadata is passed as the parent, and
        /// with Parent as the child. If the termination name is neither, the freshly constructed
        /// result stays non-null and is returned, which makes the caller skip the save.
        /// </summary>
        private AssociationInstanceResult BlockingMultipleParentsInsertion(MetadataInstance initialMetadata, MetadataInstance metadataToAssociate,
            AssociationDefinition associationDefinition, AssociationLinkTermination linkTermination)
        {

            if (associationDefinition.AssociationLinkType.InternalName != "ParentChild")
            {
                return null;
            }

            var associationInstanceResult = new AssociationInstanceResult();

            if (associationDefinition.AssociationLinkType.InternalName == "ParentChild")
            {
                if (linkTermination.InternalName == "Child") {
                    associationInstanceResult = GenerateParentChildAssociationInstanceResult(initialMetadata,
                        metadataToAssociate, associationDefinition);
                }

                if (linkTermination.InternalName == "Parent")
                {
                    associationInstanceResult = GenerateParentChildAssociationInstanceResult(metadataToAssociate,
                        initialMetadata, associationDefinition);
                }
            }

            return associationInstanceResult;
        }

        /// <summary>
        /// Returns null when the child has no parent yet under this definition, which lets the
        /// caller save. Otherwise it builds a blocking result carrying the link type label, with
        /// the child's main label as the last name and the proposed parent's as the first names.
        /// </summary>
        private AssociationInstanceResult GenerateParentChildAssociationInstanceResult(MetadataInstance parentMetadata, MetadataInstance childMetadata, AssociationDefinition associationDefinition)
        {
            var associationInstanceResult = new AssociationInstanceResult();

            var parent = CheckAlreadyExistingParent(childMetadata, associationDefinition);

            if (parent == null)
            {
                return null;
            }

            // The existing parent is compared with the proposed one using ==. Equal means the
            // association already exists (AlreadyExist); anything else means the child already has
            // a different parent (AddErrorMultipleParent).
            if (parent == parentMetadata)
            {
                Logger.Debug($"The association between metadata with IDs {parentMetadata.Id} and {childMetadata.Id} already exists for the association definition of ID {associationDefinition.Id}.");

                associationInstanceResult.AssociationInstanceResultEnum =
                    AssociationInstanceResultEnum.AlreadyExist;
                associationInstanceResult.LinkTypeLabel = associationDefinition.AssociationLinkType.GetLabel();
                associationInstanceResult.LastMetadataName = childMetadata.GetMainLabel();
                associationInstanceResult.FirstMetadataNames = parentMetadata.GetMainLabel();
            }
            else
            {
                Logger.Debug($"The association will not be created because the metadata with id {childMetadata.Id} already has a parent for the associationDefinition with id {associationDefinition.Id}");
                associationInstanceResult.AssociationInstanceResultEnum =
                    AssociationInstanceResultEnum.AddErrorMultipleParent;
                associationInstanceResult.LinkTypeLabel = associationDefinition.AssociationLinkType.GetLabel();
                associationInstanceResult.LastMetadataName = childMetadata.GetMainLabel();
                associationInstanceResult.FirstMetadataNames = parentMetadata.GetMainLabel();
            }
            return associationInstanceResult;
        }

        private MetadataInstance CheckAlreadyExistingParent(MetadataInstance metadataInstance,
            AssociationDefinition associationDefinition)
        {
            // Delegates to the instance search service, whose non-null answer is treated as the
            // child's current parent for this definition.
            return _associationInstanceSearchService.MetadataInstanceHasAlreadyParent(associationDefinition, metadataInstance);
        }

        /// <summary>
        /// A single static NLog logger shared by all instances of the class.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
