/*
 * Converts cartography elements into a FieldValueCollection, adding database, ETL and reporting
 * values on top of what the base mapper produces. At construction it loads the fields of fifteen
 * named metadata types into a dictionary keyed by metadata type id, and every later write looks up
 * its target field there by internal name. MapToFieldValueCollection runs the base mapping, then
 * tests the element against each element type and calls each matching per-type method. Every
 * per-type method routes its properties through one helper, which skips fields the metadata type
 * does not define, turns null into an empty string, stamps the schedule execution id and puts the
 * value into the collection.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Bdd
{
    /// <summary>
    /// Field lookups made by this class read only the cache filled in the constructor, so an
    /// instance reflects the metadata types and fields that existed when it was built.
    /// </summary>
    internal class CartographyElementBddMapper : CartographyElementMapper, ICartographyElementBddMapper
    {
        private readonly IFieldService _fieldService;
        /// <summary>
        /// Maps a metadata type id to that type's fields; filled once by
        /// InitializeFieldsByMetadataType and not changed anywhere else in this class, so fields
        /// defined later are not seen by an existing instance.
        /// </summary>
        private readonly Dictionary<long, IList<Field>> _fieldsByMetadataTypeId;
        private readonly IMetadataTypeService _metadataTypeService;

        /// <summary>
        /// Passes the shared services to the base and keeps the field and metadata type services
        /// for loading the cache; construction calls those services right away, so anything they
        /// throw surfaces from the constructor.
        /// </summary>
        public CartographyElementBddMapper(IFieldService fieldService, ILanguageService languageService, IMetadataTypeService metadataTypeService, IValueListService valueListService, IValueListChoiceService valueListChoiceService) : base(fieldService, languageService, valueListService, valueListChoiceService)
        {
            _fieldService = fieldService;
            _metadataTypeService = metadataTypeService;

            // Created before InitializeFieldsByMetadataType runs, because that method only adds to
            // it and does not create it.
            _fieldsByMetadataTypeId = new Dictionary<long, IList<Field>>();

            InitializeFieldsByMetadataType();
        }

        /// <summary>
        /// The base mapping runs first so its common values are already in the collection when the
        /// type-specific methods add theirs. The type tests are separate if statements, not an
        /// else-if chain, so an element that is an instance of several listed types gets every
        /// matching mapping, in the order written here. An element matching none of them returns
        /// only the base values.
        /// </summary>
        public override FieldValueCollection MapToFieldValueCollection(ICartographyElement cartographyElement, MetadataType metadataType, long? domainId, long? scheduleExecutionId, long? technologyValueListChoiceId, Field toolTechnologyField)
        {
            var fieldValueCollection = MapToFieldValueCollectionBase(cartographyElement, metadataType, domainId, scheduleExecutionId, technologyValueListChoiceId, toolTechnologyField);

            // FieldValueFactory is passed down explicitly, so every per-type method builds its
            // values with the same factory instance as this call.
            if (cartographyElement is ColumnElement columnElement) ColumnMapping(columnElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is ViewElement viewElement) ViewMapping(viewElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is TableElement tableElement) TableMapping(tableElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is SynonymElement synonymElement) SynonymMapping(synonymElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is DBLinkElement dbLinkElement) DbLinkMapping(dbLinkElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is DataProductElement dataProductElement) DataProductMapping(dataProductElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is FunctionElement functionElement) FunctionMapping(functionElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is StoredProcedureElement storedProcedureElement) StoredProcedureMapping(storedProcedureElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is DatabaseElement databaseElement) DatabaseMapping(databaseElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is FileElement fileElement) FileMapping(fileElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is SemanticLayerObjectElement semanticLayerObjectElement) SemanticLayerObjectMapping(semanticLayerObjectElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            if (cartographyElement is SemanticLayerElement semanticLayerElement) SemanticLayerMapping(semanticLayerElement, fieldValueCollection, FieldValueFactory, metadataType, scheduleExecutionId);

            // The same collection object created by the base mapping is returned, now holding any
            // type-specific values added above.
            return fieldValueCollection;
        }

        /// <summary>
        /// The target field is found by the id of metadataType, so the type passed in must be one
        /// of the fifteen cached in the constructor; for any other type every call returns early
        /// and nothing is added. For example, mapping a TableElement with the "Tables" type looks
        /// up "ElementType", "GenericId" and "Description" among that type's cached fields.
        /// </summary>
        private void CreateAddFieldValueInCollection(MetadataType metadataType, string fieldName, FieldValueFactory fieldValueFactory,
            FieldValueCollection fieldValueCollection, object value, long? scheduleExecutionId)
        {
            // The id goes through GetValueOrThrow, the same call used when the cache was filled,
            // so lookup and storage use the same key.
            var fieldFile = GetFieldByNameInLocalDictionary(metadataType.Id.GetValueOrThrow(), fieldName);

            // A field the metadata type does not define is skipped without error; for example, if
            // the "Tables" type has no "Description" field, TableMapping still writes its other
            // two values.
            if (fieldFile == null) return;
            
            // Null becomes an empty string, so every field that exists receives a value; a
            // nullable value type with no value is boxed to null and also ends up empty. Because
            // of this, properties passed without "?? string.Empty", such as Description in
            // ViewMapping, behave the same as those passed with it.
            if (value == null)
                value = string.Empty;

            // The value is passed as the object it arrived as, so booleans and numbers reach the
            // factory unconverted; the last two arguments are always null here.
            var fileFieldValue = fieldValueFactory.Create(metadataType, fieldFile, value, null, null);
            // Set on every value built by this helper, including when scheduleExecutionId is null,
            // so each value carries the id of the run that produced it.
            fileFieldValue.ScheduleExecutionId = scheduleExecutionId;
            // Stamped before insertion, so the collection receives the value with its schedule
            // execution id already set.
            fieldValueCollection.AddOrUpdate(fileFieldValue);
        }

        /// <summary>
        /// Writes only TargetAccount for data products.
        /// </summary>
        private void DataProductMapping(DataProductElement dataProductElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "TargetAccount", fieldValueFactory, fieldValueCollection, dataProductElement.TargetAccount ?? string.Empty, scheduleExecutionId);
        }

        /// <summary>
        /// The element's UserName property is written to the field whose internal name is "User";
        /// the other three properties use matching names.
        /// </summary>
        private void DbLinkMapping(DBLinkElement dbLinkElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Owner", fieldValueFactory, fieldValueCollection, dbLinkElement.Owner ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Host", fieldValueFactory, fieldValueCollection, dbLinkElement.Host ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Instance", fieldValueFactory, fieldValueCollection, dbLinkElement.Instance ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "User", fieldValueFactory, fieldValueCollection, dbLinkElement.UserName ?? string.Empty, scheduleExecutionId);
        }

        /// <summary>
        /// The element's Uid goes to the "GenericId" field, and ElementType is turned into text
        /// with TableElementTypeToString, the same conversion used for views, tables and functions.
        /// </summary>
        private void SynonymMapping(SynonymElement synonymElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Owner", fieldValueFactory, fieldValueCollection, synonymElement.Owner ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "TableOwner", fieldValueFactory, fieldValueCollection, synonymElement.TableOwner ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "TableName", fieldValueFactory, fieldValueCollection, synonymElement.TableName ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "TableSchema", fieldValueFactory, fieldValueCollection, synonymElement.TableSchema ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "TableServer", fieldValueFactory, fieldValueCollection, synonymElement.TableServer ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "GenericId", fieldValueFactory, fieldValueCollection, synonymElement.Uid ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ElementType", fieldValueFactory, fieldValueCollection, synonymElement.ElementType.TableElementTypeToString(), scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, synonymElement.Description ?? string.Empty, scheduleExecutionId);
        }

        /// <summary>
        /// User and Technology are always written; ToolTechnologyOrigin is written only when it is
        /// set.
        /// </summary>
        private void DatabaseMapping(DatabaseElement databaseElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "User", fieldValueFactory, fieldValueCollection, databaseElement.User ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Technology", fieldValueFactory, fieldValueCollection, databaseElement.Technology ?? string.Empty, scheduleExecutionId);
            // With NotSet the collection gets no ToolTechnologyOrigin entry at all, rather than an
            // empty one.
            if (databaseElement.ToolTechnologyOrigin != TechnologyEnum.NotSet)
            {
                // The value list choice id is written as text inside square brackets; for example,
                // if GetTechnologyValueListChoiceId returns 42 the field value is "[42]".
                CreateAddFieldValueInCollection(metadataType, "ToolTechnologyOrigin", fieldValueFactory, fieldValueCollection,
                    $"[{GetTechnologyValueListChoiceId(databaseElement.ToolTechnologyOrigin)}]", scheduleExecutionId);
            }
        }

        /// <summary>
        /// The view's SqlDefinition is written to "SqlStatement", and IsSecure is passed as a raw
        /// bool for the factory to handle.
        /// </summary>
        private void ViewMapping(ViewElement viewElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "ElementType", fieldValueFactory, fieldValueCollection, viewElement.ElementType.TableElementTypeToString(), scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "GenericId", fieldValueFactory, fieldValueCollection, viewElement.Uid ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, viewElement.Description, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "SqlStatement", fieldValueFactory, fieldValueCollection, viewElement.SqlDefinition, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "IsSecure", fieldValueFactory, fieldValueCollection, viewElement.IsSecure, scheduleExecutionId);
        }

        /// <summary>
        /// Functions write their Uid to a field named "Uid", while tables, views and synonyms use
        /// "GenericId"; internal names belong to each metadata type, so every string must match
        /// that type's field exactly.
        /// </summary>
        private void FunctionMapping(FunctionElement functionElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "ElementType", fieldValueFactory, fieldValueCollection, functionElement.ElementType.TableElementTypeToString(), scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "OutputType", fieldValueFactory, fieldValueCollection, functionElement.OuputType ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, functionElement.Uid ?? string.Empty, scheduleExecutionId);
        }

        /// <summary>
        /// ProcedureLanguage is turned into text with ProcedureLanguageEnumToString, and
        /// SQLDefinition goes to the same "SqlStatement" field name that views use.
        /// </summary>
        private void StoredProcedureMapping(StoredProcedureElement storedProcedureElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, storedProcedureElement.Uid ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ProcedureLanguage", fieldValueFactory, fieldValueCollection, storedProcedureElement.ProcedureLanguage.ProcedureLanguageEnumToString(), scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "SqlStatement", fieldValueFactory, fieldValueCollection, storedProcedureElement.SQLDefinition, scheduleExecutionId);
        }

        /// <summary>
        /// Writes the same ElementType, GenericId and Description fields as ViewMapping, without
        /// the SQL and security fields.
        /// </summary>
        private void TableMapping(TableElement tableElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "ElementType", fieldValueFactory, fieldValueCollection, tableElement.ElementType.TableElementTypeToString(), scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "GenericId", fieldValueFactory, fieldValueCollection, tableElement.Uid ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, tableElement.Description, scheduleExecutionId);
        }
        
        /// <summary>
        /// The three properties are passed as they are; a null among them becomes an empty string
        /// in the helper.
        /// </summary>
        private void SemanticLayerObjectMapping(SemanticLayerObjectElement semanticLayerObjectElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "TypeObject", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.TypeObject, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "FormuleSelect", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.FormuleSelect, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Aggregate", fieldValueFactory, fieldValueCollection, semanticLayerObjectElement.Aggregate, scheduleExecutionId);
        }

        /// <summary>
        /// Writes only Definition for semantic layers.
        /// </summary>
        private void SemanticLayerMapping(SemanticLayerElement semanticLayerElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Definition", fieldValueFactory, fieldValueCollection, semanticLayerElement.Definition, scheduleExecutionId);
        }

        /// <summary>
        /// Field names are compared exactly against InternalName, so "SQL type" must keep its space
        /// and casing to match. Most values come from the column's DataType and are passed without
        /// conversion.
        /// </summary>
        private void ColumnMapping(ColumnElement columnElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "PositionNumber", fieldValueFactory, fieldValueCollection, columnElement.PositionNumber, scheduleExecutionId);
            // Only FullTypeName gets an explicit "?? string.Empty"; the other DataType members
            // rely on the helper's own null handling.
            CreateAddFieldValueInCollection(metadataType, "SQL type", fieldValueFactory, fieldValueCollection, columnElement.DataType.FullTypeName ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Nullable", fieldValueFactory, fieldValueCollection, columnElement.DataType.AllowsNull, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "IsIdentity", fieldValueFactory, fieldValueCollection, columnElement.DataType.IsIdentity, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Size", fieldValueFactory, fieldValueCollection, columnElement.DataType.Size, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "NumericPosition", fieldValueFactory, fieldValueCollection, columnElement.DataType.NumericPrecision, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "NumericScale", fieldValueFactory, fieldValueCollection, columnElement.DataType.NumericScale, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, columnElement.Description, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "IsPrimaryKey", fieldValueFactory, fieldValueCollection, columnElement.PrimaryKey, scheduleExecutionId);
        }

        /// <summary>
        /// Writes the file's Name, Path and Container as given.
        /// </summary>
        private void FileMapping(FileElement fileElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, fileElement.Name, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Path", fieldValueFactory, fieldValueCollection, fileElement.Path, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Container", fieldValueFactory, fieldValueCollection, fileElement.Container, scheduleExecutionId);
        }
        
        /// <summary>
        /// Returns null when the metadata type id is not cached or no field has the given internal
        /// name. The comparison uses string ==, which is ordinal and case-sensitive, so "sql type"
        /// would not match "SQL type"; if two fields share an internal name, the first in list
        /// order is returned.
        /// </summary>
        private Field GetFieldByNameInLocalDictionary(long metadataTypeId, string fieldName)
        {
            // Returns null here instead of throwing, like the two not-found cases below, so
            // callers only need a single null check.
            if (_fieldsByMetadataTypeId == null) return null;

            if (!_fieldsByMetadataTypeId.TryGetValue(metadataTypeId, out var fieldList))
                return null;

            return fieldList.FirstOrDefault(f => f.InternalName == fieldName);
        }

        /// <summary>
        /// Resolves fifteen metadata types by name, fetches each type's fields and stores them
        /// under the type's id. Dictionary.Add throws if two names resolve to the same id, so each
        /// name here must identify a distinct metadata type. The order of the blocks does not
        /// matter for lookups.
        /// </summary>
        private void InitializeFieldsByMetadataType()
        {
            var filesMetadataType = _metadataTypeService.GetByName("Files");
            var filesfieldList = _fieldService.GetAllForMetadataType(filesMetadataType);
            // ToList copies the returned fields, so later lookups read a fixed list built at
            // construction time.
            _fieldsByMetadataTypeId.Add(filesMetadataType.Id.GetValueOrThrow(), filesfieldList.ToList());

            var containersMetadataType = _metadataTypeService.GetByName("Containers");
            var containersfieldList = _fieldService.GetAllForMetadataType(containersMetadataType);
            _fieldsByMetadataTypeId.Add(containersMetadataType.Id.GetValueOrThrow(), containersfieldList.ToList());

            var basesMetadataType = _metadataTypeService.GetByName("Bases");
            var basesfieldList = _fieldService.GetAllForMetadataType(basesMetadataType);
            _fieldsByMetadataTypeId.Add(basesMetadataType.Id.GetValueOrThrow(), basesfieldList.ToList());

            var viewMetadataType = _metadataTypeService.GetByName("View");
            var viewfieldList = _fieldService.GetAllForMetadataType(viewMetadataType);
           _fieldsByMetadataTypeId.Add(viewMetadataType.Id.GetValueOrThrow(), viewfieldList.ToList());

            var tablesMetadataType = _metadataTypeService.GetByName("Tables");
            var tablesfieldList = _fieldService.GetAllForMetadataType(tablesMetadataType);
            _fieldsByMetadataTypeId.Add(tablesMetadataType.Id.GetValueOrThrow(), tablesfieldList.ToList());

            var columnsMetadataType = _metadataTypeService.GetByName("Columns");
            var columnsfieldList = _fieldService.GetAllForMetadataType(columnsMetadataType);
            _fieldsByMetadataTypeId.Add(columnsMetadataType.Id.GetValueOrThrow(), columnsfieldList.ToList());

            var synonymsMetadataType = _metadataTypeService.GetByName("Synonyms");
            var synonymsfieldList = _fieldService.GetAllForMetadataType(synonymsMetadataType);
            _fieldsByMetadataTypeId.Add(synonymsMetadataType.Id.GetValueOrThrow(), synonymsfieldList.ToList());

            var dblinkMetadataType = _metadataTypeService.GetByName("DBLink");
            var dblinkfieldList = _fieldService.GetAllForMetadataType(dblinkMetadataType);
            _fieldsByMetadataTypeId.Add(dblinkMetadataType.Id.GetValueOrThrow(), dblinkfieldList.ToList());

            var functionMetadataType = _metadataTypeService.GetByName("Function");
            var functionfieldList = _fieldService.GetAllForMetadataType(functionMetadataType);
            _fieldsByMetadataTypeId.Add(functionMetadataType.Id.GetValueOrThrow(), functionfieldList.ToList());

            var storedProcedureMetadataType = _metadataTypeService.GetByName("StoredProcedure");
            var storedProcedurefieldList = _fieldService.GetAllForMetadataType(storedProcedureMetadataType);
            _fieldsByMetadataTypeId.Add(storedProcedureMetadataType.Id.GetValueOrThrow(), storedProcedurefieldList.ToList());

            var streamMetadataType = _metadataTypeService.GetByName("Streams");
            var streamfieldList = _fieldService.GetAllForMetadataType(streamMetadataType);
            _fieldsByMetadataTypeId.Add(streamMetadataType.Id.GetValueOrThrow(), streamfieldList.ToList());

            var taskMetadataType = _metadataTypeService.GetByName("Tasks");
            var taskfieldList = _fieldService.GetAllForMetadataType(taskMetadataType);
            _fieldsByMetadataTypeId.Add(taskMetadataType.Id.GetValueOrThrow(), taskfieldList.ToList());

            var dataProductMetadataType = _metadataTypeService.GetByName("DataProduct");
            var dataProductfieldList = _fieldService.GetAllForMetadataType(dataProductMetadataType);
            _fieldsByMetadataTypeId.Add(dataProductMetadataType.Id.GetValueOrThrow(), dataProductfieldList.ToList());

            var objectsMetadataType = _metadataTypeService.GetByName("Objects");
            var objectsFieldList = _fieldService.GetAllForMetadataType(objectsMetadataType);
            _fieldsByMetadataTypeId.Add(objectsMetadataType.Id.GetValueOrThrow(), objectsFieldList.ToList());

            // Last cached type; a new per-type mapping method needs its metadata type loaded with
            // a block like this, otherwise the helper finds no fields for that type and writes
            // nothing.
            var semanticLayerMetadataType = _metadataTypeService.GetByName("SemanticLayer");
            var semanticLayerFieldList = _fieldService.GetAllForMetadataType(semanticLayerMetadataType);
            _fieldsByMetadataTypeId.Add(semanticLayerMetadataType.Id.GetValueOrThrow(), semanticLayerFieldList.ToList());        }
    }
}
