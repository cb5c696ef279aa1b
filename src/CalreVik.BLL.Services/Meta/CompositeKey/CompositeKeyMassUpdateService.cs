/*
 * Recomputes stored composite keys in bulk, either for metadata instances or for association
 * instances. RecomputeAll picks the kind from the element's type and then runs once for each
 * metadata type or association definition. Each run loads all instances of that type or definition
 * and recomputes their keys in parallel, at most five at a time. It then saves only the instances
 * whose key changed, in one bulk call. RecomputeCompositeKey is the shared per-instance step: it
 * updates the key in place and always produces one message. Messages and changed instances go into
 * thread-safe lists because the parallel loop body adds to them from several threads.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.ExecutionMessages;
using NLog;

namespace CalreVik.BLL.Services.Meta.CompositeKey;

/// <inheritdoc cref="ICompositeKeyMassUpdateService" />
internal class CompositeKeyMassUpdateService : ICompositeKeyMassUpdateService
{
    private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly IMetadataInstanceService _metadataInstanceService;

    private readonly IMetadataInstanceSearchService _metadataInstanceSearchService;
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly IAssociationDefinitionService _associationDefinitionService;
    private readonly IUITranslationProvider _translationProvider;
    private readonly ILicenceManagementService _licenceManagementService;
    private readonly IAssociationInstanceService _associationInstanceService;
    private readonly ICompositeKeyComputationService _compositeKeyComputationService;


    /// <summary>
    ///     Constructor.
    /// </summary>
    public CompositeKeyMassUpdateService(IMetadataInstanceService metadataInstanceService,
        IAssociationInstanceService associationInstanceService, ICompositeKeyComputationService compositeKeyComputationService,
        IMetadataInstanceSearchService metadataInstanceSearchService, IMetadataTypeService metadataTypeService, IAssociationDefinitionService associationDefinitionService,
        IUITranslationProvider translationProvider, ILicenceManagementService licenceManagementService)
    {
        _metadataInstanceService = metadataInstanceService;
        _associationInstanceService = associationInstanceService;
        _compositeKeyComputationService = compositeKeyComputationService;
        _metadataInstanceSearchService = metadataInstanceSearchService;
        _metadataTypeService = metadataTypeService;
        _associationDefinitionService = associationDefinitionService;
        _translationProvider = translationProvider;
        _licenceManagementService = licenceManagementService;
    }

    /// <summary>
    /// The passed element only selects the branch; the recompute then covers every metadata type or
    /// every association definition, not just one. Messages from each type are appended in the
    /// order GetAll returns them.
    /// </summary>
    public IEnumerable<IMessage> RecomputeAll(FieldAssociableElement fieldAssociableElement, bool forceUpdate)
    {
        Logger.Info($"Start of composite key processing for {fieldAssociableElement.PrintableIdentifier}.");
        List<IMessage> messages = new List<IMessage>();

        if (fieldAssociableElement.IsType(FieldAssociableElementTypes.MetadataType))
        {
            IEnumerable<MetadataType> allMetadataTypes = _metadataTypeService.GetAll();
            foreach (var currentMetadataType in allMetadataTypes)
            {
                messages.AddRange(RecomputeCompositeKeyForMetadataType(currentMetadataType));
            }
        }
        else if (fieldAssociableElement.IsType(FieldAssociableElementTypes.AssociationDefinition))
        {
            IEnumerable<AssociationDefinition> allAssociationDefinitions = _associationDefinitionService.GetAll();
            foreach (var associationDefinition in allAssociationDefinitions)
            {
                messages.AddRange(RecomputeCompositeKeyForAssociationDefinition(associationDefinition));
            }
        }
        else
        {
            // Any other element type stops the call here, before anything is loaded or saved.
            throw new NotImplementedException($"Unsupported type : {fieldAssociableElement.ElementType.ToString()}");
        }

        return messages;
    }


    /// <summary>
    /// Every loaded instance yields one message, because each path of RecomputeCompositeKey sets
    /// one. Their order follows completion of the parallel iterations, not the order of the loaded
    /// list.
    /// </summary>
    public IEnumerable<IMessage> RecomputeCompositeKeyForMetadataType(MetadataType metadataType)
    {
        Logger.Info($"Start of composite key processing for metadata type{metadataType.InternalName}.");
        ThreadSafeList<IMessage> messages = new();

        IList<MetadataInstance> affectedMetadataInstances =
            _metadataInstanceSearchService.GetAllForMetadataType(metadataType);

        ThreadSafeList<MetadataInstance> updatedMetadataInstances = new();
        // Caps the loop at five concurrent iterations; Parallel.ForEach returns only after all of
        // them finish.
        ParallelOptions parallelOptions = new()
        {
            MaxDegreeOfParallelism = 5
        };

        Parallel.ForEach(affectedMetadataInstances, parallelOptions, metadata =>
        {
            // When this returns true, metadata.CompositeKey has already been overwritten, so the
            // instance added below carries the new key.
            bool isChanged = RecomputeCompositeKey(metadata, out IMessage? message);
            if (message != null)
            {
                messages.Add(message);
            }

            if (isChanged)
            {
                updatedMetadataInstances.Add(metadata);
            }
        });

        Logger.Info("Saving metadata instances with updated composite keys");
        // Runs once, after the loop, so unchanged instances are never written; if no key changed,
        // an empty list is still passed.
        _metadataInstanceService.BulkSaveList(
            updatedMetadataInstances, _licenceManagementService.AiSearchModuleIsActivate(), false, false, default);
        // The logged count is the number of changed instances, not the number loaded.
        Logger.Info($"End of composite key processing for {updatedMetadataInstances.Count} metadata.");

        return messages;
    }

    /// <summary>
    /// Same flow as the metadata-type run, applied to association instances, which are saved
    /// without the extra flags.
    /// </summary>
    public IEnumerable<IMessage> RecomputeCompositeKeyForAssociationDefinition(AssociationDefinition associationDefinition)
    {
        Logger.Info($"Start of composite key processing for association definition with ID : {associationDefinition.Id}.");
        ThreadSafeList<IMessage> messages = new();

        IList<AssociationInstance> affectedAssociationInstances = _associationInstanceService.GetAllForAssociationDefinition(associationDefinition);

        ThreadSafeList<AssociationInstance> updatedAssociationInstances = new();
        ParallelOptions parallelOptions = new()
        {
            MaxDegreeOfParallelism = 5
        };

        Parallel.ForEach(affectedAssociationInstances, parallelOptions, metadata =>
        {
            // For association instances, RecomputeCompositeKey also feeds their instance elements
            // into the key computation.
            bool isChanged = RecomputeCompositeKey(metadata, out IMessage? message);
            if (message != null)
            {
                messages.Add(message);
            }

            if (isChanged)
            {
                updatedAssociationInstances.Add(metadata);
            }
        });

        Logger.Info("Saving association instances with updated composite keys");
        _associationInstanceService.BulkSaveList(updatedAssociationInstances);
        Logger.Info($"End of composite key processing for {updatedAssociationInstances.Count} associations.");

        return messages;
    }


    /// <summary>
    /// Returns true only when the computation succeeds and the hashed key differs from the stored
    /// one. An equal key gives a Success message and false. A new key is written into the element,
    /// with a Debug message, and gives true. A failed computation leaves the element untouched and
    /// gives an Error message and false. Example: a stored null and a computed key "k1" differ, so
    /// CompositeKey becomes "k1" and the message shows the old value as the word null.
    /// </summary>
    private bool RecomputeCompositeKey(IWithFieldValues element, out IMessage? message)
    {
        // Captured before any change so the message can show the old value.
        string? previousCompositeKey = element.CompositeKey;
        // Only association instances carry instance elements; any other element passes null.
        List<AssociationInstanceElement>? associationInstanceElements = (element is AssociationInstance ai) ? ai.InstanceElements : null;
        CompositeKeyResult result = _compositeKeyComputationService.ComputeKey(element.FieldValues, associationInstanceElements, true);

        if (result.ComputationSuccess)
        {
            // This is an ordinal string comparison, so a key that differs only in case counts as
            // changed.
            if (previousCompositeKey == result.HashedKey)
            {
                message = new ExecutionMessage(MessageLevelEnum.Success, _translationProvider.GetLabelFormat(
                    "UITechnicalDataMaintenance", "sameCompositeKey", element.PrintableIdentifier,
                    result.HashedKey));
                return false;
            }

            element.CompositeKey = result.HashedKey;
            message = new ExecutionMessage(MessageLevelEnum.Debug, _translationProvider.GetLabelFormat(
                "UITechnicalDataMaintenance", "updatedCompositeKey", element.PrintableIdentifier,
                result.HashedKey, previousCompositeKey == null ? "null" : $"'{previousCompositeKey}'"));
            return true;
        }

        // This is reached when the result has errors or no raw key; the summary then lists the
        // errors joined by ", ".
        message = new ExecutionMessage(MessageLevelEnum.Error, _translationProvider.GetLabelFormat("UITechnicalDataMaintenance", "calculationFailure",
            element.PrintableIdentifier, result.StringSummary(_translationProvider)));
        return false;
    }
}
