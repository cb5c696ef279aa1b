/*
 * Produces the header row of a semicolon-separated CSV template for importing instances of one
 * association definition. GenerateFile checks that AssociationDefinition and Roles are set, clears
 * earlier messages, builds the content and wraps it with the base class's GetFile. The header
 * begins with key columns for each element's metadata types, taken from ElementAncestries. It ends
 * with the association's own importable fields. For data-quality definitions ElementAncestries is
 * rebuilt from the definition, optionally widened with Parents. Otherwise the dictionary the
 * caller filled in is used as it stands.
 */
using System.Text;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.ImportExportCommon.Mapping.AssociationMapping;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.FileExport.Service;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Services.Associations.Export;

/// <inheritdoc cref="IAssociationCsvTemplateExportService" />
public class AssociationCsvTemplateExportService : CsvExportServiceBase, IAssociationCsvTemplateExportService
{
    private readonly IMetadataStructureWithRightsService _structureService;
    private readonly IAssociationDefinitionStructureService _associationDefinitionStructureService;
    private readonly IAssociationElementDefinitionService _associationElementDefinitionService;
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    private readonly AssociationImportColumnNameHelper _associationColumnNameHelper;

    public AssociationDefinition AssociationDefinition { get; set; }

    public List<MetadataType> Parents { get; set; }

    public IEnumerable<long> Roles { get; set; }

    /// <summary>
    /// Keyed by element definition id. When it is built here, each list starts with the element's
    /// own metadata type, and LoadParentFields later reverses it in place.
    /// </summary>
    public Dictionary<long, List<MetadataType>> ElementAncestries { get; set; } = new();

    public AssociationCsvTemplateExportService(IMetadataStructureWithRightsService structureService,
        IAssociationDefinitionStructureService associationDefinitionStructureService,
        IAssociationElementDefinitionService associationElementDefinitionService)
    {
        _structureService = structureService;
        _associationDefinitionStructureService = associationDefinitionStructureService;
        _associationElementDefinitionService = associationElementDefinitionService;
        _associationColumnNameHelper = new AssociationImportColumnNameHelper();
    }

    public override IGenerateFileResult GenerateFile()
    {
        if (AssociationDefinition == null)
        {
            throw new InvalidOperationException("The mandatory property AssociationDefinition is not set.");
        }

        if (Roles == null)
        {
            throw new InvalidOperationException("The mandatory property Roles is not set.");
        }

        // Cleared so the result status reflects only messages from this run.
        MessageList.Clear();

        Logger.Info(
            $"Exporting association CSV template for {AssociationDefinition.GetLabel()} ({AssociationDefinition.Id})");

        StringBuilder content = GenerateFileContent();
        var file = GetFile(content);

        GenerateFileResult result = new GenerateFileResult(GenerateFileResult.GetStatusFromMessage(MessageList), file,
            MessageList);

        return result;
    }

