/*
 * Adds field definitions to each metadata type in the "Technical" family and picks a fixed set of
 * fields for a type by its internal name. InnerExecute looks up the shared data types and the
 * "General" and "Internal" field categories once. It then walks the family's categories and their
 * types and sends each type through a switch to the matching CreateField helpers. Each helper
 * builds a record with MakeFieldInstance, persists it with GetOrCreateField and passes the result
 * to CreateTranslationFields, which writes French and English text under a key made from the field
 * and type names. The two tool-technology helpers also link their field to one shared
 * "Technology_Internal" value list.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.Contracts.Constants.Meta;

namespace CalreVik.DAL.Migrations.Seeding.FieldForConnectivity;

/// <summary>
/// Seeds the technical fields for every metadata type in the "Technical" family. Each type gets its
/// own field rows, so a name like "Uid" exists once per metadata type that uses it. Every field is
/// created through GetOrCreate operations, so running this seeding again does not add duplicate
/// rows.
/// </summary>
public class FieldForConnectivitySeeding : DataSeedingBase
{
    /// <summary>
    /// Used only in InnerExecute to resolve the "General" and "Internal" categories. The same two
    /// category records are then handed to every helper call.
    /// </summary>
    private readonly IFieldCategorizationSeedingOperations _fieldCategorizationOperation;
    /// <summary>
    /// Used for the three lookups that drive the walk: the "Technical" family, its categories by
    /// family id, and each category's metadata types by category id.
    /// </summary>
    private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationSeedingOperations;
    /// <summary>
    /// Reached only through CreateTranslationFields, so every label and description written by this
    /// class passes through that one method and its Update check.
    /// </summary>
    private readonly ITranslationSeedingOperations _translationSeedingOperations;
    /// <summary>
    /// Each CreateField helper uses this collaborator twice, first through MakeFieldInstance to
    /// build an unsaved record and then through GetOrCreateField to find or insert it. The second
    /// call's result decides whether translations are written.
    /// </summary>
    private readonly IFieldSeedingOperations _fieldSeedingOperations;
    /// <summary>
    /// Read only at the start of InnerExecute. The returned data type records are passed down as
    /// arguments and never looked up again inside the helpers.
    /// </summary>
    private readonly IDataTypeSeedingOperations _dataTypeSeedingOperations;
    /// <summary>
    /// Only the ToolTechnology and ToolTechnologyOrigin helpers use this collaborator, to get or
    /// create the "Technology_Internal" list before the link is made.
    /// </summary>
    private readonly IValueListSeedingOperations _valueListSeedingOperations;
    /// <summary>
    /// Used by the same two helpers right after the value list lookup. It needs both the list id
    /// and the new field's FieldId, so it must come after GetOrCreateField.
    /// </summary>
    private readonly IFieldDomainPropertiesSeedingOperations _fieldDomainPropertiesSeedingOperations;

    /// <summary>
    /// All collaborators come from injection. This class only decides which fields each metadata
    /// type gets and how each field is flagged; the operations objects do the persistence.
    /// </summary>
    public FieldForConnectivitySeeding(CalreVikContextProvider contextProvider, 
                                       IFieldCategorizationSeedingOperations fieldCategorizationOperation, 
                                       IMetadataCategorizationSeedingOperations metadataCategorizationSeedingOperations, 
                                       ITranslationSeedingOperations translationSeedingOperations, 
                                       IFieldSeedingOperations fieldSeedingOperations, 
                                       IDataTypeSeedingOperations dataTypeSeedingOperations, 
                                       IValueListSeedingOperations valueListSeedingOperations, 
                                       IFieldDomainPropertiesSeedingOperations fieldDomainPropertiesSeedingOperations) 
                                       : base(contextProvider)
    {
        // The constructor only stores references and does not check them. A null collaborator
        // therefore fails when InnerExecute or a helper first calls it, not here.
        _fieldCategorizationOperation = fieldCategorizationOperation;
        _metadataCategorizationSeedingOperations = metadataCategorizationSeedingOperations;
        _translationSeedingOperations = translationSeedingOperations;
        _fieldSeedingOperations = fieldSeedingOperations;
        _dataTypeSeedingOperations = dataTypeSeedingOperations;
        _valueListSeedingOperations = valueListSeedingOperations;
        _fieldDomainPropertiesSeedingOperations = fieldDomainPropertiesSeedingOperations;
    }

    /// <summary>
    /// The work runs in a fixed order: resolve the data types, field categories and the "Technical"
    /// family, then walk every category and metadata type in that family and add the fields that
    /// match the type's internal name.
    /// </summary>
    protected override void InnerExecute()
    {
        // These data types are looked up once and passed down to each CreateField method, so they
        // must already exist before this seeding runs.
        var booleanFieldType = _dataTypeSeedingOperations.BooleanFieldType();
        // dateTimeFieldType is passed only to the two Documents tool-date fields,
        // LastDateTimeUpdateInTheTool and CreationDate.
        var dateTimeFieldType = _dataTypeSeedingOperations.DateTimeFieldType();
        // The string data type is the default for nearly every descriptive field. Identifiers,
        // names, paths, expressions and SQL text all receive it, apart from the Querys
        // SqlStatement.
        var stringFieldType = _dataTypeSeedingOperations.StringFieldType();
        var timeFieldType = _dataTypeSeedingOperations.TimeFieldType();
        // Only the Columns case uses integerFieldType, for PositionNumber, Size, NumericPrecision
        // and NumericScale.
        var integerFieldType = _dataTypeSeedingOperations.IntegerFieldType();
        // Only the Querys case uses multiLineFieldType. The helper it is passed to keeps the same
        // flags whichever data type it gets.
        var multiLineFieldType = _dataTypeSeedingOperations.MultiLineFieldType();
        var dateFieldType = _dataTypeSeedingOperations.DateFieldType();
        var decimalFieldType = _dataTypeSeedingOperations.DecimalFieldType();
        // Every ToolTechnology and ToolTechnologyOrigin call receives predefinedListFieldType.
        // These are the only fields this class links to a value list.
        var predefinedListFieldType = _dataTypeSeedingOperations.PredefinedListFieldType();

        // The category names "General" and "Internal" must match seeded categories exactly. Fields
        // placed in "Internal" are tool-technology fields and the two tool dates on "Documents".
        var fieldCategoryGeneral = _fieldCategorizationOperation.GetFieldCategory("General");
        // Both categories are resolved by exact name before any loop starts. A wrong name here
        // affects every field that is later placed in that category.
        var fieldCategoryInternal = _fieldCategorizationOperation.GetFieldCategory("Internal");
        // The result is dereferenced on the next line, so the "Technical" family must already
        // exist or this method throws.
        var metadataFamilyTechnical = _metadataCategorizationSeedingOperations.GetFamily("Technical");

        // If the family has no categories, or a category has no metadata types, the loops do
        // nothing and no fields are seeded.
        var metadataCategoriesForTechnicalFamillyList = _metadataCategorizationSeedingOperations.GetCategories(metadataFamilyTechnical.MetadataFamilyId);
        // Categories are processed in the order GetCategories returns them. Each field is looked
        // up or created on its own, so this order changes only which rows are written first.
        foreach (var metadataCategory in metadataCategoriesForTechnicalFamillyList)
        {
            // Metadata types are fetched again for each category id. The inner loop therefore sees
            // only the types that belong to the category currently being walked.
            var metadataTypesForCategory = _metadataCategorizationSeedingOperations.GetMetadataTypes(metadataCategory.MetadataCategoryId);
            foreach (var metadataType in metadataTypesForCategory)
            {
                // The match is a plain string comparison on InternalName. A metadata type whose
                // name is not listed here gets no fields at all. The MetadataTypesKeys cases hold
                // the stored type names. The quoted cases must be edited by hand to match the
                // stored names.
                switch (metadataType.InternalName)
                {
                    // Bases gets both ToolTechnology and ToolTechnologyOrigin. Both are linked to
                    // the same "Technology_Internal" value list.
                    case MetadataTypesKeys.Bases:

                        // On Bases, ToolTechnology goes into "Internal" while ToolTechnologyOrigin
                        // goes into "General". Both still use the predefined-list data type and
                        // the same value list.
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        // User and Technology are plain string fields in "General". Technology is
                        // a separate row from the list-backed ToolTechnology and is not linked to
                        // any value list.
                        CreateFieldUser(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnologyOrigin(metadataType, fieldCategoryGeneral, predefinedListFieldType);
                        CreateFieldTechnology(metadataType, fieldCategoryGeneral, stringFieldType);

                        break;
                    // A View gets IsSecure. Its descriptions speak of a view specifically, so they
                    // fit this type only.
                    case MetadataTypesKeys.Views:
                        // ElementType is created for Views, Synonyms, Function and
                        // Transformations. It is stored as non-translatable on each of them.
                        CreateFieldElementType(metadataType, fieldCategoryGeneral, stringFieldType);
                        // SqlType is shared only by Views and Columns. Each gets its own row keyed
                        // as "SQL type" for its type name.
                        CreateFieldSqlType(metadataType, fieldCategoryGeneral, stringFieldType);
                        // GenericId is seeded only for Views and Synonyms. Its French and English
                        // labels are both the short form "Id".
                        CreateFieldGenericId(metadataType, fieldCategoryGeneral, stringFieldType);
                        // Views, Function, StoredProcedure, Tasks and Querys all get SqlStatement.
                        // On every one of them it is hidden from list displays.
                        CreateFieldSqlStatement(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldIsSecure(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Synonyms describe the object they point at through four separate string
                    // fields: table owner, name, schema and server. Each is created as its own row
                    // for this type.
                    case MetadataTypesKeys.Synonyms:
                        CreateFieldElementType(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldOwner(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldGenericId(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldTableOwner(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldTableName(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldTableSchema(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldTableServer(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // DataProduct gets a single descriptive field, TargetAccount, besides the
                    // ToolTechnology field that every case in this switch creates.
                    case MetadataTypesKeys.DataProduct:
                        CreateFieldTargetAccount(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Owner is also used by Synonyms. Calling the same helper here creates a
                    // separate DBLink row with its own translation key.
                    case MetadataTypesKeys.DBLink:
                        CreateFieldOwner(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldHost(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldInstance(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Columns gets the physical column properties. NumericPrecision, NumericScale,
                    // Size and PositionNumber use the integer data type, and IsPrimary, IsIdentity
                    // and Nullable use the boolean data type.
                    case MetadataTypesKeys.Columns:
                        // Columns is the only case that uses the integer data type and the only
                        // caller of IsPrimary, IsIdentity and Nullable.
                        CreateFieldSqlType(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldPositionNumber(metadataType, fieldCategoryGeneral, integerFieldType);
                        CreateFieldIsPrimary(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldIsIdentity(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldNullable(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldSize(metadataType, fieldCategoryGeneral, integerFieldType);
                        CreateFieldNumericPrecision(metadataType, fieldCategoryGeneral, integerFieldType);
                        CreateFieldNumericScale(metadataType, fieldCategoryGeneral, integerFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Function combines Uid, which is flagged as a composite-key part, with the
                    // SQL text and output type. All four use the string data type.
                    case MetadataTypesKeys.Function:
                        CreateFieldElementType(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldSqlStatement(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldOutputType(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // StoredProcedure is the only caller of ProcedureLanguage. Apart from that it
                    // matches Function without ElementType and OutputType.
                    case MetadataTypesKeys.StoredProcedure:
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldSqlStatement(metadataType, fieldCategoryGeneral, stringFieldType); 
                        CreateFieldProcedureLanguage(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Streams and Containers share one case label and get the same field set.
                    case "Streams":
                    case "Containers":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Tasks gets SqlStatement with the string data type, unlike Querys, which
                    // passes the multi-line type for the same field.
                    case "Tasks":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldSqlStatement(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // For Projects, ToolTechnology is created before the other fields. The order
                    // of calls only affects which rows are inserted first, because every field is
                    // looked up or created independently.
                    case "Projects":
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        // VersionName and VersionNumber are created only for Projects. The version
                        // number is stored as a string, not with the integer data type.
                        CreateFieldVersionName(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldVersionNumber(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldPath(metadataType, fieldCategoryGeneral, stringFieldType);
                        break;
                    // ProjectName is created only for Treatments and Package. In both it sits next
                    // to Uid and Path.
                    case "Treatments":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldProjectName(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldPath(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Package and Parameters are the only callers of the helper that creates a
                    // field with the bare internal name "Type". The key is then "\"Type\" for
                    // \"Package\"".
                    case "Package":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldProjectName(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldPath(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldPhysicalName(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldType(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // The three expression fields are created only for Transformations. Each keeps
                    // its own label and a longer description.
                    case "Transformations":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldExpressionColumn(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldExpressionFilter(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldExpressionJoin(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldElementType(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Dataset shares FormuleSelect and Directory with Objects. Each of the two
                    // types still gets its own row and translation for these fields.
                    case "Dataset":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        CreateFieldFormuleSelect(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldDirectory(metadataType, fieldCategoryGeneral, stringFieldType);
                        break;
                    // SemanticLayer is the only type with ServerName, SemanticLayerType, Extracted
                    // and Definition. Extracted is its one boolean field.
                    case "SemanticLayer":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldPath(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldServerName(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldSemanticLayerType(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldExtracted(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        CreateFieldDefinition(metadataType, fieldCategoryGeneral, stringFieldType);
                        break;
                    // Objects has the largest field set. Its two boolean fields differ: Visible
                    // uses display order 20 and is not translatable, while DirectoryVisible uses 0
                    // and is translatable.
                    case "Objects":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldTypeObject(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldVisible(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldAggregate(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldQualification(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldFormuleSelect(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldFormuleWhere(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldListOfValuesName(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldListOfValuesValues(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldDirectory(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldLastDirectory(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldDirectoryDescription(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldDirectoryVisible(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Documents also receives Uid and Path in "General". Only its two tool dates
                    // are moved into "Internal".
                    case "Documents":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        CreateFieldPath(metadataType, fieldCategoryGeneral, stringFieldType);
                        // For Documents, both tool dates use the date-time data type and go in the
                        // "Internal" category rather than "General".
                        CreateFieldLastDateTimeUpdateInTheTool(metadataType, fieldCategoryInternal, dateTimeFieldType);
                        CreateFieldCreationDate(metadataType, fieldCategoryInternal, dateTimeFieldType);
                        break;
                    // For Querys, SqlStatement uses the multi-line data type, while every other
                    // type that has SqlStatement passes the string data type.
                    case "Querys":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldSqlStatement(metadataType, fieldCategoryGeneral, multiLineFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // On Sheets, Visible and Published both sit at display order 20, next to
                    // ToolTechnology, while Uid stays at 0.
                    case "Sheets":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldVisible(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldPublished(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // Files, like Bases, carries both ToolTechnology and ToolTechnologyOrigin.
                    case "Files":
                        // Like Bases, Files gets no Uid, so neither of these types has a field
                        // flagged as part of a composite key.
                        CreateFieldPath(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldPhysicalName(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldContainer(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        CreateFieldToolTechnologyOrigin(metadataType, fieldCategoryGeneral, predefinedListFieldType);
                        break;
                    // The DataType created here is a string field holding a value. It is unrelated
                    // to the DataTypesRecord arguments that set each field's storage type.
                    case "Parameters":
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldType(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldDataType(metadataType, fieldCategoryGeneral, stringFieldType);
                        break;
                    // Dashboard shares Published with Sheets. Each type gets its own Published row
                    // and its own translation key.
                    case "Dashboard":
                        CreateFieldUid(metadataType, fieldCategoryGeneral, stringFieldType);
                        CreateFieldPublished(metadataType, fieldCategoryGeneral, booleanFieldType);
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                    // These types get only the ToolTechnology field.
                    case MetadataTypesKeys.Schema:
                    case MetadataTypesKeys.Tables:
                    case MetadataTypesKeys.Servers:
                    case MetadataTypesKeys.Interfaces:
                    case MetadataTypesKeys.Shortcuts:
                        CreateFieldToolTechnology(metadataType, fieldCategoryInternal, predefinedListFieldType);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// A thin wrapper over the field operations, so each CreateField method can list its flags in
    /// one fixed order: isEditable, isTranslatable, isVisible, displayInList, displayOrder,
    /// isMainLabel. Read the positional booleans in the callers against this signature, not against
    /// the operations method.
    /// </summary>
    private FieldsRecord MakeFieldInstance(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategorySimple, string internalName, string internalDescription, DataTypesRecord dataType, bool isEditable, bool isTranslatable, bool isVisible, bool displayInList, int displayOrder, bool isMainLabel, bool isPartOfCompositeKey = false)
    {
        // When forwarded, isMainLabel moves from the last position here to just after dataType.
        // Every caller in this class passes false for it, so no field seeded here is a main label.
        var field = _fieldSeedingOperations.MakeFieldInstance(metadataType,
                                                         fieldCategorySimple,
                                                         internalName,
                                                         internalDescription,
                                                         dataType,
                                                         isMainLabel,
                                                         isEditable,
                                                         isTranslatable,
                                                         isVisible,
                                                         displayInList,
                                                         displayOrder);
        // IsPartOfCompositeKey is not a parameter of the operations method. It is set on the
        // returned record before the caller hands that record to GetOrCreateField, so the flag is
        // part of the instance passed to that lookup.
        field.IsPartOfCompositeKey = isPartOfCompositeKey;
        // The record returned here is not saved yet. Each caller passes it straight to
        // GetOrCreateField.
        return field;
    }

    /// <summary>
    /// Every CreateField method follows the same three steps. It builds the field record, gets or
    /// creates it for this metadata type, then adds the French and English labels and descriptions.
    /// Labels are added only when the field was not reported as an update.
    /// </summary>
    private void CreateFieldNumericScale(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategorySimple, DataTypesRecord dataTypeInt)
    {
        // Worked example of the flags: true, true, true, true, 0, false read as editable,
        // translatable, visible, shown in lists, display order 0 and not a main label.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategorySimple, "NumericScale", "NumericScale", dataTypeInt, true, true, true, true, 0, false);

        // The result carries both the field and an Operation value. CreateTranslationFields reads
        // Operation to decide whether to write any text.
        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        // Called from Columns, this writes the key "\"NumericScale\" for \"Columns\"", with
        // "Échelle" as both the French label and the French description.
        CreateTranslationFields(resultFieldSeeding, "Échelle", "Scale", "Échelle", "Scale", metadataType.InternalName);
    }

    private void CreateFieldNumericPrecision(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategorySimple, DataTypesRecord dataTypeInt)
    {
        // The label text is only written when the field is new. Editing the strings here does not
        // change labels already stored in an existing database.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategorySimple, "NumericPosition", "NumericPosition", dataTypeInt, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        // Unlike most helpers, the description here differs from the label. The French "Précision
        // de la colonne" and English "Column's precision" name the column.
        CreateTranslationFields(resultFieldSeeding, "Précision", "Precision", "Précision de la colonne", "Column's precision", metadataType.InternalName);
    }

    private void CreateFieldSize(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategorySimple, DataTypesRecord dataTypeInt)
    {
        // Size uses the integer data type passed from Columns. Its descriptions speak of the
        // column's length, while the labels say only "Taille" and "Size".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategorySimple, "Size", "Size", dataTypeInt, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Taille", "Size", "Longueur de la colonne", "Size of the column", metadataType.InternalName);
    }

    private void CreateFieldInstance(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Instance is seeded only for DBLink. The same word is used for the label and description
        // in both languages.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Instance", "Instance", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Instance", "Instance", "Instance", "Instance", metadataType.InternalName);
    }

    private void CreateFieldHost(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Host is also seeded only for DBLink, next to Instance and Owner. Its French label and
        // description are both "Hôte".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Host", "Host", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Hôte", "Host", "Hôte", "Host", metadataType.InternalName);
    }

    private void CreateFieldElementType(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Fields such as ElementType, ProcedureLanguage, OutputType, SqlStatement, IsSecure,
        // PhysicalName, Path, Container, ProjectName and the tool-date fields pass false as
        // isTranslatable. The other descriptive fields pass true.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "ElementType", "ElementType", dataType, true, false, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Type élément", "Element Type", "Type élément", "Element Type", metadataType.InternalName);
    }

    private void CreateFieldProcedureLanguage(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // ProcedureLanguage is non-translatable, like the other technical descriptors. Its French
        // label spells out "procédure stockée".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "ProcedureLanguage", "ProcedureLanguage", dataType, true, false, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Langue de la procédure stockée", "Procedure Language", "Langue de la procédure stockée", "Procedure Language", metadataType.InternalName);
    }

    private void CreateFieldOutputType(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // OutputType is seeded only for Function and uses the same non-translatable flags as
        // ElementType.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "OutputType", "OutputType", dataType, true, false, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Type de sortie", "Output Type", "Type de sortie", "Output Type", metadataType.InternalName);
    }

    private void CreateFieldPositionNumber(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // PositionNumber uses the integer data type from Columns. It is still marked translatable,
        // like the other Columns fields.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "PositionNumber", "PositionNumber", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Position", "Position", "Position", "Position", metadataType.InternalName);
    }

    private void CreateFieldUser(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // User is seeded only for Bases. It is a translatable string field in "General".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "User", "User", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Utilisateur", "User", "Utilisateur", "User", metadataType.InternalName);
    }

    private void CreateFieldTechnology(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Technology is a free-text string field, separate from ToolTechnology, and is not linked
        // to the "Technology_Internal" list.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Technology", "Technology", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Technologie", "Technology", "Technologie", "Technology", metadataType.InternalName);
    }

    private void CreateFieldSqlStatement(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // SqlStatement and IsSecure pass false for displayInList, so they are kept out of list
        // displays while staying visible.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "SqlStatement", "SqlStatement", dataType, true, false, true, false, 0, false);

        // The data type is whatever the caller passes, string in most cases and multi-line for
        // Querys. The flags stay the same either way.
        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Requête Sql", "Request Sql", "Requête Sql", "Request Sql", metadataType.InternalName);
    }

    private void CreateFieldIsSecure(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "IsSecure", "IsSecure", dataType, true, false, true, false, 0, false);

        // IsSecure receives the boolean data type from Views. Its row is keyed "\"IsSecure\" for
        // \"Views\"".
        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Sécurisée", "Secure", "La vue est sécurisée", "The view is secure", metadataType.InternalName);
    }

    private void CreateFieldGenericId(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The stored internal name is "GenericId", but both languages show only "Id" as label and
        // description.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "GenericId", "GenericId", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Id", "Id", "Id", "Id", metadataType.InternalName);
    }

    private void CreateFieldAlias(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Alias", "Alias", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Alias", "Alias", "Alias", "Alias", metadataType.InternalName);
    }

    private void CreateFieldSqlType(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The internal name "SQL type" contains a space. It is also written into the translation
        // key, for example "\"SQL type\" for \"Columns\"".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "SQL type", "SQL type", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        // The label "Sql Type" differs in case and form from the internal name. Lookups by
        // internal name must use the spaced form "SQL type".
        CreateTranslationFields(resultFieldSeeding, "Sql Type", "Sql Type", "Sql Type", "Sql Type", metadataType.InternalName);
    }

    /// <summary>
    /// ToolTechnology is seeded for almost every technical type. It sits at displayOrder 20, while
    /// most other fields use 0, so it sorts after them wherever order is by display order.
    /// </summary>
    private void CreateFieldToolTechnology(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Unlike most fields, its internal description is a full sentence, and isTranslatable is
        // false. The display order of 20 is also set here.
        var fieldToAdd = MakeFieldInstance(metadataType,
                                           fieldCategory,
                                           "ToolTechnology",
                                           "Tag the technology of the metadata",
                                           dataType,
                                           true, 
                                           false, 
                                           true, 
                                           true, 
                                           20, 
                                           false);

        // The steps are ordered: the field must exist before its translations, and its FieldId is
        // needed below to link it to the value list.
        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        // With the Update check in CreateTranslationFields, these labels are written only on a run
        // where the field was not reported as an update.
        CreateTranslationFields(resultFieldSeeding,
                               "Technologie de l'outil",
                               "Tool technology",
                               "Renseigne la technologie de l'outil d'import",
                               "Import tool technology information",
                               metadataType.InternalName);

        // "Technology_Internal" is fetched or created on every call, so the list is created once
        // and then shared. Each ToolTechnology field, on every metadata type, points at this same
        // list.
        var resultValueListSeeding = _valueListSeedingOperations.GetOrCreateValueList("Technology_Internal", null, false, true, true, false);
        // Links this field to the shared value list so its values come from "Technology_Internal".
        // The second argument is passed as null here.
        _fieldDomainPropertiesSeedingOperations.GetOrCreateFieldDomainProperties(resultValueListSeeding.ValueList.ValueListId, null,  resultFieldSeeding.Field.FieldId);
    }

    /// <summary>
    /// Same as ToolTechnology, but stored under its own internal name and linked to the same
    /// "Technology_Internal" list. It is placed in the "General" category by its callers.
    /// </summary>
    private void CreateFieldToolTechnologyOrigin(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The flags match ToolTechnology exactly, including display order 20 and non-translatable.
        // Only the internal name, descriptions and the category chosen by the caller differ.
        var fieldToAdd = MakeFieldInstance(metadataType,
                                           fieldCategory,
                                           "ToolTechnologyOrigin",
                                           "Tag the technology origin of the metadata",
                                           dataType,
                                           true,
                                           false,
                                           true,
                                           true,
                                           20,
                                           false);

        // This is looked up or created separately from ToolTechnology. A type can therefore carry
        // both fields without either replacing the other.
        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        // The labels add "d'origine" and "origin" to the ToolTechnology wording, so the two fields
        // can be told apart in the interface.
        CreateTranslationFields(resultFieldSeeding,
                               "Technologie d'origine de l'outil",
                               "Tool technology origin",
                               "Renseigne la technologie d'origine de l'outil d'import",
                               "Import tool technology origin information",
                               metadataType.InternalName);

        // This looks up the same value list as ToolTechnology, so an origin and a tool technology
        // pick from one shared set of values.
        var resultValueListSeeding = _valueListSeedingOperations.GetOrCreateValueList("Technology_Internal", null, false, true, true, false);
        // This uses the same list id and the same null second argument as the ToolTechnology link.
        // Only the FieldId differs between the two links.
        _fieldDomainPropertiesSeedingOperations.GetOrCreateFieldDomainProperties(resultValueListSeeding.ValueList.ValueListId, null, resultFieldSeeding.Field.FieldId);
    }

    private void CreateFieldIsPrimary(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The helper name says IsPrimary, but the stored internal name is "IsPrimaryKey".
        // Translation keys and lookups use "IsPrimaryKey".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "IsPrimaryKey", "IsPrimaryKey", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Clé primaire", "Primary key", "Clé primaire", "Primary key", metadataType.InternalName);
    }

    private void CreateFieldIsIdentity(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // IsIdentity uses the boolean data type from Columns. Its French label describes automatic
        // incrementing, while the English label is "Identity".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "IsIdentity", "IsIdentity", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Incrémentation automatique", "Identity", "Incrémentation automatique", "Identity", metadataType.InternalName);
    }

    private void CreateFieldNullable(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Nullable is spelled the same in every label and description, in both languages.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Nullable", "Nullable", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Nullable", "Nullable", "Nullable", "Nullable", metadataType.InternalName);
    }

    private void CreateFieldOwner(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Owner is shared by Synonyms and DBLink. Each type gets its own row and its own
        // translation key.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Owner", "Owner", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Propriétaire", "Owner", "Propriétaire", "Owner", metadataType.InternalName);
    }

    private void CreateFieldTargetAccount(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // TargetAccount is seeded only for DataProduct. Its descriptions refer to the Data Product
        // explicitly, so they fit only that type.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "TargetAccount", "TargetAccount", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Compte cible", "Target account", "Compte ou organisation pour lequel le Data Product est destiné et mis à disposition", "Account or organization for which the Data Product is intended", metadataType.InternalName);
    }

    private void CreateFieldTableOwner(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // TableOwner, TableName, TableSchema and TableServer are created only for Synonyms. Each
        // is a translatable string in "General".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "TableOwner", "TableOwner", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Propriétaire de la table", "Table owner", "Propriétaire de la table", "Table owner", metadataType.InternalName);
    }

    private void CreateFieldTableServer(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The label "Serveur" / "Server" does not mention the table, even though the internal name
        // is "TableServer".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "TableServer", "TableServer", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Serveur", "Server", "Serveur", "Server", metadataType.InternalName);
    }

    private void CreateFieldTableSchema(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // TableSchema uses the same English word "Schema" in the French label and description too.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "TableSchema", "TableSchema", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Schema", "Schema", "Schema", "Schema", metadataType.InternalName);
    }

    private void CreateFieldTableName(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // TableName completes the four table-descriptor fields seeded for Synonyms.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "TableName", "TableName", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Nom de la table", "Table name", "Nom de la table", "Table name", metadataType.InternalName);
    }

    private void CreateFieldUid(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Uid is the only field that passes isPartOfCompositeKey.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Uid", "Uid", dataType, true, true, true, true, 0, false, isPartOfCompositeKey:true);

        // Uid is created for most document, project and database-object types, so each of them
        // gets its own Uid row flagged as a composite-key part.
        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Uid", "Uid", "Uid", "Uid", metadataType.InternalName);
    }

    private void CreateFieldDefinition(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Definition is seeded only for SemanticLayer. Its descriptions name the semantic layer
        // directly.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Definition", "Definition", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Définition", "Definition", "Définition de la couche sémantique", "Definition of the semantic layer", metadataType.InternalName);
    }

    private void CreateFieldType(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The internal name is just "Type". Because of the per-type key format, its Package and
        // Parameters translations stay separate.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Type", "Type", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Type", "Type", "Type", "Type", metadataType.InternalName);
    }

    private void CreateFieldDataType(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // DataType is seeded only for Parameters and is stored with the string data type.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "DataType", "DataType", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Type de donnée", "Data type", "Type de donnée", "Data type", metadataType.InternalName);
    }

    private void CreateFieldVersionName(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // VersionName and VersionNumber, created only for Projects, use the same editable and
        // translatable flags as the other general string fields.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "VersionName", "VersionName", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Nom de la version", "Version name", "Nom de la version", "Version name", metadataType.InternalName);
    }

    private void CreateFieldVersionNumber(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "VersionNumber", "VersionNumber", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Numéro de la version", "Version number", "Numéro de la version", "Version number", metadataType.InternalName);
    }

    private void CreateFieldExpressionColumn(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // ExpressionColumn's description reverses the label's word order: "Expression colonne"
        // becomes "Expression de la colonne".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "ExpressionColumn", "ExpressionColumn", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Expression colonne", "Expression Column", "Expression de la colonne", "Column Expression", metadataType.InternalName);
    }

    private void CreateFieldExpressionFilter(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // ExpressionFilter follows the same pattern as ExpressionColumn and ExpressionJoin, with a
        // string type and "General" category from Transformations.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "ExpressionFilter", "ExpressionFilter", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Expression filtre", "Expression Filter", "Expression du filtre", "Filter Expression", metadataType.InternalName);
    }

    private void CreateFieldExpressionJoin(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // ExpressionJoin is the last of the three Transformations expression fields. Its labels
        // follow the same wording pattern.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "ExpressionJoin", "ExpressionJoin", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Expression jointure", "Expression Join", "Expression de la jointure", "Join Expression", metadataType.InternalName);
    }

    private void CreateFieldPhysicalName(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // PhysicalName is non-translatable and is seeded for Package and Files.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "PhysicalName", "PhysicalName", dataType, true, false, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Nom physique", "Physical Name", "Nom physique", "Physical Name", metadataType.InternalName);
    }

    private void CreateFieldPath(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Path is created for Projects, Treatments, Package, SemanticLayer, Documents and Files.
        // It is always non-translatable.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Path", "Path", dataType, true, false, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Chemin", "Path", "Chemin", "Path", metadataType.InternalName);
    }

    private void CreateFieldLastDateTimeUpdateInTheTool(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // This internal name and the one for the creation date are full phrases with spaces. They
        // are written into the translation key as they stand.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Last date update in the tool", "Last date update in the tool", dataType, true, false, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Dernière mise à jour dans l'outil d'origine", "Last date of the update in the origon tool", "Date de mise à jour dans l'outil d'origine", "Last date update in the origin tool", metadataType.InternalName);
    }

    private void CreateFieldCreationDate(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Like the last-update field, this one is called only from Documents, with the date-time
        // data type and the "Internal" category.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Date create in the tool", "Date create in the tool", dataType, true, false, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Date de création dans l'outil d'origine", "Creation date in the origon tool", "Date de création dans l'outil d'origine", "Creation date update in the origin tool", metadataType.InternalName);
    }

    private void CreateFieldContainer(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The French label and description here start with a lowercase letter, unlike the other
        // French labels in this class.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Container", "Container", dataType, true, false, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "conteneur", "Container", "conteneur", "Container", metadataType.InternalName);
    }

    private void CreateFieldProjectName(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // ProjectName is non-translatable, while the similar ServerName and VersionName fields are
        // translatable.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "ProjectName", "ProjectName", dataType, true, false, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Projet", "Project", "Projet", "Project", metadataType.InternalName);
    }

    private void CreateFieldServerName(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // ServerName is seeded only for SemanticLayer. It is separate from TableServer, which
        // Synonyms uses.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "ServerName", "ServerName", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Nom du serveur", "Server name", "Nom du serveur", "Server name", metadataType.InternalName);
    }

    private void CreateFieldSemanticLayerType(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // SemanticLayerType is labelled simply "Couche sémantique" / "Semantic layer" in both
        // label and description.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "SemanticLayerType", "SemanticLayerType", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Couche sémantique", "Semantic layer", "Couche sémantique", "Semantic layer", metadataType.InternalName);
    }

    private void CreateFieldTypeObject(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // TypeObject is seeded only for Objects. Its stored internal name keeps the word order
        // "TypeObject".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "TypeObject", "TypeObject", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Type d'objet", "Type object", "Type d'objet", "Type object", metadataType.InternalName);
    }

    private void CreateFieldVisible(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Visible, Published and Extracted use displayOrder 20, the same as the tool-technology
        // fields.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Visible", "Visible", dataType, true, false, true, true, 20, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Visible", "Visible", "Visible", "Visible", metadataType.InternalName);
    }

    private void CreateFieldAggregate(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Aggregate, Qualification and the two Formule fields are translatable strings placed in
        // "General" for Objects.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Aggregate", "Aggregate", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Agrégat", "Aggregate", "Agrégat", "Aggregate", metadataType.InternalName);
    }

    private void CreateFieldQualification(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Qualification uses the same word for label and description in both languages.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Qualification", "Qualification", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Qualification", "Qualification", "Qualification", "Qualification", metadataType.InternalName);
    }

    private void CreateFieldFormuleSelect(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // FormuleSelect is shared by Dataset and Objects. Its labels keep the word "Formule" in
        // English too.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "FormuleSelect", "FormuleSelect", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Formule Select", "Formule Select", "Formule Select", "Formule Select", metadataType.InternalName);
    }

    private void CreateFieldFormuleWhere(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // FormuleWhere is seeded only for Objects, unlike FormuleSelect, which Dataset also gets.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "FormuleWhere", "FormuleWhere", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Formule Where", "Formule Where", "Formule Where", "Formule Where", metadataType.InternalName);
    }

    private void CreateFieldListOfValuesName(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The stored internal name is "ListOfValueName", with singular "Value", so the translation
        // key uses that spelling rather than the helper's name.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "ListOfValueName", "ListOfValueName", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Nom de la liste de valeurs", "List of values name", "Nom de la liste de valeurs", "List of values name", metadataType.InternalName);
    }

    private void CreateFieldListOfValuesValues(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The same applies here: the key is built from "ListOfValueValues".
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "ListOfValueValues", "ListOfValueValues", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Valeurs de la liste de valeurs", "Values of the list of the values", "Valeurs de la liste de valeurs", "Values of the list of the values", metadataType.InternalName);
    }

    private void CreateFieldDirectory(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Directory is shared by Dataset and Objects. LastDirectory, DirectoryDescription and
        // DirectoryVisible are created only for Objects.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Directory", "Directory", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Répertoire", "Directory", "Répertoire", "Directory", metadataType.InternalName);
    }

    private void CreateFieldLastDirectory(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // LastDirectory is a plain translatable string with display order 0.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "LastDirectory", "LastDirectory", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Dernier répertoire", "Last Directory", "Dernier répertoire", "Last Directory", metadataType.InternalName);
    }

    private void CreateFieldDirectoryDescription(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // The French description "Description répertoire" is shorter than the French label. The
        // English label and description are the same.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "DirectoryDescription", "DirectoryDescription", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Description du répertoire", "Directory description", "Description répertoire", "Directory description", metadataType.InternalName);
    }

    private void CreateFieldDirectoryVisible(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // DirectoryVisible uses the boolean data type like Visible, but its flags match the
        // ordinary fields: translatable and display order 0.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "DirectoryVisible", "DirectoryVisible", dataType, true, true, true, true, 0, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Répertoire visible", "Directory visible", "Répertoire visible", "Directory visible", metadataType.InternalName);
    }

    private void CreateFieldPublished(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Published and Extracted carry a real sentence as their internal description, where most
        // fields repeat the internal name.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Published", "Indicates whether the entity is published or not", dataType, true, false, true, true, 20, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Publication", "Published", "Indique si l'entité est publiée ou non", "Indicates whether the entity is published or not", metadataType.InternalName);
    }

    private void CreateFieldExtracted(MetadataTypesRecord metadataType, FieldCategoriesRecord fieldCategory, DataTypesRecord dataType)
    {
        // Extracted uses the same flags as Published: non-translatable, display order 20, and a
        // sentence as its internal description.
        var fieldToAdd = MakeFieldInstance(metadataType, fieldCategory, "Extracted", "Indicates whether the entity is extracted or not", dataType, true, false, true, true, 20, false);

        var resultFieldSeeding = _fieldSeedingOperations.GetOrCreateField(fieldToAdd);

        CreateTranslationFields(resultFieldSeeding, "Extraite", "Extracted", "Indique si l'entité est extraite ou non", "Indicates whether the entity is extracted or not", metadataType.InternalName);
    }

    /// <summary>
    /// The base class uses this priority and category to schedule this seeding among the others.
    /// The data types, field categories and metadata family read above must be seeded before it
    /// runs.
    /// </summary>
    public override int Priority => 1000;

    public override SeedingClassCategories Category => SeedingClassCategories.Entities;

    /// <summary>
    /// Adds one French and one English label and description per field. It does nothing when the
    /// field operation reports an Update, so an existing field keeps its stored wording on later
    /// runs.
    /// </summary>
    private void CreateTranslationFields(FieldSeedingResult fieldResult, string french, string english, string frenchDescription, string englishDescription, string nameMetadataType)
    {
        // Only Update stops the method. Every other Operation value falls through and writes a
        // French and an English entry.
        if(fieldResult.Operation == EntitiesOperationEnum.Update)
        {
            return;
        }

        // The key reads InternalName from the field in the result, not from the literal passed to
        // the helper.
        var field = fieldResult.Field;
        // The translation key combines the field's internal name with the metadata type name. For
        // example, Uid on Projects becomes "\"Uid\" for \"Projects\"". Because of this, a field
        // shared by many types gets a separate translation entry for each type.
        _translationSeedingOperations.CreateTranslationForEntity(field, $"\"{field.InternalName}\" for \"{nameMetadataType}\"", french, english, frenchDescription, englishDescription);
    }
}
