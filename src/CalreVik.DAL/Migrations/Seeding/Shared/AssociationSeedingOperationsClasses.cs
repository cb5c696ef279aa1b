/*
 * Seeding helpers that look up association records by what they contain and create them only when
 * no match exists. Definitions are matched on the exact set of (metadata type, link termination)
 * pairs, and instances on their definition plus the exact set of (metadata, link termination)
 * pairs. The two-element methods only build a two-item list and call the N-element versions.
 * Creating an instance needs a definition whose element definitions already cover every requested
 * pair, so definitions must be seeded before instances. Link types and terminations are keyed by
 * name, and an existing one is returned as it is.
 */
using System.Collections.Generic;
using System.Linq;
using LinqKit;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Types.Associations;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Technical;

using DateTime = System.DateTime;
using ILogger = NLog.ILogger;
using LogManager = NLog.LogManager;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

public class AssociationDefinitionsSeedingOperations : IAssociationDefinitionsSeedingOperations
{
    private readonly IAssociationLinkTerminationsRecordRepository _associationLinkTerminationsRepository;
    private readonly IAssociationDefinitionsRecordRepository _associationDefinitionsRecordRepository;
    private readonly IAssociationElementDefinitionsRecordRepository _associationElementDefinitionsRecordRepository;
    private readonly IUserSeedingOperations _userSeedingOperations;

    public AssociationDefinitionsSeedingOperations(
        IAssociationDefinitionsRecordRepository associationDefinitionsRecordRepository,
        IAssociationElementDefinitionsRecordRepository associationElementDefinitionsRecordRepository,
        IAssociationLinkTerminationsRecordRepository associationLinkTerminationsRepository,
        IUserSeedingOperations userSeedingOperations
    )
    {
        this._associationDefinitionsRecordRepository = associationDefinitionsRecordRepository;
        this._associationElementDefinitionsRecordRepository = associationElementDefinitionsRecordRepository;
        this._associationLinkTerminationsRepository = associationLinkTerminationsRepository;
        this._userSeedingOperations = userSeedingOperations;
    }

    /// <summary>
    /// Records this class creates are saved with UserDeletable set to false, so this filter returns
    /// every definition seeded that way.
    /// </summary>
    public IEnumerable<AssociationDefinitionsRecord> GetDefaultAssociationDefinitions()
    {
        return _associationDefinitionsRecordRepository.GetList(ad => !ad.UserDeletable);
    }

    /// <summary>
    /// Wraps the N-element version with two pairs. Note that isVisible defaults to true here but to
    /// false in GetOrCreateAssociationDefinitionNElements.
    /// </summary>
    public AssociationDefinitionsRecord GetOrCreateAssociationDefinition(
        MetadataTypesRecord metadataType1,
        MetadataTypesRecord metadataType2,
        AssociationLinkTerminationsRecord termination1,
        AssociationLinkTerminationsRecord termination2,
        UsersRecord user,
        bool hierarchicalChild = false,
        bool hierarchicalSource = false,
        bool showInPortal = false,
        bool isVisible = true)
    {
        // hierarchicalChild / hierarchicalSource: the callers' intent; no column of the
        // definition or its elements stores them.
        var elements = new List<AssociationDefinitionElement>();
        elements.Add(new AssociationDefinitionElement(metadataType1, termination1));
        elements.Add(new AssociationDefinitionElement(metadataType2, termination2));

        return GetOrCreateAssociationDefinitionNElements(elements, user, showInPortal, isVisible);
    }

    /// <summary>
    /// Lookup only. GetOrCreateAssociationDefinitionNElements treats a null result from the same
    /// query as no match.
    /// </summary>
    public AssociationDefinitionsRecord GetAssociationDefinition(
        MetadataTypesRecord metadataType1,
        MetadataTypesRecord metadataType2,
        AssociationLinkTerminationsRecord termination1,
        AssociationLinkTerminationsRecord termination2)
    {
        var elements = new List<AssociationDefinitionElement>();
        elements.Add(new AssociationDefinitionElement(metadataType1, termination1));
        elements.Add(new AssociationDefinitionElement(metadataType2, termination2));

        return GetAssociationDefinitionNElements(elements);
    }

