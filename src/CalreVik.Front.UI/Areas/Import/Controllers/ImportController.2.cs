/*
 * Builds the column-to-field choices for a CSV import screen, checks a chosen mapping against a
 * metadata structure, turns the posted import model into parsing settings, and stores an immediate
 * schedule with its settings for a manual import. GetPossibilityColumns picks one of four loaders
 * from its flags. Each loader walks a '-'-joined ancestry of metadata type ids, reads structures
 * filtered by the user's roles, and appends select items. Each item's value is a field id,
 * sometimes followed by a '-' suffix such as an element definition id, "DefaultLanguage" or
 * "Translation". Those values come back as column FieldIds, which StructureControl and
 * GenerateColumnMapping read. GenerateScheduleForImportCsvManual must run before
 * GenerateScheduleSettingsForImportCsvManual, because the schedule id it returns keys every saved
 * setting.
 */
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Contracts.Constants.CsvSeparator;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.UIComponentModel;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Security.UserSecurity;
using Newtonsoft.Json;
using NLog;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// The controller is routed under the Import area, and its actions are gated by the licence
    /// attribute with module code CONN.
    /// </summary>
    [Area("Import")]
    [LicenceRequirement(LicenceModuleCode.CONN)]
    public class ImportController : CalreVikControllerBase
    {
        /// <summary>
        /// These services are assigned only in the constructor and are only read afterwards. The
        /// field loaders use the metadata, structure, association and picture services. The
        /// schedule, setting and setting-category services serve the manual-import scheduling
        /// methods.
        /// </summary>
        public readonly IAssociationDefinitionSearchService AssociationDefinitionSearchService;
        protected readonly ILanguageService LanguageService;
        protected readonly IMetadataTypeService MetadataTypeService;
        protected readonly IWebsiteHostingHelper WebsiteHostingHelper;
        protected readonly IFileManager FileManager;
        protected readonly IMetadataStructureWithRightsService MetadataStructureWithRightsService;
        protected readonly IImportCsvModelService ImportCsvModelService;
        protected readonly IAssociationDefinitionService AssociationDefinitionService;
        protected readonly IAssociationDefinitionStructureService AssociationDefinitionStructureService;
        protected readonly ISchedulesManagementService _schedulesManagementService;
        protected readonly IScheduleTechnologyService _scheduleTechnologyService;
        protected readonly IScheduleFrequencyService _scheduleFrequencyService;
        protected readonly ISettingDefinitionService _settingDefinitionService;
        protected readonly ISettingCategoryService _settingCategoryService;
        protected readonly IScheduleSettingsManagementService _scheduleSettingsManagementService;
        protected readonly IAssociationLinkTypeService _associationLinkTypeService;
        protected readonly IMetadataTypePictureService MetadataTypePictureService;
        protected readonly IApplicationSettingService _applicationSettingService;

        /// <summary>
        /// Stores each injected dependency in its matching readonly field and does no other work,
        /// so building the controller has no side effects.
        /// </summary>
        public ImportController(ILanguageService languageService, IMetadataTypeService metadataTypeService, IWebsiteHostingHelper websiteHostingHelper, IFileManager fileManager,
            IMetadataStructureWithRightsService metadataStructureWithRightsService, IAssociationDefinitionService associationDefinitionService, IAssociationDefinitionStructureService associationDefinitionStructureService, IAssociationDefinitionSearchService associationDefinitionSearchService,
            IImportCsvModelService importCsvModelService, ISchedulesManagementService schedulesManagementService, IScheduleTechnologyService scheduleTechnologyService, IScheduleFrequencyService scheduleFrequencyService, ISettingDefinitionService settingDefinitionService, ISettingCategoryService settingCategoryService, IScheduleSettingsManagementService scheduleSettingsManagementService, IAssociationLinkTypeService associationLinkTypeService, IMetadataTypePictureService metadataTypePictureService, IApplicationSettingService applicationSettingService)
        {
            AssociationDefinitionSearchService = associationDefinitionSearchService;
            LanguageService = languageService;
            MetadataTypeService = metadataTypeService;
            WebsiteHostingHelper = websiteHostingHelper;
            FileManager = fileManager;
            MetadataStructureWithRightsService = metadataStructureWithRightsService;
            ImportCsvModelService = importCsvModelService;
            AssociationDefinitionService = associationDefinitionService;
            AssociationDefinitionStructureService = associationDefinitionStructureService;
            _schedulesManagementService = schedulesManagementService;
            _scheduleTechnologyService = scheduleTechnologyService;
            _scheduleFrequencyService = scheduleFrequencyService;
            _settingDefinitionService = settingDefinitionService;
            _settingCategoryService = settingCategoryService;
            _scheduleSettingsManagementService = scheduleSettingsManagementService;
            _associationLinkTypeService = associationLinkTypeService;
            MetadataTypePictureService = metadataTypePictureService;
            _applicationSettingService = applicationSettingService;
        }

        /// <summary>
        /// Appends to fieldMissing each field of the structure that no mapped column covers. When
        /// associationControl is false, mandatory and main-label fields are checked. When it is
        /// true, only composite-key fields are checked. The list is only added to, never cleared,
        /// so it can gather results from several calls.
        /// </summary>
        public virtual void StructureControl(IImportFilesViewModel inputModel, MetadataStructure structure, List<FieldMissingModel> fieldMissing, bool associationControl = false)
        {
            foreach (MetadataFieldCategoryStructure fieldCategoryStructure in structure.FieldCategories)
            {
                // Fields in the "Internal" category are never reported as missing, whatever their
                // flags.
                if (fieldCategoryStructure.FieldCategory.InternalName == "Internal")
                {
                    continue;
                }
                foreach (Field field in fieldCategoryStructure.Fields)
                {
                    // Columns left unmapped have a null FieldId and are ignored. If no column is
                    // mapped, every All test below is true, so every field with the checked flag
                    // is reported.
                    List<ImportFilesColumnsViewModel> columns = inputModel.Columns.Where(c => c.FieldId != null).ToList();
                    // A column matches a field by the text before its first '-'. For example,
                    // "42", "42-DefaultLanguage" and "42-17" all cover field 42, so a suffixed
                    // translation or element column still satisfies the check.
                    if (field.IsMandatory && !associationControl && columns.All(c => c.FieldId.Split('-').FirstOrDefault() != field.Id.ToString()))
                    {
                        fieldMissing.Add(new FieldMissingModel
                        {
                            Field = field
                        });
                    }
                    // The main-label check skips a field already recorded. A field that is both
                    // mandatory and main label is therefore listed once.
                    if (field.IsMainLabel && !associationControl && columns.All(c => c.FieldId.Split('-').FirstOrDefault() != field.Id.ToString()) && fieldMissing.All(f => f.Field.Id.Value != field.Id.Value))
                    {
                        fieldMissing.Add(new FieldMissingModel
                        {
                            Field = field
                        });
                    }
                    // In association control, only fields that are part of the composite key must
                    // be mapped. Fields already recorded are skipped here as well.
                    if (field.IsPartOfCompositeKey & associationControl && columns.All(c => c.FieldId.Split('-').FirstOrDefault() != field.Id.ToString()) && fieldMissing.All(f => f.Field.Id.Value != field.Id.Value))
                    {
                        fieldMissing.Add(new FieldMissingModel
                        {
                            Field = field
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Builds the FileParsingSettings used to read the uploaded file. The separator comes from
        /// the posted selection, the quote character is fixed, and one ancestry entry is added for
        /// each association element. A manual column mapping is added only when autoMapping is
        /// false.
        /// </summary>
        protected FileParsingSettings GenerateFileParsing(IImportFilesViewModel inputModel, bool importFile, bool autoMapping)
        {
            // Quoted values are always delimited by a double quote; the model has no option to
            // change it.
            char stringDelimiter = '\"';
            char separator;
            // Under "Other", OtherSeparator must be exactly one character. Convert.ToChar(string)
            // throws FormatException for any other length and ArgumentNullException for null.
            if (inputModel.SeparatorSelected == "Other")
            {
                separator = Convert.ToChar(inputModel.OtherSeparator);
            }
            else
            {
                // A named separator is looked up in the CsvSeparators table. First throws
                // InvalidOperationException when the selected name is not one of its keys.
                separator = CsvSeparators.Separator.First(pair => pair.Key == inputModel.SeparatorSelected).Value;
            }
            var fileParsing = new FileParsingSettings(inputModel.ColumnHeader, separator, stringDelimiter, importFile, autoMapping, inputModel.CreateParentMetadataOption, inputModel.MetadataTypeAncestrySelected);
            // Entries are keyed by element id, which must have a value. The settings then carry
            // one id list per association element.
            foreach (ImportAssociationElementViewModel elementAncestry in inputModel.AssociationElements)
            {
                // Ancestry arrives as a '-'-joined id list, e.g. "12-7-3" becomes [12, 7, 3]; none
                // gives the element's own type. A non-numeric part makes Convert.ToInt64 throw,
                // and Dictionary.Add throws if two rows share the same element id.
                fileParsing.AssociationElementAncestries.Add(elementAncestry.Element.Id.GetValueOrThrow(), string.IsNullOrEmpty(elementAncestry.Ancestry)
                    ? new List<long> { elementAncestry.Element.MetadataTypeId.GetValueOrThrow() }
                    : elementAncestry.Ancestry.Split('-').Select(s => Convert.ToInt64(s)).ToList());
            }
            // With auto-mapping, Mapping keeps whatever the FileParsingSettings constructor gave
            // it. Only a manual mapping builds the index-to-field dictionary here.
            if (!autoMapping)
            {
                fileParsing.Mapping = GenerateColumnMapping(inputModel.Columns, inputModel.LanguageId);
            }
            return fileParsing;
        }

        /// <summary>
        /// Maps each mapped column's index to its raw FieldId, keeping any suffix. For example,
        /// column 0 bound to "42-17" and column 2 bound to "5" give {0: "42-17", 2: "5"}. Unmapped
        /// columns are left out, and a repeated ColumnsIndex makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public virtual Dictionary<int, string> GenerateColumnMapping(List<ImportFilesColumnsViewModel> columns, long? importLanguage)
        {
            var mapping = new Dictionary<int, string>();
            foreach (ImportFilesColumnsViewModel column in columns)
            {
                if (column.FieldId != null)
                {
                    mapping.Add(column.ColumnsIndex, column.FieldId);
                }
            }

            return mapping;
        }

        
        /// <summary>
        /// Fills fieldChoices for a plain metadata import. For each type in the ancestry, it adds
        /// the type's domain field and then its editable fields, each labelled
        /// "TypeLabel-&gt;FieldLabel" and valued by the bare field id. The imported type offers all
        /// its fields. Other types offer only composite-key fields, plus mandatory ones when
        /// createParentOption is set. ParentChild association fields are then added by the rule
        /// further down.
        /// </summary>
        private void LoadFieldsForMetadataImport(long? importedMetadataTypeId, string metadataTypeAncestry, bool createParentOption, List<FieldImportCsvSelectListItem> fieldChoices, List<long> allRolesOfUser)
        {
            // The ancestry starts with the imported type and continues with its ancestors; the
            // next loader treats the following id as the parent. The sequence is deferred, so
            // Split and parsing run again at each enumeration, including Last() and ToList(). A
            // non-numeric part throws FormatException.
            IEnumerable<long> ancestryMetadataTypeIds = metadataTypeAncestry.Split('-').Select(id => Convert.ToInt64(id));
            // The theme's main colour is read once and used for any type that has no colour of its
            // own.
            string mainColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor", true);

            foreach (long metadataTypeId in ancestryMetadataTypeIds)
            {
                MetadataType metadataType = MetadataTypeService.GetById(metadataTypeId);
                string typeColor = metadataType.Color ?? mainColor;
                string iconPath = MetadataTypePictureService.GetPictureFor(metadataType);
                // The structure is restricted to the user's roles, so MetadataRights below reflect
                // what this user may do on each category.
                var structure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted), allRolesOfUser, true);
                string labelPrefix = metadataType.GetLabel() + "->";
                Field domainField = structure.FindDomainField();
                // The domain field is offered first for every type in the ancestry, and is never
                // marked mandatory.
                fieldChoices.Add(new FieldImportCsvSelectListItem(labelPrefix + domainField.GetLabel(), domainField.Id.ToString(), false, iconPath, typeColor));
                
                // The "Internal" category is included even when it is not visible. The next check
                // lets it through without the edit right.
                foreach (MetadataFieldCategoryStructure fieldCategoryStructure in structure.FieldCategories.Where(fc => fc.FieldCategory.IsVisible || fc.FieldCategory.InternalName == "Internal"))
                {
                    if (!fieldCategoryStructure.MetadataRights.AllowEdition && fieldCategoryStructure.FieldCategory.InternalName != "Internal")
                    {
                        continue;
                    }
                    IEnumerable<Field> fields = fieldCategoryStructure.Fields;
                    // Ancestor types contribute only what is needed to find or create the parent
                    // record. With createParentOption they offer composite-key or mandatory
                    // fields; without it, composite-key fields only.
                    if (metadataType.Id != importedMetadataTypeId)
                    {
                        fields = fields.Where(f => f.IsPartOfCompositeKey || f.IsMandatory);
                        if (!createParentOption)
                        {
                            fields = fields.Where(f => f.IsPartOfCompositeKey);
                        }
                    }
                    foreach (Field field in fields)
                    {
                        // Parent-reference fields and the field named "DomainId" are never offered
                        // as import targets.
                        if (field.DataType.IsParentReferenceField() || field.InternalName == "DomainId")
                        {
                            continue;
                        }
                        // Fields that require extended edition are offered only when the category
                        // grants that right to this user.
                        if (field.RequireExtendedEdition && !fieldCategoryStructure.MetadataRights.AllowExtendedEdition)
                        {
                            continue;
                        }
                        string fieldLabel = labelPrefix + field.GetLabel();
                        var fieldChoice = new FieldImportCsvSelectListItem(fieldLabel, field.Id.ToString() ?? "", field.IsMandatory, iconPath, typeColor);
                        fieldChoices.Add(fieldChoice);
                    }
                }

                // The negated condition decides whether the ParentChild association fields are
                // loaded for this type. Take imported type 3 with ancestry "3-7-12". With
                // createParentOption on, types 3 and 7 load the fields linking them to 7 and 12,
                // and type 12 loads none because it is last. With the option off, only type 3
                // loads. With ancestry "3" alone, no type loads any.
                if (!(importedMetadataTypeId.ToString() != metadataTypeAncestry && metadataTypeId != ancestryMetadataTypeIds.Last() && createParentOption))
                {
                    if (importedMetadataTypeId.ToString() == metadataTypeAncestry)
                    {
                        continue;
                    }
                    if (metadataTypeId != importedMetadataTypeId)
                    {
                        continue;
                    }
                }
                // The whole ancestry list is passed so the callee can find the type that follows
                // the current one.
                LoadMandatoryFieldFromAssociationForMetadataImportWithAncestry(ancestryMetadataTypeIds.ToList(), metadataTypeId, ref fieldChoices);
            }
        }

        /// <summary>
        /// Treats the id after currentMetadataTypeId in the list as its parent and finds the
        /// ParentChild association definition between the two. It then appends that definition's
        /// mandatory fields, labelled "AssociationLabel-&gt;FieldLabel" and valued by the bare
        /// field id. When the current type is last in the list, nothing is added.
        /// </summary>
        private void LoadMandatoryFieldFromAssociationForMetadataImportWithAncestry(List<long> metadataTypeIds, long currentMetadataTypeId, ref List<FieldImportCsvSelectListItem> fields)
        {
            int index = metadataTypeIds.IndexOf(currentMetadataTypeId);
            if (index + 1 < metadataTypeIds.Count)
            {
                long nextMetaTypeId = metadataTypeIds[index+1];
                MetadataType parentMetadataType = MetadataTypeService.GetById(nextMetaTypeId);
                MetadataType childMetadataType = MetadataTypeService.GetById(currentMetadataTypeId);
                AssociationLinkType parentChildLinkType = _associationLinkTypeService.GetByName("ParentChild");
                AssociationDefinition associationDefinition = AssociationDefinitionSearchService.FindAssociationDefinitionByMetadataTypesAndLinkType(parentMetadataType, childMetadataType, parentChildLinkType);
                AssociationDefinitionStructure structure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted));
                string prefix = associationDefinition.GetLabel() + "->";
                foreach (AssociationDefinitionFieldCategoryStructure fieldCategoryStructure in structure.FieldCategories)
                {
                    // The query is deferred. Any() and AddRange each enumerate it, and only the
                    // items built by AddRange end up in the list.
                    IEnumerable<FieldImportCsvSelectListItem> newFields = fieldCategoryStructure.Fields.Where(f => f.IsMandatory).Select(f => new FieldImportCsvSelectListItem(prefix + f.GetLabel(), f.Id.ToString(), f.IsMandatory, true));
                    if (newFields.Any())
                    {
                        fields.AddRange(newFields);
                    }
                }        
            }
        }
        /// <summary>
        /// Fills fieldChoices for a translations import. Identification entries are valued
        /// "fieldId-DefaultLanguage", and translation entries are valued "fieldId-Translation".
        /// Only visible categories the user can read are used. Types other than the imported one
        /// contribute only their domain field and composite-key fields, which identify the records
        /// to translate.
        /// </summary>
        private void LoadFieldsForMetadataTranslationsImport(long? importedMetadataTypeId, string metadataTypeAncestry, List<FieldImportCsvSelectListItem> fieldChoices, List<long> allRolesOfUser)
        {
            IEnumerable<long> ancestryMetadataTypeIds = metadataTypeAncestry.Split('-').Select(id => Convert.ToInt64(id));
            string mainColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor", true);

            foreach (long metadataTypeId in ancestryMetadataTypeIds)
            {
                // Only the imported type offers translatable fields. Every other type in the
                // ancestry offers identification entries only.
                bool isTranslationsImportedForMetadataType = metadataTypeId == importedMetadataTypeId;
                MetadataType metadataType = MetadataTypeService.GetById(metadataTypeId);
                var structure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted), allRolesOfUser, true);
                string typeColor = metadataType.Color ?? mainColor;
                string iconPath = MetadataTypePictureService.GetPictureFor(metadataType);
                string labelPrefix = metadataType.GetLabel() + "->";
                // Both suffix labels come from the UI translations and appear in parentheses after
                // the field label. For example, the domain field yields "TypeLabel->FieldLabel
                // (identification)".
                string labelIdentification = UITranslationProvider.GetLabel("Generic.Import", "identification");
                string labelTranslation = UITranslationProvider.GetLabel("Generic.Import", "translation");
                Field domainField = structure.FindDomainField();
                // The domain field is always offered as an identification entry, for example
                // "42-DefaultLanguage" for field 42.
                fieldChoices.Add(new FieldImportCsvSelectListItem($"{labelPrefix}{domainField.GetLabel()} ({labelIdentification})", $"{domainField.Id}-DefaultLanguage", false, iconPath, typeColor));
                foreach (MetadataFieldCategoryStructure fieldCategoryStructure in structure.FieldCategories.Where(fc => fc.FieldCategory.IsVisible))
                {
                    if (!fieldCategoryStructure.MetadataRights.AllowRead)
                    {
                        continue;
                    }
                    IEnumerable<Field> fields = fieldCategoryStructure.Fields;
                    if (!isTranslationsImportedForMetadataType)
                    {
                        fields = fields.Where(f => f.IsPartOfCompositeKey);
                    }
                    foreach (Field field in fields)
                    {
                        if (field.DataType.IsParentReferenceField())
                        {
                            continue;
                        }
                        // A composite-key field gets an identification entry. It can also get a
                        // translation entry below if it is translatable, so one field may appear
                        // twice with different suffixes.
                        if (field.IsPartOfCompositeKey)
                        {
                            var fieldChoice = new FieldImportCsvSelectListItem($"{labelPrefix}{field.GetLabel()} ({labelIdentification})", $"{field.Id}-DefaultLanguage", field.IsMandatory, iconPath, typeColor);
                            fieldChoices.Add(fieldChoice);
                        }
                        // A translation entry needs the imported type, a data type that supports
                        // translation, and a field flagged as translated.
                        if (isTranslationsImportedForMetadataType && field.IsDataTypeTranslatable() && field.IsTranslated)
                        {
                            // The extended-edition check comes after the identification entry, so
                            // it can only drop the translation entry.
                            if (field.RequireExtendedEdition && !fieldCategoryStructure.MetadataRights.AllowExtendedEdition)
                            {
                                continue;
                            }
                            var fieldChoice = new FieldImportCsvSelectListItem($"{labelPrefix}{field.GetLabel()} ({labelTranslation})", $"{field.Id}-Translation", field.IsMandatory, iconPath, typeColor);
                            fieldChoices.Add(fieldChoice);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills fields for an association import. It first adds the association's own fields,
        /// then, for each element ancestry, the domain and composite-key fields of each type in
        /// that ancestry. Element-side values are "fieldId-elementDefinitionId", so a column can
        /// say which element of the association it identifies. Association fields are valued by the
        /// bare id.
        /// </summary>
        private void LoadFieldsForAssociationImport(long associationDefinitionId, List<FieldImportCsvSelectListItem> fields, Dictionary<long, string> associationAncestries, List<long> allRolesOfUser)
        {
            AssociationDefinition associationDefinition = AssociationDefinitionService.GetById(associationDefinitionId);
            AssociationDefinitionStructure structure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted));
            foreach (AssociationDefinitionFieldCategoryStructure fieldCategoryStructure in structure.FieldCategories)
            {
                // Association fields share one translated prefix label and are added from every
                // category without a rights check.
                IEnumerable<FieldImportCsvSelectListItem> newFields = fieldCategoryStructure.Fields.Select(f => new FieldImportCsvSelectListItem(UITranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "dataSpyAssociation") + "->" + f.GetLabel(), f.Id.ToString(), f.IsMandatory, true));
                fields.AddRange(newFields);
            }
            int metadataTypeCount = 0;
            string mainColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor", true);
            foreach (KeyValuePair<long, string> elementAncestry in associationAncestries)
            {
                // The dictionary key is an element definition id, matched against the definition's
                // elements.
                AssociationElementDefinition currentElementDefinition = structure.ElementDefinitions.SingleOrDefault(e => e.Id == elementAncestry.Key);
                bool isNeutral = associationDefinition.AssociationLinkType.InternalName == "Neutral";
                // For a Neutral link type, each element's termination label gets its position,
                // such as "_0" or "_1". The elements' entries then carry different labels.
                string suffixIndex = isNeutral ? $"_{metadataTypeCount}" : string.Empty;
                // Reversed so the farthest ancestor is listed first and the element's own type
                // last. For example, "12-7-3" yields types 3, 7, 12; no ancestry gives the
                // element's own type.
                List<MetadataType> ancestry = string.IsNullOrEmpty(elementAncestry.Value)
                    ? new List<MetadataType> { MetadataTypeService.GetById(currentElementDefinition.MetadataTypeId.GetValueOrThrow()) }
                    : elementAncestry.Value.Split('-').Reverse().Select(s => MetadataTypeService.GetById(Convert.ToInt64(s))).ToList();
                foreach (MetadataType metadataType in ancestry)
                {
                    string typeColor = metadataType.Color ?? mainColor;
                    string iconPath = MetadataTypePictureService.GetPictureFor(metadataType);
                    MetadataStructure metadataTypeStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted), allRolesOfUser, true);
                    // An element-side label reads "TypeLabel->TerminationLabel->FieldLabel", with
                    // the position suffix after the termination for Neutral associations.
                    string labelPrefix = $"{metadataType.GetLabel()}->{currentElementDefinition.AssociationLinkTermination.GetLabel()}{suffixIndex}->";
                    Field domainField = metadataTypeStructure.FindDomainField();
                    fields.Add(new FieldImportCsvSelectListItem(labelPrefix + domainField.GetLabel(), $"{domainField.Id}-{currentElementDefinition.Id}", false, iconPath, typeColor));
                    foreach (MetadataFieldCategoryStructure fieldCategoryStructure in metadataTypeStructure.FieldCategories.Where(fc => fc.FieldCategory.IsVisible))
                    {
                        // Only visible categories the user can edit supply composite-key fields.
                        // Parent-reference fields and extended-edition fields without the right
                        // return null and are filtered out.
                        if (!fieldCategoryStructure.MetadataRights.AllowEdition)
                        {
                            continue;
                        }
                        IEnumerable<FieldImportCsvSelectListItem> newFields = fieldCategoryStructure.Fields.Where(f => f.IsPartOfCompositeKey).Select(f =>
                        {
                            if (f.DataType.IsParentReferenceField())
                            {
                                return null;
                            }
                            if (f.RequireExtendedEdition && !fieldCategoryStructure.MetadataRights.AllowExtendedEdition)
                            {
                                return null;
                            }
                            string label = labelPrefix + f.GetLabel();
                            var fieldChoice = new FieldImportCsvSelectListItem(label, $"{f.Id}-{currentElementDefinition.Id}", f.IsMandatory, iconPath, typeColor);
                            return fieldChoice;
                        }).Where(f => f != null);
                        fields.AddRange(newFields);
                    }
                }
                // The counter advances once per element entry, so the suffixes follow the
                // dictionary's enumeration order.
                metadataTypeCount++;
            }
        }

        /// <summary>
        /// Fills fields for a data-quality import. It uses the first data-quality association
        /// definition of the type, and First throws when there is none. That definition's fields
        /// come first. Then, for each of its element definitions, it adds the domain and
        /// composite-key fields of the relevant types, valued "fieldId-elementDefinitionId".
        /// </summary>
        private void LoadFieldsForDataQualityImport(long metadataTypeId, List<FieldImportCsvSelectListItem> fields, string metadataTypeAncestry, List<long> allRolesOfUser)
        {
            IEnumerable<long> ancestryMetadataTypeIds = metadataTypeAncestry.Split('-').Select(id => Convert.ToInt64(id));
            MetadataType metadataType = MetadataTypeService.GetById(metadataTypeId);
            AssociationDefinition dataQualityAssociationDefinition = AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType).First();
            AssociationDefinitionStructure structure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(dataQualityAssociationDefinition, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted));
            foreach (AssociationDefinitionFieldCategoryStructure fieldCategoryStructure in structure.FieldCategories)
            {
                IEnumerable<FieldImportCsvSelectListItem> newFields = fieldCategoryStructure.Fields.Select(f => new FieldImportCsvSelectListItem(UITranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "dataSpyAssociation") + "->" + f.GetLabel(), f.Id.Value.ToString(), f.IsMandatory, true)).Where(f => f != null);
                fields.AddRange(newFields);
            }
            int elementDefinitionCount = dataQualityAssociationDefinition.ElementDefinitions.Count();
            string mainColor = _applicationSettingService.GetSettingValue("UICustomization_ThemeMainColor", true);
            for (int i = 0; i < elementDefinitionCount; i++)
            {
                // An element whose type appears in the ancestry offers every type of the ancestry.
                // Any other element offers only its own type.
                AssociationElementDefinition elementDefinition = dataQualityAssociationDefinition.ElementDefinitions.ElementAt(i);
                List<long> metadataTypeIds = new List<long>();
                if (ancestryMetadataTypeIds.Contains(elementDefinition.MetadataTypeId.Value))
                {
                    metadataTypeIds = ancestryMetadataTypeIds.ToList();
                }
                else
                {
                    metadataTypeIds.Add(elementDefinition.MetadataTypeId.Value);
                }

                foreach (long metaId in metadataTypeIds)
                {
                    // The outer metadataType variable is reassigned here. The Select lambda below
                    // captures it, and AddRange enumerates that lambda at once, so labels use the
                    // type of the current pass.
                    metadataType = MetadataTypeService.GetById(metaId);
                    string typeColor = metadataType.Color ?? mainColor;
                    string iconPath = MetadataTypePictureService.GetPictureFor(metadataType);
                    MetadataStructure metadataTypeStructure = MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyNotDeleted, CategoryVisibilityFilter.ShowOnlyNotDeleted), allRolesOfUser, true);
                    Field domainField = metadataTypeStructure.FindDomainField();
                    fields.Add(new FieldImportCsvSelectListItem(metadataType.GetLabel() + "->" + domainField.GetLabel(), $"{domainField.Id}-{elementDefinition.Id}", false, iconPath, typeColor));
                    // Unlike the association loader, categories are not filtered by visibility or
                    // extended edition here. The read right is enough.
                    foreach (MetadataFieldCategoryStructure fieldCategoryStructure in metadataTypeStructure.FieldCategories)
                    {
                        if (!fieldCategoryStructure.MetadataRights.AllowRead)
                        {
                            continue;
                        }
                        IEnumerable<FieldImportCsvSelectListItem> newFields = fieldCategoryStructure.Fields.Where(f => f.IsPartOfCompositeKey).Select(f =>
                        {
                            string label = metadataType.GetLabel() + "->" + f.GetLabel();
                            var fieldChoice = new FieldImportCsvSelectListItem(label, $"{f.Id.Value.ToString()}-{elementDefinition.Id}", f.IsMandatory, iconPath, typeColor);
                            return fieldChoice;
                        }).Where(f => f != null);
                        fields.AddRange(newFields);
                    }
                }
            }
        }

        
        /// <summary>
        /// Returns, as JSON, the field choices for the column-mapping dropdowns. When
        /// isTranslationsImport is set, only a plain metadata type is handled. Otherwise, any
        /// associationDefinitionId selects the association loader. Without one, dataQuality selects
        /// the data-quality loader and a metadata type without it selects the metadata loader. A
        /// request that matches no branch returns an empty list.
        /// </summary>
        [HttpGet]
        public IActionResult GetPossibilityColumns(bool dataQuality, long? metadataTypeId, long? associationDefinitionId, string metadataTypeAncestry, bool createParentOption, Dictionary<long, string> associationAncestries, bool isTranslationsImport)
        {
            var fields = new List<FieldImportCsvSelectListItem>();
            // Gathers the role ids from every role-and-domain pair of the current user, and the
            // structure services use them to resolve rights. A pair without a role id throws, with
            // the role's internal name in the message.
            List<long> allRolesOfUser = ActiveUserRightsProvider.GetNavigationRights(false)
                .AllUserRoleAndDomains.Select(urd =>
                {
                    return urd.RoleId.GetValueOrThrow($"Impossible to retrieve the ID for role with ID : {urd.Role.InternalName}");
                })
                .ToList();
            if (isTranslationsImport)
            {
                if (metadataTypeId != null && associationDefinitionId == null && !dataQuality)
                {
                    // With no ancestry posted, the imported type alone is used; for example, type
                    // 5 gives "5".
                    metadataTypeAncestry ??= metadataTypeId.ToString();
                    LoadFieldsForMetadataTranslationsImport(metadataTypeId, metadataTypeAncestry, fields, allRolesOfUser);
                }
            }
            else
            {
                if (metadataTypeId != null && associationDefinitionId == null && !dataQuality)
                {
                    metadataTypeAncestry ??= metadataTypeId.ToString();
                    LoadFieldsForMetadataImport(metadataTypeId, metadataTypeAncestry, createParentOption, fields, allRolesOfUser);
                }
                else if (dataQuality && associationDefinitionId == null)
                {
                    metadataTypeAncestry ??= metadataTypeId.ToString();
                    // The data-quality branch reads metadataTypeId.Value, so it needs a type id.
                    // Nullable.Value throws InvalidOperationException when the id is null.
                    LoadFieldsForDataQualityImport(metadataTypeId.Value, fields, metadataTypeAncestry, allRolesOfUser);
                }
                else if (associationDefinitionId != null)
                {
                    LoadFieldsForAssociationImport(associationDefinitionId.Value, fields, associationAncestries, allRolesOfUser);
                }
            }
            return Json(fields);
        }

        
        /// <summary>
        /// On an Error status, reloads the view model through ImportCsvModelService and appends the
        /// text of each warning or error message to inputModel.Message. The texts are joined with
        /// no separator, so "A" and "B" become "AB". Any other status leaves the model untouched.
        /// The status is returned unchanged in every case.
        /// </summary>
        public ImportStatusEnum AnalyseReadFileResult(ImportReadFileResult result, IImportFilesViewModel inputModel)
        {
            if (result.Status == ImportStatusEnum.Error)
            {
                ImportCsvModelService.LoadModel(inputModel, inputModel.CsvImportType, false, true);
                foreach (IMessage message in result.Messages.GetMessages())
                {
                    if (message.IsWarningOrError)
                    {
                        inputModel.Message += message.Message;
                    }
                }      
            }

            return result.Status;
        }

        /// <summary>
        /// Saves a new schedule with the "Immediate" frequency, tied to the active user and domain,
        /// with no selected days and priority 5. It returns the id reported by the save, which
        /// GenerateScheduleSettingsForImportCsvManual then takes as its scheduleId.
        /// </summary>
        protected long? GenerateScheduleForImportCsvManual(ScheduleTechnology technology, string alias, long activeUserId, long activeDomainId)
        {
            ScheduleFrequency scheduleFrequency = _scheduleFrequencyService.GetByName("Immediate");

            var schedulesEntry = new SchedulesEntry
            {
                ScheduleFrequencyId = scheduleFrequency.Id,
                UserId = activeUserId,
                ScheduleTechnologyId = technology.Id,
                DomainId = activeDomainId,
                Alias = alias,
                SelectedDays = new List<DayOfWeek>(),
                Priority = 5
            };
            ScheduleManagementResult result = _schedulesManagementService.Save(schedulesEntry);
            return result.Id;
        }

        /// <summary>
        /// Saves, under the given schedule, the parsing and mapping settings that let the scheduled
        /// job replay this import. Settings are looked up in the setting category whose name equals
        /// the technology's internal name. Which optional settings are added depends on that name.
        /// </summary>
        protected void GenerateScheduleSettingsForImportCsvManual(FileParsingSettings fileParsingSettings, ScheduleTechnology technology, long scheduleId, long languageId, long? metadataTypeId, long? associationDefinitionId)
        {
            SettingCategory settingCategory = _settingCategoryService.GetByName(technology.InternalName);
            // A separator present in CsvSeparators is stored by its key. Any other character, such
            // as one entered under Other, misses the lookup and gets a default pair with a null
            // key, so the raw character is stored instead.
            KeyValuePair<string, char> separator = CsvSeparators.Separator.FirstOrDefault(pair => pair.Value == Convert.ToChar(fileParsingSettings.Separator.ToString()));
            string separatorValue = separator.Key;
            if (string.IsNullOrEmpty(separator.Key))
            {
                separatorValue = fileParsingSettings.Separator.ToString();
            }
            // The mapping is stored as JSON, as a list of index and FieldId objects, with suffixes
            // kept.
            IEnumerable<ImportFilesColumns> mappings = fileParsingSettings.Mapping.Select(kv => new ImportFilesColumns
            {
                ColumnsIndex = kv.Key,
                FieldId = kv.Value
            });

            var settings = new List<ScheduleSettingsEntry>()
            {
                GenerateScheduleSetting(scheduleId, settingCategory, "AutoMappingColumn", fileParsingSettings.AutoMapping.ToString()),
                GenerateScheduleSetting(scheduleId, settingCategory, "HeaderColumn", fileParsingSettings.FirstLineIsHeader.ToString()),
                GenerateScheduleSetting(scheduleId, settingCategory, "SeparatorColumn", separatorValue),
                GenerateScheduleSetting(scheduleId, settingCategory, "Delimiter", fileParsingSettings.StringDelimiter.ToString()),
                GenerateScheduleSetting(scheduleId, settingCategory, "MetadataType", metadataTypeId.ToString()),
                GenerateScheduleSetting(scheduleId, settingCategory, "Language", languageId.ToString()),
                GenerateScheduleSetting(scheduleId, settingCategory, "MappingColumn", JsonConvert.SerializeObject(mappings)),
            };
            // The ancestry is stored only for metadata, translations and data-quality imports, the
            // three kinds whose loaders read one.
            if (technology.InternalName == "Csv_Metadata" || technology.InternalName == "Csv_MetadataTranslations" || technology.InternalName == "Csv_DataQuality")
            {
                settings.Add(GenerateScheduleSetting(scheduleId, settingCategory, "MetadataTypeAncestry", fileParsingSettings.MetadataTypeAncestrySelected));
            }
            // Only Csv_Metadata stores the create-parent option. Any technology other than the two
            // metadata ones stores the association definition id, and only Csv_Association also
            // stores the element ancestries.
            if (technology.InternalName == "Csv_Metadata" || technology.InternalName == "Csv_MetadataTranslations")
            {
                if (technology.InternalName == "Csv_Metadata")
                {
                    settings.Add(GenerateScheduleSetting(scheduleId, settingCategory, "CreateParentOption", fileParsingSettings.CreateParentMetadataOption.ToString()));
                }
            }
            else
            {
                if (technology.InternalName == "Csv_Association")
                {
                    // The ancestries are serialized as a JSON object of element id to type-id
                    // list, for example {"5":[12,7,3]}.
                    settings.Add(GenerateScheduleSetting(scheduleId, settingCategory, "AssociationDefinitionAncestries", JsonConvert.SerializeObject(fileParsingSettings.AssociationElementAncestries)));
                }
                settings.Add(GenerateScheduleSetting(scheduleId, settingCategory, "AssociationDefinition", associationDefinitionId.ToString()));
            }

            // Every setting is built before the first save. A missing definition therefore throws
            // before any setting of this schedule is written, though the schedule itself is
            // already saved.
            foreach (ScheduleSettingsEntry setting in settings)
            {
                _scheduleSettingsManagementService.Save(setting);
            }
        }

        /// <summary>
        /// Resolves the setting definition for settingKey in the category and builds the entry for
        /// the schedule. A null value falls back to the definition's default. A missing definition
        /// is logged and raised as an Exception. A category without an id yields null.
        /// </summary>
        private ScheduleSettingsEntry GenerateScheduleSetting(long scheduleId, SettingCategory settingCategory, string settingKey, string value)
        {
            if (settingCategory.Id.HasValue)
            {
                ISettingDefinition settingDefinition = _settingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, settingKey);
                if (settingDefinition is null)
                {
                    string errorMessage = $"Setting definition {settingKey} is missing";
                    Logger.Error(errorMessage);
                    throw new Exception(errorMessage);
                }
                return new ScheduleSettingsEntry
                {
                    SettingDefinitionId = settingDefinition.Id.Value,
                    SettingValue = value ?? settingDefinition.DefaultValue,
                    ScheduleId = scheduleId
                };
            }
            return null;
        }

        /// <summary>
        /// A static NLog logger named after this class, shared by all instances and used to log
        /// missing setting definitions.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