    public StringBuilder GenerateFileContent()
    {
        var stringBuilder = new StringBuilder();

        AssociationDefinitionStructure associationDataStructure =
            _associationDefinitionStructureService.GetAssociationDefinitionStructure(
                new AssociationDefinitionStructureParameters(AssociationDefinition));

        // Only fields that can be imported become the trailing association columns.
        var fields = associationDataStructure.AllFields().Where(f => f.CanBeImported()).ToList();

        if (associationDataStructure.AssociationDefinition.IsDataQuality)
        {
            // Load the ancestries of each element definition.
            ElementAncestries.Clear();
            // Any entries a caller put in before are discarded for data-quality definitions.
            associationDataStructure.AssociationDefinition.ElementDefinitions.ForEach(e =>
            {
                // Throws on an element definition without an id.
                ElementAncestries.Add(e.Id.GetValueOrThrow(), new List<MetadataType>() { e.MetadataType });
            });

            //DUAL REFERENCES
            if (Parents != null && Parents.Any())
            {
                // Parents are appended only to ancestries that already contain one of them,
                // skipping the element's own type by id. For an element of type A with Parents {A,
                // B}, the list becomes [A, B].
                foreach (var elementAncestry in ElementAncestries)
                {
                    if (elementAncestry.Value.Any(m => Parents.Contains(m)))
                    {
                        elementAncestry.Value.AddRange(Parents.Where(m => m.Id != elementAncestry.Value[0].Id));
                    }
                }
            }
        }

        int index = 0;

        foreach (var ancestryKV in ElementAncestries)
        {
            // Each element is fetched by the dictionary key, so every key must be an existing
            // element definition id.
            AssociationElementDefinition element = _associationElementDefinitionService.GetById(ancestryKV.Key);

            // The last element carries the final-column flag only when no association fields
            // follow it.
            bool lastEntities = !fields.Any() && index == ElementAncestries.Count - 1;

            LoadParentFields(stringBuilder, ancestryKV.Value, element, lastEntities, index);
            index++;
        }

        // The final-column flag is passed as true only for the last association field.
        for (int index1 = 0; index1 < fields.Count; index1++)
        {
            Field field = fields[index1];

            var columnName = _associationColumnNameHelper.GetColumnName(AssociationDefinition, field.InternalName);

            var lastColumn = index1 == fields.Count - 1;
            CsvTools.AppendValue(stringBuilder, columnName, ";", lastColumn);
        }

        return stringBuilder;
    }

    private void LoadParentFields(StringBuilder stringBuilder, List<MetadataType> ancestry,
        AssociationElementDefinition element, bool lastEntities, int indexElement)
    {
        // The element's own type is looked up before the list is reversed, but the check on it
        // comes after, so the reversal happens even when the method returns early.
        var initialMetadataType = ancestry.FirstOrDefault(m => m.Id == element.MetadataTypeId);

        // Reverses the list held in ElementAncestries itself, so the added parents' columns come
        // before the element's own type.
        ancestry.Reverse();

        // When the element's type is missing from its ancestry, that element gets no columns, and
        // the problem is only logged, not added to MessageList.
        if (initialMetadataType == null)
        {
            Logger.Warn(
                $"Impossible to retrieve the initial metadataType for AssociationElementDefinition with ID {element.Id}");
            return;
        }

        for (int index = 0; index < ancestry.Count; index++)
        {
            var parameters = new MetadataStructureParameters(ancestry[index]);
            // Fields come from a structure limited by Roles. A domain id field is always kept,
            // while any other field must be visible, importable and part of the composite key.
            var fields = _structureService.GetMetadataStructureForRights(parameters, Roles).AllFields()
                .Where(f => (f.IsVisible && f.CanBeImported() && f.IsPartOfCompositeKey) || f.IsDomainIdField)
                .ToList();

            string prefix;
            // Neutral terminations carry the element index, so two neutral elements of type
            // Product give distinct prefixes, Product->Neutral_0-> and Product->Neutral_1->.
            if (element.AssociationLinkTermination.InternalName == "Neutral")
            {
                prefix = $"{ancestry[index].InternalName}->{element.AssociationLinkTermination.InternalName}_{indexElement}->";
            }
            else
            {
                prefix =
                    $"{ancestry[index].InternalName}->{element.AssociationLinkTermination.InternalName}->";
            }

            var lastMetadataTypeInAncestry = index == ancestry.Count - 1;

            for (int index1 = 0; index1 < fields.Count; index1++)
            {
                Field field = fields[index1];

                // Only the last field of the last type of the last element is flagged as the row's
                // final column.
                bool lastParentField = lastEntities && lastMetadataTypeInAncestry && index1 == fields.Count - 1;
                CsvTools.AppendValue(stringBuilder, prefix + field.InternalName, ";", lastParentField);
            }
        }
    }

    protected override string SuggestFileName()
    {
        // Spaces in the label become underscores before the file name is cleaned, and the local
        // time is appended in the form ddMMyyyy_HHmm.
        var invariantLabel = AssociationDefinition.GetLabel()?.Replace(" ", "_");
        return
            $"associations_{FileTools.GetCleanedFilename(invariantLabel)}_{DateTime.Now:ddMMyyyy_HHmm}.csv";
    }
}