    public AssociationDefinitionsRecord GetOrCreateAssociationDefinitionNElements(
        IEnumerable<AssociationDefinitionElement> elements,
        UsersRecord user,
        bool showInPortal = false,
        bool isVisible = false)
    {
        // The elements are turned into a list once, because they are read several times: by the
        // lookup, by the count and Any checks, and by the save loop.
        var elementsList = elements.ToList();
        var associationDefinition = GetAssociationDefinitionNElements(elementsList);

        if (associationDefinition == null)
        {
            // The flag is set only for exactly three elements that include a Campaigns/Neutral
            // element and a Controls/Neutral element. For example, Campaigns/Neutral,
            // Controls/Neutral and a third element give true, while the same two pairs alone give
            // false because the count is 2.
            var isDQ = elementsList.Count == 3 &&
                           elementsList.Any(e =>
                               e.MetadataType.InternalName == "Campaigns" &&
                               e.LinkTermination.InternalName == "Neutral") &&
                           elementsList.Any(e =>
                               e.MetadataType.InternalName == "Controls" &&
                               e.LinkTermination.InternalName == "Neutral");


            // The link type comes from the first element's termination, so at least one element is
            // required. A new definition is always non-deletable and is stamped with local time.
            associationDefinition = new AssociationDefinitionsRecord()
            {
                AssociationLinkTypeId = elementsList.FirstOrDefault().LinkTermination.AssociationLinkTypeId,
                UserDeletable = false,
                IsVisible = isVisible,
                CreationTime = DateTime.Now,
                CreationUserId = user.UserId,
                IsDataQuality = isDQ,
                ShowInPortalPage = showInPortal
            };
            // The definition is saved before its elements because each element record copies its
            // AssociationDefinitionId.
            _associationDefinitionsRecordRepository.Save(associationDefinition);

            foreach (var elem in elementsList)
            {
                var element =
                    MakeAssociationElementDefinition(associationDefinition, elem.MetadataType, elem.LinkTermination);
                _associationElementDefinitionsRecordRepository.Save(element);
            }

            Logger.Info(
                $"Created association definition {associationDefinition.AssociationDefinitionId} with {elementsList.Count} elements");
        }

        return associationDefinition;
    }

    public AssociationDefinitionsRecord GetAssociationDefinitionNElements(
        IEnumerable<AssociationDefinitionElement> elements)
    {
        var elementsAsList = elements.ToList();
        // The element count must equal the number of requested pairs, so a definition with extra
        // elements never matches.
        var predicate = PredicateBuilder.New<AssociationDefinitionsRecord>(ad =>
            ad.AssociationElementDefinitions.Count == elementsAsList.Count);

        foreach (var e in elementsAsList)
        {
            // The ids are read into locals so each added clause compares plain values and not the
            // element objects.
            var linkTermination = e.LinkTermination.AssociationLinkTerminationId;
            var metadataType = e.MetadataType.MetadataTypeId;

            // Each pair adds an AND clause that requires one element definition with the same
            // termination id and metadata type id. For example, pairs (3, 10) and (4, 12) match
            // only a two-element definition holding both pairs.
            predicate = predicate.And(ad =>
                ad.AssociationElementDefinitions.Any(aed =>
                    linkTermination == aed.AssociationLinkTerminationId && metadataType == aed.MetadataTypeId)
            );
        }

        return _associationDefinitionsRecordRepository.GetFirst(predicate);
    }

    /// <summary>
    /// Only builds the record. Saving it is left to the caller.
    /// </summary>
    public AssociationElementDefinitionsRecord MakeAssociationElementDefinition(
        AssociationDefinitionsRecord associationDefinition, MetadataTypesRecord metadataType,
        AssociationLinkTerminationsRecord termination)
    {
        var element = new AssociationElementDefinitionsRecord()
        {
            AssociationDefinitionId = associationDefinition.AssociationDefinitionId,
            MetadataTypeId = metadataType.MetadataTypeId,
            AssociationLinkTerminationId = termination.AssociationLinkTerminationId,
        };

        return element;
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}

public class AssociationInstanceSeedingOperations : IAssociationInstanceSeedingOperations
{
    private readonly IAssociationsRecordRepository _associationsRecordRepository;
    private readonly IAssociationElementsRecordRepository _associationElementsRecordRepository;
    private readonly IFieldValuesRecordRepository _fieldValuesRecordRepository;


    public AssociationInstanceSeedingOperations(
        IAssociationsRecordRepository associationsRecordRepository,
        IAssociationElementsRecordRepository associationElementsRecordRepository,
        IFieldValuesRecordRepository fieldValuesRecordRepository)
    {
        this._associationsRecordRepository = associationsRecordRepository;
        this._associationElementsRecordRepository = associationElementsRecordRepository;
        this._fieldValuesRecordRepository = fieldValuesRecordRepository;
    }

