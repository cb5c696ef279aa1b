/*
 * Builds the column-choice lists for CSV imports of metadata, metadata translations, data quality
 * and associations, checks posted column mappings against a metadata structure, turns the posted
 * form into FileParsingSettings, and stores an immediate schedule with its settings.
 * GetPossibilityColumns picks one of four loaders from its flags, and each loader appends
 * FieldImportCsvSelectListItem entries whose value is a field id, sometimes followed by "-" and a
 * suffix such as an element definition id, "DefaultLanguage" or "Translation". StructureControl
 * and GenerateColumnMapping read those same value strings back from the posted columns. Ancestry
 * strings are dash-separated numeric ids parsed with Convert.ToInt64.
 * GenerateScheduleSettingsForImportCsvManual needs the schedule id returned by
 * GenerateScheduleForImportCsvManual.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Services.Common;
using CalreVik.BLL.Services.Associations;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Services.Meta;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Qualification;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Settings;
using CalreVik.Contracts.Constants.CsvSeparator;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Framework.EntityExtensions;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.Reflection;
using CalreVik.Framework.UIComponentModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Carries the Import licence module requirement and places the controller's actions in the
    /// Import MVC area.
    /// </summary>
    [LicenceRequirement(LicenceModuleCode.Import)]
    [Area("Import")]
    public class ImportController : CalreVikControllerBase
    {
        /// <summary>
        /// Class-wide NLog logger, written to only by GenerateScheduleSetting when a setting
        /// definition cannot be found.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Controler if all mandatory Fields are present.
        /// Add fields in condition if not done
        /// </summary>
        public virtual void StructureControl(IImportFilesViewModel inputModel, MetadataStructure structure, List<FieldMissingModel> fieldMissing, bool associationControl = false)
        {
            // Appends to fieldMissing every field that the posted columns leave unmapped; in
            // normal mode this means mandatory and main-label fields, and in association mode
            // composite-key fields. The caller owns the list, and entries already in it are taken
            // into account by the later checks.
            foreach (MetadataFieldCategoryStructure fcStructure in structure.FieldCategories)
            {
                //Internal category is not controlled.
                if (fcStructure.FieldCategory.InternalName != "Internal")
                {
                    // Categories named "Internal" are skipped above, so their fields are never
                    // reported as missing.
                    foreach (Field field in fcStructure.Fields)
                    {
                        // Only columns with a FieldId count as mapped. The value is compared by
                        // its text before the first dash, so "42", "42-DefaultLanguage" and "42-7"
                        // all count as a mapping of field 42.
                        List<ImportFilesColumnsViewModel> columnsMapped = inputModel.Columns.Where(c => c.FieldId != null).ToList();

                        // Example: a mandatory field with Id 42 and posted columns "42-7" and "57"
                        // gives no entry, because "42" matches. This check does not look for an
                        // existing entry before adding, unlike the two checks below.
                        if (field.IsMandatory && !associationControl && columnsMapped.All(c => c.FieldId.Split('-').FirstOrDefault() != field.Id.ToString()))
                        {
                            fieldMissing.Add(new FieldMissingModel { Field = field });
                        }
                        // A main-label field that is also mandatory was already added by the check
                        // above, so the final condition stops it from being listed twice.
                        if (field.IsMainLabel && !associationControl && columnsMapped.All(c => c.FieldId.Split('-').FirstOrDefault() != field.Id.ToString()) && fieldMissing.All(f => f.Field.Id.Value != field.Id.Value))
                        {
                            fieldMissing.Add(new FieldMissingModel { Field = field });
                        }
                        // In association mode only composite-key fields are checked. Complement
                        // carries the metadata type label so that the caller can tell which type
                        // the missing field belongs to.
                        if (field.IsPartOfCompositeKey & associationControl && columnsMapped.All(c => c.FieldId.Split('-').FirstOrDefault() != field.Id.ToString()) && fieldMissing.All(f => f.Field.Id.Value != field.Id.Value))
                        {
                            fieldMissing.Add(new FieldMissingModel { Field = field, Complement = structure.MetadataType.GetLabel() });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the posted form into FileParsingSettings. The separator comes from the form,
        /// the string delimiter is fixed, and the column mapping is filled in only when automatic
        /// mapping is off.
        /// </summary>
        protected FileParsingSettings GenerateFileParsing(IImportFilesViewModel inputModel, bool importFile, bool autoMapping)
        {
            // Quoted values in the file are always read with the double quote as their delimiter.
            char delimiter = '"';
            char separator;
            // With "Other", the separator typed by the user is converted by
            // Convert.ToChar(string). That call throws unless the text is exactly one character,
            // and it throws on null.
            if (inputModel.SeparatorSelected == "Other")
            {
                separator = Convert.ToChar(inputModel.OtherSeparator);
            }
            else
            {
                // Any other choice is looked up by key in the CsvSeparators table. First throws
                // InvalidOperationException when the key is not present.
                separator = CsvSeparators.Separator.First(pair => pair.Key == inputModel.SeparatorSelected).Value;
            }

            FileParsingSettings fileParsingSettings = new FileParsingSettings(inputModel.ColumnHeader, separator, delimiter, importFile, autoMapping, inputModel.CreateParentMetadataOption, inputModel.MetadataTypeAncestrySelected);

            foreach (ImportAssociationElementViewModel element in inputModel.AssociationElements)
            {
                // Each association element's ancestry string, for example "12-5-3", becomes the
                // list [12, 5, 3] stored under that element's id. A part that is not numeric makes
                // Convert.ToInt64 throw.
                fileParsingSettings.AssociationElementAncestries.Add(element.Element.Id.GetValueOrThrow(), element.Ancestry.Split('-').Select(s => Convert.ToInt64(s)).ToList());
            }

            // When automatic mapping is on, Mapping is not set here and keeps whatever
            // FileParsingSettings gives it.
            if (autoMapping == false)
            {
                fileParsingSettings.Mapping = GenerateColumnMapping(inputModel.Columns, inputModel.LanguageId);
            }

            return fileParsingSettings;
        }

        /// <summary>
        /// Maps each column index to the field value string chosen for it, and leaves out columns
        /// that have no field. Example: columns {0:"42"}, {1:null}, {2:"57-DefaultLanguage"} give
        /// {0:"42", 2:"57-DefaultLanguage"}.
        /// </summary>
        public virtual Dictionary<int, string> GenerateColumnMapping(List<ImportFilesColumnsViewModel> columns, long? importLanguage)
        {
            Dictionary<int, string> mapping = new Dictionary<int, string>();

            foreach (var line in columns)
            {
                if (line.FieldId != null)
                {
                    // Dictionary.Add throws ArgumentException if two posted columns share the same
                    // ColumnsIndex.
                    mapping.Add(line.ColumnsIndex, line.FieldId);
                }
            }

            return mapping;
        }

        /// <summary>
        /// Lists mappable fields for a metadata import, one ancestry type at a time. The imported
        /// type offers its visible fields, while each other type in the ancestry offers only its
        /// key fields, plus its mandatory fields when parents may be created. ParentChild
        /// association fields are appended where the block at the end of the loop allows.
        /// </summary>
        private void LoadFieldsForMetadataImport(long? importedMetadataTypeId, string metadataTypeAncestry, bool createParentOption, List<FieldImportCsvSelectListItem> fieldChoices, List<long> allRolesOfUser)
        {
            // This is a deferred query, so the Last() and ToList() calls below parse the string
            // again. The order matters:
            // LoadMandatoryFieldFromAssociationForMetadataImportWithAncestry treats the id after a
            // given id as its parent.
            IEnumerable<long> ancestryIds = metadataTypeAncestry.Split('-').Select(id => Convert.ToInt64(id));
            string themeMainColor = ApplicationSettingService.GetSettingValue("UICustomization_ThemeMainColor");

            foreach (long metadataTypeId in ancestryIds)
            {
                MetadataType metadataType = MetadataTypeService.GetById(metadataTypeId);
                // A type without its own color falls back to the theme color read from application
                // settings.
                string typeColor = metadataType.Color ?? themeMainColor;
                string iconPath = MetadataTypePictureService.GetPictureFor(metadataType, true);

                // The structure is restricted to visible fields and categories and evaluated
                // against the user's roles. Its MetadataRights decide which categories the loop
                // below may offer.
                MetadataStructure metadataStructure = this.MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.VisibleOnly, CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.VisibleOnly), allRolesOfUser, true);
                string prefix = metadataType.GetLabel() + "->";

                // Add the main label field
                Field mainLabel = metadataStructure.FindDomainField();
                // The main label is listed first for every type in the ancestry. Its mandatory
                // flag is passed as false, where the other entries pass IsMandatory.
                fieldChoices.Add(new FieldImportCsvSelectListItem(prefix + mainLabel.GetLabel(), mainLabel.Id.ToString(), false, iconPath, typeColor));

                //load Fields
                foreach (MetadataFieldCategoryStructure fcStructure in metadataStructure.FieldCategories.Where(fc => fc.FieldCategory.IsVisible || fc.FieldCategory.InternalName == "Internal"))
                {

                    // The Internal category is let through both the visibility filter above and
                    // this edit-right check.
                    if (fcStructure.MetadataRights.AllowEdition || fcStructure.FieldCategory.InternalName == "Internal")
                    {
                        IEnumerable<Field> fields = fcStructure.Fields.Where(f => f.IsVisible);

                        // For a type other than the imported one, only fields that identify or are
                        // needed to create it are offered. Example: an ancestor's mandatory
                        // non-key field appears only when createParentOption is true, and its key
                        // fields always appear.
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
                            // Parent reference fields and the DomainId field are never offered as
                            // import columns.
                            if (!field.DataType.IsParentReferenceField() && !(field.InternalName == "DomainId"))
                            {
                                // Fields that need extended edition are listed only when that
                                // right is granted on the category.
                                if (!field.RequireExtendedEdition || fcStructure.MetadataRights.AllowExtendedEdition)
                                {
                                    fieldChoices.Add(new FieldImportCsvSelectListItem(prefix + field.GetLabel(), field.Id.ToString() ?? "", field.IsMandatory, iconPath, typeColor));
                                }
                            }
                        }
                    }
                }

                // Add mandatory fields for each parents
                if (!(importedMetadataTypeId.ToString() != metadataTypeAncestry && metadataTypeId != ancestryIds.Last() && createParentOption))
                {
                    // Together with the outer condition, this skips the association step for a
                    // single-type ancestry. It also skips the step for any type that is not the
                    // imported one, unless parents may be created and the type is not the last in
                    // the ancestry.
                    if (importedMetadataTypeId.ToString() == metadataTypeAncestry || metadataTypeId != importedMetadataTypeId)
                    {
                        // Skipping here leaves the list as it is for this type and moves on to the
                        // next id.
                        continue;
                    }
                }

                // Example with ancestry "12-5-3" and imported type 12: without createParentOption,
                // only type 12 loads the 5→12 ParentChild fields. With the option set, types 12
                // and 5 both load, and type 3 is skipped as the last id.
                LoadMandatoryFieldFromAssociationForMetadataImportWithAncestry(ancestryIds.ToList(), metadataTypeId, ref fieldChoices);

            }
        }

        /// <summary>
        /// Appends the mandatory fields of the ParentChild association between the current type and
        /// the next id in the list, which is taken as its parent. A type at the end of the list has
        /// no parent, so nothing is added for it.
        /// </summary>
        private void LoadMandatoryFieldFromAssociationForMetadataImportWithAncestry(List<long> metadataTypeIds, long currentMetadataTypeId, ref List<FieldImportCsvSelectListItem> fields)
        {
            int index = metadataTypeIds.IndexOf(currentMetadataTypeId);
            // The current id must exist and must not be last. IndexOf returns -1 when the id is
            // absent, which would make index + 1 point at the first id instead.
            if (index + 1 < metadataTypeIds.Count)
            {
                long parentMetadataTypeId = metadataTypeIds[index + 1];
                MetadataType parentMetadataType = this.MetadataTypeService.GetById(parentMetadataTypeId);
                MetadataType metadataType = this.MetadataTypeService.GetById(currentMetadataTypeId);
                AssociationLinkType associationLinkType = this.AssociationLinkTypeService.GetByName("ParentChild");
                AssociationDefinition associationDefinition = this.AssociationDefinitionSearchService.FindAssociationDefinitionByMetadataTypesAndLinkType(parentMetadataType, metadataType, associationLinkType);

                AssociationDefinitionStructure associationDefinitionStructure = this.AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.VisibleOnly, CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.VisibleOnly));
                // The association's own label prefixes each entry, which sets these columns apart
                // from the metadata fields of the same types.
                string prefix = associationDefinition.GetLabel() + "->";

                foreach (var fc in associationDefinitionStructure.FieldCategories)
                {
                    // Only mandatory association fields are offered. They use the four-argument
                    // constructor and so carry no icon path or type color.
                    IEnumerable<FieldImportCsvSelectListItem> men = fc.Fields.Where(f => f.IsMandatory).Select(f => new FieldImportCsvSelectListItem(prefix + f.GetLabel(), f.Id.ToString(), true, true));
                    if (men.Any())
                    {
                        fields.AddRange(men);
                    }
                }
            }
        }

        /// <summary>
        /// This method loads the identification and translation columns of the metadata types of the ancestry in the select list Mapping
        /// </summary>
        private void LoadFieldsForMetadataTranslationsImport(long? importedMetadataTypeId, string metadataTypeAncestry, List<FieldImportCsvSelectListItem> fieldChoices, List<long> allRolesOfUser)
        {
            // Same ancestry convention as the metadata import. Here each type offers
            // identification columns, and only the imported type also offers translation columns.
            IEnumerable<long> ancestryIds = metadataTypeAncestry.Split('-').Select(id => Convert.ToInt64(id));
            string themeMainColor = this.ApplicationSettingService.GetSettingValue("UICustomization_ThemeMainColor");

            foreach (long metadataTypeId in ancestryIds)
            {
                var isImportedMetadataType = metadataTypeId == importedMetadataTypeId;
                MetadataType metadataType = this.MetadataTypeService.GetById(metadataTypeId);
                MetadataStructure structure = this.MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.VisibleOnly, CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.VisibleOnly), allRolesOfUser, true);
                string typeColor = metadataType.Color ?? themeMainColor;
                string iconPath = this.MetadataTypePictureService.GetPictureFor(metadataType, true);
                string prefix = $"{metadataType.GetLabel()}->";
                // Both suffix labels are translated UI texts. They are appended in parentheses to
                // tell the two kinds of column apart.
                string identity = this.UITranslationProvider.GetLabel("Generic.Import", "identification");
                string translation = this.UITranslationProvider.GetLabel("Generic.Import", "translation");

                // Add the default language column for main label
                Field mainLabel = structure.FindDomainField();
                // The main label's value is suffixed with "-DefaultLanguage". StructureControl
                // still matches it by the id before the dash.
                fieldChoices.Add(new FieldImportCsvSelectListItem($"{prefix}{mainLabel.GetLabel()} ({identity})", $"{mainLabel.Id}-DefaultLanguage", false, iconPath, typeColor));

                // Add the identification and translations columns for other fields
                foreach (MetadataFieldCategoryStructure fcStructure in structure.FieldCategories.Where(fc => fc.FieldCategory.IsVisible))
                {
                    // This mode checks read rights rather than edit rights, and does not include
                    // the Internal category.
                    if (fcStructure.MetadataRights.AllowRead)
                    {
                        IEnumerable<Field> fields = fcStructure.Fields;
                        // Types other than the imported one contribute only their composite-key
                        // fields, which identify the rows being translated.
                        if (!isImportedMetadataType)
                        {
                            fields = fcStructure.Fields.Where(f => f.IsPartOfCompositeKey);
                        }
                        foreach (Field field in fields)
                        {
                            if (!field.DataType.IsParentReferenceField())
                            {
                                // Key fields become identification columns "{id}-DefaultLanguage",
                                // and their mandatory flag comes from the field.
                                if (field.IsPartOfCompositeKey)
                                {
                                    var toAdd = new FieldImportCsvSelectListItem($"{prefix}{field.GetLabel()} ({identity})", $"{field.Id}-DefaultLanguage", field.IsMandatory, iconPath, typeColor);
                                    fieldChoices.Add(toAdd);
                                }
                                // Example: key field 42 on the imported type that is translatable
                                // and translated yields both "42-DefaultLanguage" and
                                // "42-Translation".
                                if (isImportedMetadataType && field.IsDataTypeTranslatable() && field.IsTranslated)
                                {
                                    if (!field.RequireExtendedEdition || fcStructure.MetadataRights.AllowExtendedEdition)
                                    {
                                        var toAdd = new FieldImportCsvSelectListItem($"{prefix}{field.GetLabel()} ({translation})", $"{field.Id}-Translation", field.IsMandatory, iconPath, typeColor);
                                        fieldChoices.Add(toAdd);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Lists columns for an association import: first the association's own fields, then for
        /// each element the main label and composite-key fields of every type in that element's
        /// ancestry. These values carry the element definition id so a column is tied to one end of
        /// the link.
        /// </summary>
        private void LoadFieldsForAssociationImport(long associationDefinitionId, List<FieldImportCsvSelectListItem> fields, Dictionary<long, string>? associationAncestries, List<long> allRolesOfUser)
        {
            //Actual association
            AssociationDefinition associationDefinition = this.AssociationDefinitionService.GetById(associationDefinitionId);
            AssociationDefinitionStructure associationDefinitionStructure = this.AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.VisibleOnly, CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.VisibleOnly));

            foreach (var fc in associationDefinitionStructure.FieldCategories)
            {
                // Every association field is offered, mandatory or not, under a translated common
                // prefix, and its value is the bare field id.
                IEnumerable<FieldImportCsvSelectListItem> men = fc.Fields.Select(f => new FieldImportCsvSelectListItem($"{this.UITranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "dataSpyAssociation")}->{f.GetLabel()}", f.Id.ToString(), f.IsMandatory, true));
                fields.AddRange(men);
            }

            //associations definitions
            int associationIndex = 0;
            string themeMainColor = this.ApplicationSettingService.GetSettingValue("UICustomization_ThemeMainColor");
            foreach (KeyValuePair<long, string> elementAncestry in associationAncestries)
            {
                AssociationElementDefinition elementDefinition = associationDefinitionStructure.ElementDefinitions.SingleOrDefault(e => e.Id == elementAncestry.Key);
                // For a Neutral link type, the prefix gets "_0", "_1" and so on, counted by the
                // element's position in associationAncestries, so that elements with the same
                // termination label still get different labels.
                bool isNeutral = associationDefinition.AssociationLinkType.InternalName == "Neutral";
                string neutralIndex = isNeutral ? $"_{associationIndex}" : string.Empty;

                // The ancestry string is reversed before loading, so "12-5-3" lists types 3, 5 and
                // 12 in that order.
                List<MetadataType> ancestry = elementAncestry.Value.Split('-').Reverse().Select(s => this.MetadataTypeService.GetById(Convert.ToInt64(s))).ToList();

                foreach (MetadataType ancestor in ancestry)
                {
                    string typeColor = ancestor.Color ?? themeMainColor;
                    string iconPath = this.MetadataTypePictureService.GetPictureFor(ancestor, true);

                    MetadataStructure structure = this.MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(ancestor, true, CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.VisibleOnly, CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.VisibleOnly), allRolesOfUser, true);
                    string prefix = $"{ancestor.GetLabel()}->{elementDefinition.AssociationLinkTermination.GetLabel()}{neutralIndex}->";

                    // Add the main label field
                    Field mainLabel = structure.FindDomainField();
                    // The value "{fieldId}-{elementDefinitionId}", for example "42-7", tells the
                    // importer which element of the association the column fills.
                    fields.Add(new FieldImportCsvSelectListItem(prefix + mainLabel.GetLabel(), $"{mainLabel.Id}-{elementDefinition.Id}", false, iconPath, typeColor));

                    //load Fields
                    foreach (MetadataFieldCategoryStructure fcStructure in structure.FieldCategories.Where(fc => fc.FieldCategory.IsVisible))
                    {
                        // Edit rights on the category are needed here. Extended-edition fields
                        // also need that right, checked below.
                        if (fcStructure.MetadataRights.AllowEdition)
                        {
                            IEnumerable<Field> men = fcStructure.Fields.Where(f => f.IsPartOfCompositeKey);
                            foreach (Field field in men)
                            {
                                if (!field.DataType.IsParentReferenceField())
                                {
                                    if (!field.RequireExtendedEdition || fcStructure.MetadataRights.AllowExtendedEdition)
                                    {
                                        // Every field reaching this point passed the composite-key
                                        // filter, so the mandatory flag is always true.
                                        FieldImportCsvSelectListItem item = new FieldImportCsvSelectListItem(prefix + field.GetLabel(), $"{field.Id}-{elementDefinition.Id}", field.IsMandatory || field.IsPartOfCompositeKey, iconPath, typeColor);
                                        fields.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
                // The counter advances once per element, not once per ancestor type, so all types
                // of one element share one index suffix.
                associationIndex++;
            }
        }

        /// <summary>
        /// This method choose the right datas structure to display
        /// and create an object list
        /// </summary>
        [HttpGet]
        public IActionResult GetPossibilityColumns(bool dataQuality, long? metadataTypeId, long? associationDefinitionId, string metadataTypeAncestry, bool createParentOption, Dictionary<long, string>? associationAncestries, bool isTranslationsImport)
        {
            // Returns as JSON the column choices for the requested import. The first branch whose
            // flags match decides which loader fills the list, and an empty list is returned when
            // none matches.
            List<FieldImportCsvSelectListItem>? fields = new List<FieldImportCsvSelectListItem>();

            // Role ids of all the user's role and domain assignments, passed to every loader so
            // that structures are filtered by rights. The message is used when a role has no id.
            List<long> allRolesOfUser = this.ActiveUserRightsProvider.GetNavigationRights().AllUserRoleAndDomains.Select(urd => urd.RoleId.GetValueOrThrow($"Impossible to retrieve the ID for role with ID : {urd.Role.InternalName}")).ToList();

            // For translations, only a plain metadata import, with no association and no data
            // quality, produces columns.
            if (isTranslationsImport)
            {
                if (metadataTypeId.HasValue && !associationDefinitionId.HasValue && !dataQuality)
                {
                    // Without an explicit ancestry, the imported type alone forms it.
                    metadataTypeAncestry = metadataTypeAncestry ?? metadataTypeId.ToString();
                    LoadFieldsForMetadataTranslationsImport(metadataTypeId, metadataTypeAncestry, fields, allRolesOfUser);
                }
            }
            else
            {
                if (metadataTypeId.HasValue && !associationDefinitionId.HasValue && !dataQuality)
                {
                    metadataTypeAncestry = metadataTypeAncestry ?? metadataTypeId.ToString();
                    LoadFieldsForMetadataImport(metadataTypeId, metadataTypeAncestry, createParentOption, fields, allRolesOfUser);
                }
                else if (dataQuality && !associationDefinitionId.HasValue)
                {
                    metadataTypeAncestry = metadataTypeAncestry ?? metadataTypeId.ToString();
                    LoadFieldsForDataQualityImport(metadataTypeId!.Value, fields, metadataTypeAncestry, allRolesOfUser);
                }
                else if (associationDefinitionId.HasValue)
                {
                    this.LoadFieldsForAssociationImport(associationDefinitionId.Value, fields, associationAncestries, allRolesOfUser);
                }
            }

            return Json(fields);
        }

        /// <summary>
        /// This method load the structure of a data quality
        /// </summary>
        private void LoadFieldsForDataQualityImport(long metadataTypeId, List<FieldImportCsvSelectListItem> fields, string metadataTypeAncestry, List<long> allRolesOfUser)
        {
            // The ancestry decides which types are listed for an element whose type belongs to it.
            IEnumerable<long> serializedAncestry = metadataTypeAncestry.Split('-').Select(id => Convert.ToInt64(id));
            MetadataType metadataType = MetadataTypeService.GetById(metadataTypeId);

            //Dataqualities
            AssociationDefinition associationDefinition = AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType).First();
            AssociationDefinitionStructure associationDefinitionStructure = this.AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.VisibleOnly, CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.VisibleOnly));

            foreach (var fc in associationDefinitionStructure.FieldCategories)
            {
                // Association fields are listed with their bare id as value and their own
                // mandatory flag.
                IEnumerable<FieldImportCsvSelectListItem> men = fc.Fields
                    .Select(f => new FieldImportCsvSelectListItem($"{this.UITranslationProvider.GetLabel("UI.Administration.MetadataTypeAction", "dataSpyAssociation")}->{f.GetLabel()}", f.Id.Value.ToString(), f.IsMandatory, true))
                    .Where(f => f != null);

                fields.AddRange(men);
            }

            int associationsCount = associationDefinition.ElementDefinitions.Count();
            string themeMainColor = this.ApplicationSettingService.GetSettingValue("UICustomization_ThemeMainColor");

            for (int i = 0; i < associationsCount; i++)
            {
                AssociationElementDefinition elementDefinition = associationDefinition.ElementDefinitions.ElementAt(i);
                List<long> metadataTypeIds = new List<long>();

                // Example with ancestry "12-5": an element on type 5 lists types 12 and 5, and an
                // element on type 9 lists only type 9. In both cases the values carry that
                // element's id.
                if (serializedAncestry.Contains(elementDefinition.MetadataTypeId.Value))
                {
                    metadataTypeIds = serializedAncestry.ToList();
                }
                else
                {
                    metadataTypeIds.Add(elementDefinition.MetadataTypeId.Value);
                }

                foreach (var mtId in metadataTypeIds)
                {
                    // The reassigned metadataType is captured by the lambda below. That is only
                    // consistent because AddRange enumerates the query before the loop moves to
                    // the next type.
                    metadataType = MetadataTypeService.GetById(mtId);

                    string typeColor = metadataType.Color ?? themeMainColor;
                    string iconPath = this.MetadataTypePictureService.GetPictureFor(metadataType, true);

                    // Add the main label field
                    MetadataStructure metadataStructure = this.MetadataStructureWithRightsService.GetMetadataStructureForRights(new MetadataStructureParameters(metadataType, true, CalreVik.BLL.Core.Criteria.Meta.FieldVisibilityFilter.VisibleOnly, CalreVik.BLL.Core.Criteria.Meta.CategoryVisibilityFilter.VisibleOnly), allRolesOfUser, true);
                    Field mainlabel = metadataStructure.FindDomainField();
                    fields.Add(new FieldImportCsvSelectListItem($"{metadataType.GetLabel()}->{mainlabel.GetLabel()}", $"{mainlabel.Id}-{elementDefinition.Id}", false, iconPath, typeColor));

                    // Add the composite key fields
                    foreach (MetadataFieldCategoryStructure fcStructure in metadataStructure.FieldCategories)
                    {
                        // Unlike the other loaders, categories are not filtered by visibility
                        // here, and read rights are enough.
                        if (fcStructure.MetadataRights.AllowRead)
                        {
                            IEnumerable<FieldImportCsvSelectListItem> men = fcStructure.Fields.Where(f => f.IsPartOfCompositeKey).Select(f =>
                            {

                                string prefix = $"{metadataType.GetLabel()}->{f.GetLabel()}";

                                return new FieldImportCsvSelectListItem(
                                    prefix,
                                    $"{f.Id.Value.ToString()}-{elementDefinition.Id}",
                                    f.IsMandatory,
                                    iconPath,
                                    typeColor);
                            })
                            .Where(f => f != null);

                            fields.AddRange(men);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the read status back to the caller. On Error it first reloads the view model and
        /// appends every warning and error text to Message, one after another with no separator.
        /// </summary>
        public ImportStatusEnum AnalyseReadFileResult(ImportReadFileResult result, IImportFilesViewModel inputModel)
        {
            if (result.Status == ImportStatusEnum.Error)
            {
                //The model is reloaded after an error
                ImportCsvModelService.LoadModel(inputModel, inputModel.CsvImportType, false, true);

                //Gestions des error
                foreach (var msg in result.Messages.GetMessages().Where(m => m.IsWarningOrError))
                {
                    inputModel.Message += msg.Message;
                }
            }
            return result.Status;
        }

        #region Generate Job

        /// <summary>
        /// Generate a schedule for the csv import
        /// </summary>
        /// <returns>id of the saved schedule</returns>
        protected long? GenerateScheduleForImportCsvManual(ScheduleTechnology technology, string alias, long activeUserId, long activeDomainId)
        {
            ScheduleFrequency frequency = this.ScheduleFrequencyService.GetByName("Immediate");

            SchedulesEntry entity = new SchedulesEntry
            {
                ScheduleFrequencyId = frequency.Id,
                UserId = activeUserId,
                ScheduleTechnologyId = technology.Id,
                DomainId = activeDomainId,
                Alias = alias,
                SelectedDays = new List<DayOfWeek>(),
                Priority = 5
            };

            var managementResult = this.SchedulesManagementService.Save(entity);

            return managementResult.Id;
        }

        /// <summary>
        /// Stores the parsing and mapping choices as schedule settings. Keys are resolved in the
        /// setting category named after the technology, and which keys are written depends on that
        /// technology's internal name.
        /// </summary>
        protected void GenerateScheduleSettingsForImportCsvManual(FileParsingSettings fileParsingSettings, ScheduleTechnology technology, long scheduleId, long languageId, long? metadataTypeId, long? associationDefinitionId)
        {
            SettingCategory category = this.SettingCategoryService.GetByName(technology.InternalName);

            // The separator character is looked up in the CsvSeparators table and stored under its
            // key. When it is not found, the default pair has an empty key, and the raw character
            // is stored instead; for example "|" is written as "|".
            var representationCsvSeparator = CsvSeparators.Separator.FirstOrDefault(pair => pair.Value == Convert.ToChar(fileParsingSettings.Separator.ToString()));
            string separator = representationCsvSeparator.Key;
            if (string.IsNullOrEmpty(representationCsvSeparator.Key))
            {
                separator = fileParsingSettings.Separator.ToString();
            }

            // Mapping becomes a list of {ColumnsIndex, FieldId} objects, serialized to JSON for
            // the MappingColumn setting.
            IEnumerable<ImportFilesColumns> importFilesColumns = fileParsingSettings.Mapping.Select(kv => new ImportFilesColumns { ColumnsIndex = kv.Key, FieldId = kv.Value });

            // These seven settings are written for every technology. A null metadataTypeId becomes
            // an empty string through ToString, not null.
            List<ScheduleSettingsEntry> settings = new List<ScheduleSettingsEntry>
            {
                this.GenerateScheduleSetting(scheduleId, category, "AutoMappingColumn", fileParsingSettings.AutoMapping.ToString()),
                this.GenerateScheduleSetting(scheduleId, category, "HeaderColumn", fileParsingSettings.FirstLineIsHeader.ToString()),
                this.GenerateScheduleSetting(scheduleId, category, "SeparatorColumn", separator),
                this.GenerateScheduleSetting(scheduleId, category, "Delimiter", fileParsingSettings.StringDelimiter.ToString()),
                this.GenerateScheduleSetting(scheduleId, category, "MetadataType", metadataTypeId.ToString()),
                this.GenerateScheduleSetting(scheduleId, category, "Language", languageId.ToString()),
                this.GenerateScheduleSetting(scheduleId, category, "MappingColumn", JsonConvert.SerializeObject(importFilesColumns))
            };

            // Metadata, translation and data quality imports also store the ancestry chosen in the
            // form.
            if (technology.InternalName == "Csv_Metadata" || technology.InternalName == "Csv_MetadataTranslations" || technology.InternalName == "Csv_DataQuality")
            {
                settings.Add(this.GenerateScheduleSetting(scheduleId, category, "MetadataTypeAncestry", fileParsingSettings.MetadataTypeAncestrySelected));
            }

            // Only Csv_Metadata adds CreateParentOption, and translations add nothing further.
            // Every other technology, data quality included, stores AssociationDefinition.
            if (technology.InternalName == "Csv_Metadata" || technology.InternalName == "Csv_MetadataTranslations")
            {
                if (technology.InternalName == "Csv_Metadata")
                {
                    settings.Add(this.GenerateScheduleSetting(scheduleId, category, "CreateParentOption", fileParsingSettings.CreateParentMetadataOption.ToString()));
                }
            }
            else
            {
                if (technology.InternalName == "Csv_Association")
                {
                    // Element ancestries are stored as JSON keyed by element id, in the shape
                    // GenerateFileParsing builds them.
                    settings.Add(this.GenerateScheduleSetting(scheduleId, category, "AssociationDefinitionAncestries", JsonConvert.SerializeObject(fileParsingSettings.AssociationElementAncestries)));
                }
                settings.Add(this.GenerateScheduleSetting(scheduleId, category, "AssociationDefinition", associationDefinitionId.ToString()));
            }

            // Each setting is saved on its own, in list order.
            foreach (ScheduleSettingsEntry entry in settings)
            {
                this.ScheduleSettingsManagementService.Save(entry);
            }
        }

        /// <summary>
        /// Resolves the definition for the key in the category and builds the entry. A null value
        /// falls back to the definition's default, and a missing definition is logged and then
        /// thrown as an exception.
        /// </summary>
        private ScheduleSettingsEntry GenerateScheduleSetting(long scheduleId, SettingCategory settingCategory, string settingKey, string value)
        {
            if (settingCategory.Id.HasValue)
            {
                var settingDefinition = this.SettingDefinitionService.GetByCategoryAndSettingKey(settingCategory.Id.Value, settingKey);

                if (settingDefinition is null)
                {
                    var errorMessage = $"Setting definition {settingKey} is missing";
                    Logger.Error(errorMessage);
                    throw new Exception(errorMessage);
                }

                return new ScheduleSettingsEntry
                {
                    SettingDefinitionId = settingDefinition.Id.Value,
                    SettingValue = value ?? settingDefinition.DefaultValue,
                    ScheduleId = scheduleId,
                };
            }
            // A category without an id yields no entry.
            return null;
        }


        #endregion
    }

}
