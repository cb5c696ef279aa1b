/*
 * Converts a cartography element (semantic layer, semantic layer object, dataset, document, query,
 * worksheet, file, column, parameter or dashboard) into a FieldValueCollection for a given
 * metadata type. At construction it looks up ten metadata types by name and caches each type's
 * fields in a dictionary keyed by type id. MapToFieldValueCollection first builds a base
 * collection through the inherited method, then picks a per-element mapping method from the
 * element's runtime type. Each mapping method writes values by field internal name through
 * CreateAddFieldValueInCollection, which finds the field in the cache and skips any name the
 * metadata type lacks. As a result, a value reaches the collection only if its field existed in
 * the cache filled when this mapper was constructed.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Extensions;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Restitution;

/// <summary>
/// Restitution mapper that adds element-specific field values on top of the base mapping, resolving
/// fields from a per-instance cache instead of querying the field service on every call.
/// </summary>
internal class CartographyElementRestitutionMapper
    : CartographyElementMapper,
        ICartographyElementRestitutionMapper
{
    /// <summary>
    /// Cache from metadata type id to that type's fields; it is filled once by
    /// InitializeFieldsByMetadataType and only read afterwards, so fields added to a type later are
    /// not seen by this instance.
    /// </summary>
    private readonly Dictionary<long, IList<Field>> _fieldsByMetadataTypeId = new();
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly IFieldService _fieldService;

    public CartographyElementRestitutionMapper(
        IFieldService fieldService,
        ILanguageService languageService,
        IMetadataTypeService metadataTypeService,
        IValueListService valueListService,
        IValueListChoiceService valueListChoiceService)
        : base(fieldService, languageService, valueListService, valueListChoiceService)
    {
        // Both services must be assigned before InitializeFieldsByMetadataType runs, because it
        // calls them immediately; moving the call above these assignments would dereference null
        // fields.
        _metadataTypeService = metadataTypeService;
        _fieldService = fieldService;
        InitializeFieldsByMetadataType();
    }

    /// <summary>
    ///     Initialize fields by metadata type
    /// </summary>
    private void InitializeFieldsByMetadataType()
    {
        // Metadata type names whose fields are cached; an element mapped against a metadata type
        // not resolved from this list finds no fields and gets only the base values.
        IList<string> elementsTypes =
        [
            "SemanticLayer",
            "Objects",
            "Dataset",
            "Documents",
            "Querys",
            "Sheets",
            "Files",
            "Columns",
            "Parameters",
            "Dashboard"
        ];

        // Each name is resolved and its fields are loaded eagerly, so construction costs one type
        // lookup and one field query per name, ten in all.
        foreach (var elementType in elementsTypes)
        {
            MetadataType metadataType = _metadataTypeService.GetByName(elementType);
            IEnumerable<Field> fields = _fieldService.GetAllForMetadataType(metadataType);
            // Dictionary.Add throws if two names resolve to the same type id; ToList materializes
            // the fields once so later lookups do not re-enumerate the service result.
            _fieldsByMetadataTypeId.Add(metadataType.Id.GetValueOrThrow(), fields.ToList());
        }
    }

    public override FieldValueCollection MapToFieldValueCollection(ICartographyElement cartographyElement, MetadataType metadataType,
        long? domainId, long? scheduleExecutionId, long? technologyValueListChoiceId, Field? toolTechnologyField)
    {
#pragma warning disable CS0618 // Type or member is obsolete
        // The base mapping runs first and its collection is the one returned, so the
        // element-specific values below are written into the same collection after the common
        // ones.
        FieldValueCollection result = MapToFieldValueCollectionBase(cartographyElement, metadataType, domainId, scheduleExecutionId, technologyValueListChoiceId, toolTechnologyField);
#pragma warning restore CS0618 // Type or member is obsolete

        // Cases are tested top to bottom and the first match wins, so if one element type derived
        // from another, the earlier case would take it; an element matching no case returns only
        // the base values.
        switch (cartographyElement)
        {
            case SemanticLayerElement semanticLayerElement:
                // FieldValueFactory is the inherited factory, passed explicitly so each mapping
                // method uses the same instance when building values.
                SemanticLayerMapping(semanticLayerElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
            case SemanticLayerObjectElement semanticLayerObjectElement:
                SemanticLayerObjectMapping(semanticLayerObjectElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
            case DatasetElement datasetElement:
                DatasetMapping(datasetElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
            case DocumentElement documentElement:
                DocumentMapping(documentElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
            case QueryElement queryElement:
                QueryMapping(queryElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
            case WorksheetElement worksheetElement:
                SheetsMapping(worksheetElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
            case FileElement fileElement:
                FileMapping(fileElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
            case ColumnElement columnElement:
                ColumnMapping(columnElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
            case ParameterElement parameterElement:
                ParameterMapping(parameterElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
            case DashboardElement dashboardElement:
                DashboardMapping(dashboardElement, result, FieldValueFactory, metadataType, scheduleExecutionId);
                break;
        }

        return result;
    }

    /// <summary>
    /// Writes name and position always; the type-related fields depend on DataType, and when it is
    /// null the collection gets none of them.
    /// </summary>
    private void ColumnMapping(ColumnElement columnElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, columnElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "PositionNumber", fieldValueFactory, fieldValueCollection, columnElement.PositionNumber, scheduleExecutionId);
        if (columnElement.DataType != null)
        {
            // Keys are field internal names on the metadata type, not property names: AllowsNull
            // goes to "Nullable" here, and a name with no matching field is skipped silently.
            CreateAddFieldValueInCollection(metadataType, "Nullable", fieldValueFactory, fieldValueCollection, columnElement.DataType.AllowsNull, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "IsIdentity", fieldValueFactory, fieldValueCollection, columnElement.DataType.IsIdentity, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Size", fieldValueFactory, fieldValueCollection, columnElement.DataType.Size, scheduleExecutionId);
            // The numeric precision is stored under the field internal name "NumericPosition";
            // renaming either side breaks the match and the value is dropped.
            CreateAddFieldValueInCollection(metadataType, "NumericPosition", fieldValueFactory, fieldValueCollection, columnElement.DataType.NumericPrecision, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "NumericScale", fieldValueFactory, fieldValueCollection, columnElement.DataType.NumericScale, scheduleExecutionId);
            // A null full type name is written as an empty string rather than leaving the field
            // out.
            CreateAddFieldValueInCollection(metadataType, "SQL type", fieldValueFactory, fieldValueCollection, columnElement.DataType.FullTypeName ?? string.Empty, scheduleExecutionId);
        }
    }

    /// <summary>
    /// Writes the four parameter properties by field internal name; any of them without a matching
    /// field on the metadata type is skipped.
    /// </summary>
    private void ParameterMapping(ParameterElement parameterElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, parameterElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, parameterElement.Uid, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Type", fieldValueFactory, fieldValueCollection, parameterElement.Type, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "DataType", fieldValueFactory, fieldValueCollection, parameterElement.DataType, scheduleExecutionId);
    }

    /// <summary>
    /// Dashboard URL is stored under "ToolUrl", the same field internal name used for semantic
    /// layers and documents.
    /// </summary>
    private void DashboardMapping(DashboardElement dashboardElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, dashboardElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, dashboardElement.Uid, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Published", fieldValueFactory, fieldValueCollection, dashboardElement.Published, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "ToolUrl", fieldValueFactory, fieldValueCollection, dashboardElement.Url, scheduleExecutionId);
    }

    /// <summary>
    /// Files carry name, path and technology origin only.
    /// </summary>
    private void FileMapping(FileElement fileElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, fileElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Path", fieldValueFactory, fieldValueCollection, fileElement.Path, scheduleExecutionId);
        // The technology origin is stored as a bracketed id string; for example, if the lookup
        // returns 42 the value is "[42]", and a null result would interpolate to "[]".
        CreateAddFieldValueInCollection(metadataType, "ToolTechnologyOrigin", fieldValueFactory, fieldValueCollection, $"[{GetTechnologyValueListChoiceId(fileElement.ToolTechnologyOrigin)}]", scheduleExecutionId);
    }

    /// <summary>
    /// Name and Uid are always written; the remaining descriptive fields are written only when the
    /// element is not flagged UndeletableMetaDataAndAssociation.
    /// </summary>
    private void SemanticLayerMapping(SemanticLayerElement semanticLayerElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, semanticLayerElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, semanticLayerElement.Uid, scheduleExecutionId);
        // When the flag is true, only Name and Uid come from this method, so any other values in
        // the collection come from the base mapping.
        if (!semanticLayerElement.UndeletableMetaDataAndAssociation)
        {
            CreateAddFieldValueInCollection(metadataType, "User create", fieldValueFactory, fieldValueCollection, semanticLayerElement.User, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Date create", fieldValueFactory, fieldValueCollection, semanticLayerElement.CreatedAt, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Last date update", fieldValueFactory, fieldValueCollection, semanticLayerElement.UpdatedAt, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, semanticLayerElement.Description, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Path", fieldValueFactory, fieldValueCollection, semanticLayerElement.Path, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ServerName", fieldValueFactory, fieldValueCollection, semanticLayerElement.ServerName, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "SemanticLayerType", fieldValueFactory, fieldValueCollection, semanticLayerElement.SemanticLayerType, scheduleExecutionId);
            // HasExtracts is stored under "Extracted" and UrlInTools under "ToolUrl"; the match is
            // on field internal name.
            CreateAddFieldValueInCollection(metadataType, "Extracted", fieldValueFactory, fieldValueCollection, semanticLayerElement.HasExtracts, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ToolUrl", fieldValueFactory, fieldValueCollection, semanticLayerElement.UrlInTools, scheduleExecutionId);
        }
    }

    /// <summary>
    /// Semantic layer objects have no flag check: all nineteen values are written whenever the
    /// matching fields exist.
    /// </summary>
    private void SemanticLayerObjectMapping(SemanticLayerObjectElement semanticLayerObjectElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.Uid, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.Description, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "User create", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.User, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Date create", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.CreatedAt, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Last date update", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.UpdatedAt, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "TypeObject", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.TypeObject, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Visible", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.Visible, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Aggregate", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.Aggregate, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Qualification", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.Qualification, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "FormuleSelect", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.FormuleSelect, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "FormuleWhere", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.FormuleWhere, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "ListOfValueName", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.ListOfValueName, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "ListOfValueValues", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.ListOfValueValues, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Directory", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.Directory, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "LastDirectory", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.LastDirectory, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "DirectoryDescription", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.DirectoryDescription, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "DirectoryVisible", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.DirectoryVisible, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Technology", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.Technology, scheduleExecutionId);
    }

    /// <summary>
    /// Datasets write five fields; FormuleSelect and Directory reuse the internal names used for
    /// semantic layer objects.
    /// </summary>
    private void DatasetMapping(DatasetElement datasetElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, datasetElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, datasetElement.Uid, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, datasetElement.Description, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "FormuleSelect", fieldValueFactory, fieldValueCollection, datasetElement.FormuleSelect, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Directory", fieldValueFactory, fieldValueCollection, datasetElement.Directory, scheduleExecutionId);
    }

    /// <summary>
    /// The first six values are always written; Author is stored under "User create".
    /// </summary>
    private void DocumentMapping(DocumentElement documentElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, documentElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "User create", fieldValueFactory, fieldValueCollection, documentElement.Author, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Last date update", fieldValueFactory, fieldValueCollection, documentElement.UpdatedAt, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Path", fieldValueFactory, fieldValueCollection, documentElement.Path, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, documentElement.Uid, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, documentElement.Description, scheduleExecutionId);
        // Tool-side creation date, tool-side update date and URL are written only when the element
        // is not flagged UndeletableMetaDataAndAssociation.
        if (!documentElement.UndeletableMetaDataAndAssociation)
        {
            CreateAddFieldValueInCollection(metadataType, "Date create in the tool", fieldValueFactory, fieldValueCollection, documentElement.CreatedAt, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Last date update in the tool", fieldValueFactory, fieldValueCollection, documentElement.LastDateTimeUpdateInTheTool, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ToolUrl", fieldValueFactory, fieldValueCollection, documentElement.Url, scheduleExecutionId);
        }
    }

    /// <summary>
    /// The SQL text of the query is stored under the field internal name "SqlStatement".
    /// </summary>
    private void QueryMapping(QueryElement queryElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, queryElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, queryElement.Uid, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, queryElement.Description, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "SqlStatement", fieldValueFactory, fieldValueCollection, queryElement.Sql, scheduleExecutionId);
    }

    /// <summary>
    /// Worksheets write name, Uid and the published and visible flags.
    /// </summary>
    private void SheetsMapping(WorksheetElement worksheetElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
    {
        CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, worksheetElement.Name, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, worksheetElement.Uid, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Published", fieldValueFactory, fieldValueCollection, worksheetElement.Published, scheduleExecutionId);
        CreateAddFieldValueInCollection(metadataType, "Visible", fieldValueFactory, fieldValueCollection, worksheetElement.Visible, scheduleExecutionId);
    }

    /// <summary>
    ///     Add field value in collection if field is not present on values
    /// </summary>
    /// <param name="metadataType">Metadata type</param>
    /// <param name="fieldName">Field name</param>
    /// <param name="fieldValueFactory">Factory for field value</param>
    /// <param name="fieldValueCollection">Field values collection </param>
    /// <param name="value">Value</param>
    /// <param name="scheduleExecutionId">Id de l'exécution de planification</param>
    private void CreateAddFieldValueInCollection(MetadataType metadataType, string fieldName, FieldValueFactory fieldValueFactory, FieldValueCollection fieldValueCollection, object? value, long? scheduleExecutionId)
    {
        // The metadata type must have an id, since it is the cache key; the field is looked up by
        // internal name in that type's cached list.
        Field? field = GetFieldByNameInLocalDictionary(metadataType.Id.GetValueOrThrow(), fieldName);
        // A field missing from the cache is not an error: the value is dropped and the collection
        // is left unchanged.
        if (field != null)
        {
            // Null values become an empty string before reaching the factory, so the factory never
            // receives null from this method.
            value ??= string.Empty;
            var fieldValue = fieldValueFactory.Create(metadataType, field, value);
            // Each value is stamped with the schedule execution id after creation; a null id is
            // copied as null.
            fieldValue.ScheduleExecutionId = scheduleExecutionId;
            // Values go through AddOrUpdate rather than a plain add, since a field may already
            // hold a value from the base mapping.
            fieldValueCollection.AddOrUpdate(fieldValue);
        }
    }

    /// <summary>
    /// Returns null either when the type id is not cached or when no field in its list has the
    /// given internal name.
    /// </summary>
    private Field? GetFieldByNameInLocalDictionary(long metadataTypeId, string fieldName)
    {
        if (_fieldsByMetadataTypeId == null)
        {
            return null;
        }
        if (!_fieldsByMetadataTypeId.TryGetValue(metadataTypeId, out IList<Field>? fields))
        {
            return null;
        }
        // The string comparison is ordinal and case-sensitive, so "name" does not match "Name";
        // with duplicate internal names, the first field in the cached list wins.
        return fields.FirstOrDefault(f => f.InternalName == fieldName);
    }
}