    /// <summary>
    /// Two-element wrapper around GetOrCreateAssociationInstanceNMetadata.
    /// </summary>
    public AssociationsRecord GetOrCreateAssociationInstance(AssociationDefinitionsRecord definition,
        MetadataRecord meta1, AssociationLinkTerminationsRecord termination1,
        MetadataRecord meta2, AssociationLinkTerminationsRecord termination2,
        IEnumerable<FieldValuesRecord> fieldValues, UsersRecord user)
    {
        var elements = new List<AssociationElement>();
        elements.Add(new AssociationElement(meta1, termination1));
        elements.Add(new AssociationElement(meta2, termination2));
        return GetOrCreateAssociationInstanceNMetadata(definition, elements, fieldValues, user);
    }

    public List<AssociationsRecord> GetAssociationInstance(AssociationDefinitionsRecord definition,
        MetadataRecord meta1, AssociationLinkTerminationsRecord termination1,
        MetadataRecord meta2, AssociationLinkTerminationsRecord termination2)
    {
        var elements = new List<AssociationElement>();
        elements.Add(new AssociationElement(meta1, termination1));
        elements.Add(new AssociationElement(meta2, termination2));
        return GetAssociationInstanceNMetadata(definition, elements);
    }

    public AssociationsRecord GetOrCreateAssociationInstanceNMetadata(AssociationDefinitionsRecord definition,
        IEnumerable<AssociationElement> elements, IEnumerable<FieldValuesRecord> fieldValues,
        UsersRecord user)
    {
        // A null fieldValues is treated as an empty list, so nothing is attached to the
        // association.
        var elementsQuery = elements.ToList();
        var fieldValuesQuery = fieldValues != null
            ? fieldValues.ToList()
            : new List<FieldValuesRecord>();
        // Several live instances can match; only the first one the repository returns is reused.
        var associationRecord = this.GetAssociationInstanceNMetadata(definition, elementsQuery).FirstOrDefault();

        if (associationRecord == null)
        {
            associationRecord =
                this.CreateAssociationInstanceNMetadata(definition, elementsQuery, fieldValuesQuery, user);
        }

        return associationRecord;
    }

    /// <summary>
    /// Creates the association without checking for an existing one. Every element must have a
    /// matching element definition in the given definition, or CreateAssociationElement throws
    /// part-way through, after the association itself has already been saved.
    /// </summary>
    public AssociationsRecord CreateAssociationInstanceNMetadata(AssociationDefinitionsRecord definition,
        List<AssociationElement> elements, List<FieldValuesRecord> fieldValues, UsersRecord user)
    {
        var associationRecord = new AssociationsRecord();
        associationRecord.AssociationDefinitionId = definition.AssociationDefinitionId;
        associationRecord.CreationTime = DateTime.UtcNow;
        associationRecord.CreationUserId = user.UserId;
        // Same form as the BLL's ElementsSignatureComputationService: "[terminationId,metadataId]"
        // pairs ordered by termination then metadata, joined by ";".
        associationRecord.ElementsSignature = string.Join(";", elements
            .OrderBy(e => e.LinkTermination.AssociationLinkTerminationId).ThenBy(e => e.Metadata.MetadataId)
            .Select(e => $"[{e.LinkTermination.AssociationLinkTerminationId},{e.Metadata.MetadataId}]"));

        // With elements (termination 2, metadata 10) and (termination 1, metadata 7), the
        // signature above is "[1,7];[2,10]". The association is saved first so its AssociationId
        // can be copied into the elements and field values.
        _associationsRecordRepository.Save(associationRecord);

        foreach (var elem in elements)
        {
            var element = this.CreateAssociationElement(definition, elem.Metadata, elem.LinkTermination,
                associationRecord);
            _associationElementsRecordRepository.Save(element);
        }

        // Each supplied field value is given the new association's id and saved as one batch;
        // nothing is saved when the list is empty.
        if (fieldValues.Any())
        {
            fieldValues.ForEach(fv => fv.AssociationId = associationRecord.AssociationId);
            _fieldValuesRecordRepository.SaveList(fieldValues);
        }


        Logger.Info(
            $"Created association instance {associationRecord.AssociationId} with {elements.Count} elements and {fieldValues?.Count() ?? 0} field values");

        return associationRecord;
    }

    public List<AssociationsRecord> GetAssociationInstanceNMetadata(AssociationDefinitionsRecord definition,
        IEnumerable<AssociationElement> elements)
    {
        var elementsAsList = elements.ToList();
        // Only instances of this definition that are not deleted (DeleteTime is null) and have
        // exactly as many elements as requested can match.
        var predicate = PredicateBuilder.New<AssociationsRecord>(a =>
            a.AssociationElements.Count == elementsAsList.Count &&
            a.AssociationDefinitionId == definition.AssociationDefinitionId && a.DeleteTime == null
        );

        foreach (var elem in elementsAsList)
        {
            var linkTermination = elem.LinkTermination.AssociationLinkTerminationId;
            var metadata = elem.Metadata.MetadataId;

            // Each element's termination is read through its element definition, because the
            // element itself stores only the metadata id.
            predicate = predicate.And(a =>
                a.AssociationElements.Any(ae =>
                    linkTermination == ae.AssociationElementDefinitions.AssociationLinkTerminationId &&
                    metadata == ae.MetadataId)
            );
        }

        return _associationsRecordRepository.GetList(predicate);
    }

    private AssociationElementsRecord CreateAssociationElement(AssociationDefinitionsRecord definition,
        MetadataRecord meta, AssociationLinkTerminationsRecord termination,
        AssociationsRecord associationRecord)
    {
        // Searches the definition's AssociationElementDefinitions collection, so that collection
        // must be loaded. The termination is compared through its EntityId.
        var def =
            definition.AssociationElementDefinitions.FirstOrDefault(aed =>
                aed.AssociationLinkTerminationId ==
                termination.EntityId && aed.MetadataTypeId == meta.MetadataTypeId);

        if (def == null)
        {
            throw new SeedingException(
                $"Unable to find ElementDefinition in associationDefinition for metadata type {meta.MetadataTypeId} and termination {termination.InternalName}");
        }

        // Built here and saved by CreateAssociationInstanceNMetadata.
        var element = new AssociationElementsRecord()
        {
            AssociationId = associationRecord.AssociationId,
            MetadataId = meta.MetadataId,
            AssociationElementDefinitionId = def.AssociationElementDefinitionId
        };

        return element;
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}

public class AssociationParametersSeedingOperations : IAssociationParametersSeedingOperations
{
    private readonly IAssociationLinkTerminationsRecordRepository _associationLinkTerminationsRepository;
    private readonly IAssociationLinkTypesRecordRepository _associationLinkTypesRepository;

    public AssociationParametersSeedingOperations(
        IAssociationLinkTerminationsRecordRepository associationLinkTerminationsRepository,
        IAssociationLinkTypesRecordRepository associationLinkTypesRepository)
    {
        this._associationLinkTerminationsRepository = associationLinkTerminationsRepository;
        this._associationLinkTypesRepository = associationLinkTypesRepository;
    }

    /// <summary>
    /// Keyed by name only. If a termination with this name exists, it is returned with its
    /// description, link type and order left unchanged.
    /// </summary>
    public AssociationLinkTerminationsRecord GetOrCreateAssociationLinkTermination(string name, string description,
        long linkTypeId, int? order)
    {
        var linkTermination = this.GetAssociationLinkTermination(name);

        if (linkTermination == null)
        {
            linkTermination = new AssociationLinkTerminationsRecord()
            {
                InternalName = name,
                InternalDescription = description,
                AssociationLinkTypeId = linkTypeId,
                DisplayOrder = order
            };
            _associationLinkTerminationsRepository.Save(linkTermination);

            Logger.Info(
                $"Created AssociationLinkTerminationsRecord with id {linkTermination.EntityId}");
        }

        return linkTermination;
    }

    public AssociationLinkTerminationsRecord GetAssociationLinkTermination(string name)
    {
        return _associationLinkTerminationsRepository.GetByName(name);
    }

    /// <summary>
    /// Same get-or-create-by-name rule as for terminations: an existing link type is returned
    /// unchanged.
    /// </summary>
    public AssociationLinkTypesRecord GetOrCreateAssociationLinkType(string name, string description, int? order)
    {
        var linkType = this.GetAssociationLinkType(name);

        if (linkType == null)
        {
            linkType = new AssociationLinkTypesRecord()
            {
                InternalName = name,
                InternalDescription = description,
                DisplayOrder = order
            };
            _associationLinkTypesRepository.Save(linkType);

            Logger.Info(
                $"Created AssociationLinkTypesRecord with id {linkType.EntityId}");
        }

        return linkType;
    }

    public AssociationLinkTypesRecord GetAssociationLinkType(string name)
    {
        return _associationLinkTypesRepository.GetByName(name);
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
