/*
 * Builds the display rows for one schedule's stored settings by filling the inherited Settings
 * list with one SettingItemModel per setting. Load fetches the settings and picks a path. The
 * generic path copies each value and masks ProtectedString values. The CSV path does the same
 * masking, then rewrites known setting keys into readable labels in StringValue, or into
 * structured lists placed in JsonDeserialise. The rendering helpers resolve ids found in the
 * stored strings through the metadata type, field, language, association and translation services,
 * which the constructor takes from the global container.
 */
using Autofac;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using SettingItemModel = CalreVik.Front.BLL.Schedule.Settings.SettingItemModel;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Framework.DependencyInjection;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Newtonsoft.Json;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using System.Text.RegularExpressions;

namespace CalreVik.Front.UI.Areas.Common.Models.Schedule
{
    /// <summary>
    /// Apart from the inherited Settings list it keeps only service references, so calling Load
    /// again rebuilds the rows for another schedule.
    /// </summary>
    public class ScheduleSettingsListModel : SettingsListModel
    {
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly ILanguageService _languageService;
        private readonly IUITranslationProvider _translationProvider;
        private readonly IFieldService _fieldService;
        private readonly IAssociationElementDefinitionService _associaltionElementDefinitionService;
        private readonly IAssociationDefinitionService _associaltionDefinitionService;
        private IScheduleSettingService _scheduleSettingService;

        /// <summary>
        /// Every service is resolved from DependencyLocator.Container rather than passed in, so the
        /// class keeps a parameterless constructor. The container must already hold registrations
        /// for all seven services when an instance is created, or Autofac's Resolve throws.
        /// </summary>
        public ScheduleSettingsListModel()
        {
            _metadataTypeService = DependencyLocator.Container.Resolve<IMetadataTypeService>();
            _languageService = DependencyLocator.Container.Resolve<ILanguageService>();
            _translationProvider = DependencyLocator.Container.Resolve<IUITranslationProvider>();
            _fieldService = DependencyLocator.Container.Resolve<IFieldService>();
            _associaltionElementDefinitionService = DependencyLocator.Container.Resolve<IAssociationElementDefinitionService>();
            _associaltionDefinitionService = DependencyLocator.Container.Resolve<IAssociationDefinitionService>();
            _scheduleSettingService = DependencyLocator.Container.Resolve<IScheduleSettingService>();
        }

        /// <summary>
        /// Method use to load list and json setting for schedule
        /// </summary>
        /// <param name="scheduleId">Id schedule.</param> 
        /// <param name="scheduleTechnology">Technologie schedule. Used for rend parameter to csv</param> 
        public void Load(long scheduleId, ScheduleTechnology scheduleTechnology = null)
        {
            // A fresh list on each call keeps a second Load from appending to rows left over from
            // an earlier schedule.
            Settings = new List<SettingItemModel>();

            // The settings are materialized with ToList because both rendering paths take a List,
            // and each path walks it once in the order the service returned.
            List<ScheduleSetting> scheduleSettings = _scheduleSettingService.GetByScheduleWithoutDynamicParams(scheduleId).ToList();

            // The CSV path is taken only when a technology is supplied and its category name is
            // exactly "Csv" (an ordinal, case-sensitive comparison). A null technology, the
            // default, goes to the generic path.
            if (scheduleTechnology != null && scheduleTechnology.CategoryInternalName == "Csv")
            {
                GenerateScheduleSettingConnectivityCSV(scheduleSettings, scheduleTechnology);
            }
            else
            {
                GenerateScheduleSettingOther(scheduleSettings);
            }
        }


        /// <summary>
        /// Method used to load for all technology
        /// </summary>
        /// <param name="scheduleSettings">Settings of the schedule.</param> 
        private void GenerateScheduleSettingOther(List<ScheduleSetting> scheduleSettings)
        {
            // No key-specific rendering happens here, so ids, booleans and JSON values appear
            // exactly as stored, apart from the masking.
            foreach (var scheduleSetting in scheduleSettings)
            {
                var settingModel = new SettingItemModel();
                settingModel.Load(scheduleSetting, settingDefinition: null);
                // The setting's SettingDefinition and its DataType are dereferenced without a
                // check, so both must be loaded with the setting.
                if (scheduleSetting.SettingDefinition.DataType.InternalName == "ProtectedString")
                {
                    // The stored text is overwritten with asterisks, so the secret itself is not
                    // carried into the display model.
                    settingModel.StringValue = Regex.Replace(settingModel.StringValue, "(.*)*", "*");
                }
                Settings.Add(settingModel);
            }
        }

        /// <summary>
        /// Method permettant de charger le text of the setting
        /// </summary>
        /// <param name="scheduleSettings">Settings of the schedule.</param> 
        /// <param name="scheduleTechnology">Technologie schedule.</param> 
        private void GenerateScheduleSettingConnectivityCSV(List<ScheduleSetting> scheduleSettings, ScheduleTechnology scheduleTechnology)
        {
            // Each setting is loaded, masked if protected, then rewritten according to its
            // SettingKey before being added. The rows therefore keep the service's order.
            foreach (var scheduleSetting in scheduleSettings)
            {
                var settingModel = new SettingItemModel();
                settingModel.Load(scheduleSetting, settingDefinition: null);
                // A ProtectedString setting is masked as in the generic path.
                if (scheduleSetting.SettingDefinition.DataType.InternalName == "ProtectedString" && settingModel.StringValue != null)
                {
                    settingModel.StringValue = Regex.Replace(settingModel.StringValue, "(.*)*", "*");
                }
                // Keys not listed fall to default and keep their loaded value. Rendering runs
                // after masking, so a renderer given a protected setting works on the asterisks.
                switch (scheduleSetting.SettingDefinition.SettingKey)
                {
                    case "MappingColumn":
                        MappingColumns(settingModel, scheduleTechnology);
                        break;
                    case "MetadataType":
                        MetadataTypeRendering(settingModel);
                        break;
                    case "MetadataTypeAncestry":
                        MetadataTypeAncestryRendering(settingModel);
                        break;
                    case "Language":
                        LanguageRendering(settingModel);
                        break;
                    case "HeaderColumn":
                    // These three keys all store a boolean as text and share the yes/no rendering.
                    case "AutoMappingColumn":
                    case "CreateParentOption":
                        BooleanRendering(settingModel);
                        break;
                    case "SeparatorColumn":
                        Separator(settingModel);
                        break;
                    case "AssociationDefinitionAncestries":
                        AssociationDefinitionAncestries(settingModel);
                        break;
                    case "AssociationDefinition":
                        AssociationDefinition(settingModel);
                        break;
                    default:

                        break;
                }
                Settings.Add(settingModel);
            }
        }

        /// <summary>
        /// Method used to mapping columns in Json formate.
        /// </summary>
        /// <param name="settingModel"></param>
        /// <param name="scheduleTechnology"></param>
        private void MappingColumns(SettingItemModel settingModel, ScheduleTechnology scheduleTechnology)
        {
            // StringValue must hold a JSON array of ImportFilesColumns. StringValue itself stays
            // as the raw JSON, and the readable labels go only to JsonDeserialise.
            var mappingColumnsJson = JsonConvert.DeserializeObject(settingModel.StringValue, typeof(List<ImportFilesColumns>));
            // Entries with a null FieldId are columns mapped to no field and are dropped, so only
            // mapped columns get a row.
            var importFilesColumns = ((List<ImportFilesColumns>)mappingColumnsJson).Where(columnMapping => columnMapping.FieldId != null);
            List<ScheduleSettingMappingColumnModels> scheduleSettingColumnModels = new List<ScheduleSettingMappingColumnModels>();
            foreach (var importFilesColumn in importFilesColumns)
            {
                ScheduleSettingMappingColumnModels scheduleSettingMappingColumn = null;
                // The technology name picks the label format. The data quality and association
                // variants use the association format, the two metadata variants use the metadata
                // format, and every other CSV technology uses the translation format.
                if (scheduleTechnology.InternalName == "Csv_DataQuality_Automatic"
                    || scheduleTechnology.InternalName == "Csv_DataQuality"
                    || scheduleTechnology.InternalName == "Csv_Association_Automatic"
                    || scheduleTechnology.InternalName == "Csv_Association"
                    )
                {
                    scheduleSettingMappingColumn = MappingCsvAssociation(importFilesColumn.FieldId, importFilesColumn.ColumnsIndex);
                }
                else if (scheduleTechnology.InternalName == "Csv_Metadata"
                    || scheduleTechnology.InternalName == "Csv_Metadata_Automatic")
                {
                    scheduleSettingMappingColumn = MappingCsvMetadata(importFilesColumn.FieldId, importFilesColumn.ColumnsIndex);
                }
                else
                {
                    scheduleSettingMappingColumn = MappingCsvTranslation(importFilesColumn.FieldId, importFilesColumn.ColumnsIndex);
                }

                scheduleSettingColumnModels.Add(scheduleSettingMappingColumn);
            }
            settingModel.JsonDeserialise = scheduleSettingColumnModels;
        }

        /// <summary>
        /// FieldId is either a plain field id or "fieldId-elementDefinitionId". For example, "12-7"
        /// loads field 12 and association element definition 7 and yields "FieldLabel (TypeLabel)
        /// (TerminationLabel)". Only the first and last dash-separated parts are read, and the
        /// compound form needs the field to have a MetadataTypeId.
        /// </summary>
        private ScheduleSettingMappingColumnModels MappingCsvAssociation(string fieldIdParameter, int columnsIndex)
        {
            ScheduleSettingMappingColumnModels scheduleSettingColumnModels = new ScheduleSettingMappingColumnModels();
            scheduleSettingColumnModels.ColumnIndex = columnsIndex;
            if (fieldIdParameter.Contains("-"))
            {
                var fieldIdAssociation = fieldIdParameter.Split('-');
                var fieldId = fieldIdAssociation.First();
                var fieldIdAssociationElementDefinitionId = fieldIdAssociation.Last();
                // Each part must be numeric text, otherwise Convert.ToInt64 throws a
                // FormatException.
                Field field = _fieldService.GetById(Convert.ToInt64(fieldId));
                AssociationElementDefinition associationElementDefinition = _associaltionElementDefinitionService.GetById(Convert.ToInt64(fieldIdAssociationElementDefinitionId));
                string associationLinkTermination = associationElementDefinition.AssociationLinkTermination.GetLabel();
                MetadataType metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value);
                scheduleSettingColumnModels.Label = field.GetLabel() + " (" + metadataType.GetLabel() + ") (" + associationLinkTermination + ")";
            }
            else
            {
                var field = _fieldService.GetById(Convert.ToInt64(fieldIdParameter));
                // A plain field without a metadata type gets its bare label with no suffix.
                if (field.MetadataTypeId != null)
                {
                    MetadataType metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value);
                    scheduleSettingColumnModels.Label = field.GetLabel() + " (" + metadataType.GetLabel() + ")";
                }
                else
                {
                    scheduleSettingColumnModels.Label = field.GetLabel();
                }
            }
            return scheduleSettingColumnModels;
        }

        /// <summary>
        /// Only plain field ids are handled. The suffix comes from the field's metadata type first,
        /// then from its association definition, and a field with neither keeps its bare label.
        /// </summary>
        private ScheduleSettingMappingColumnModels MappingCsvMetadata(string fieldId, int columnsIndex)
        {
            ScheduleSettingMappingColumnModels scheduleSettingColumnModels = new ScheduleSettingMappingColumnModels();
            scheduleSettingColumnModels.ColumnIndex = columnsIndex;
            Field field = _fieldService.GetById(Convert.ToInt64(fieldId));
            if (field.MetadataTypeId != null)
            {
                MetadataType metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value);
                scheduleSettingColumnModels.Label = field.GetLabel() + " (" + metadataType.GetLabel() + ")";
            }
            else if (field.AssociationDefinitionId != null)
            {
                var associationDefinition = _associaltionDefinitionService.GetById(field.AssociationDefinitionId.Value);
                scheduleSettingColumnModels.Label = field.GetLabel() + " (" + associationDefinition.GetLabel() + ")";
            }
            else
            {
                scheduleSettingColumnModels.Label = field.GetLabel();
            }
            return scheduleSettingColumnModels;
        }

        /// <summary>
        /// The compound form "fieldId-languageId" marks a language-specific column. For example,
        /// "12-3" gives "FieldLabel (TypeLabel) (LanguageLabel)", while a plain id gives
        /// "FieldLabel (TypeLabel)". Both branches read MetadataTypeId.Value, so the field must
        /// have a metadata type.
        /// </summary>
        private ScheduleSettingMappingColumnModels MappingCsvTranslation(string fieldIdParameter, int columnsIndex)
        {
            ScheduleSettingMappingColumnModels scheduleSettingColumnModels = new ScheduleSettingMappingColumnModels();
            scheduleSettingColumnModels.ColumnIndex = columnsIndex;

            if (fieldIdParameter.Contains("-"))
            {
                var fieldIdLanguageId = fieldIdParameter.Split('-');
                var fieldId = fieldIdLanguageId.First();
                var fieldIdLanguageIndex = fieldIdLanguageId.Last();
                Field field = _fieldService.GetById(Convert.ToInt64(fieldId));
                MetadataType metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value);
                Language language = _languageService.GetById(Convert.ToInt64(fieldIdLanguageIndex), true);

                scheduleSettingColumnModels.Label = field.GetLabel() + " (" + metadataType.GetLabel() + ") (" + language.GetLabel() + ")";
            }
            else
            {
                var field = _fieldService.GetById(Convert.ToInt64(fieldIdParameter));
                MetadataType metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value);
                scheduleSettingColumnModels.Label = field.GetLabel() + " (" + metadataType.GetLabel() + ")";
            }
            return scheduleSettingColumnModels;
        }

        /// <summary>
        /// The stored separator key is swapped for its translated label from the Generic.Import
        /// namespace. Any other value falls to default and is shown as stored.
        /// </summary>
        private void Separator(SettingItemModel settingModel)
        {
            var cleNamespace = "Generic.Import";
            string cleSeparator = settingModel.StringValue;
            switch (cleSeparator)
            {
                case "Semicolon":
                    settingModel.StringValue = _translationProvider.GetLabel(cleNamespace, "separatorSemiColon");
                    break;
                case "Comma":
                    settingModel.StringValue = _translationProvider.GetLabel(cleNamespace, "separatorComma");
                    break;
                case "Space":
                    settingModel.StringValue = _translationProvider.GetLabel(cleNamespace, "separatorSpace");
                    break;
                case "Tab":
                    settingModel.StringValue = _translationProvider.GetLabel(cleNamespace, "separatorTab");
                    break;
                case "Other":
                    settingModel.StringValue = _translationProvider.GetLabel(cleNamespace, "separatorOther");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A stored metadata type id becomes its label. Null or empty values are left alone, and an
        /// id the service does not resolve leaves StringValue null because of the null-conditional
        /// call.
        /// </summary>
        private void MetadataTypeRendering(SettingItemModel settingModel)
        {
            if (!string.IsNullOrEmpty(settingModel.StringValue))
            {
                var metadataType = _metadataTypeService.GetById(Convert.ToInt64(settingModel.StringValue), false);
                settingModel.StringValue = metadataType?.GetLabel();
            }
        }

        /// <summary>
        /// A dash-separated path of metadata type ids is shown as labels joined by "-&gt;"; for
        /// example, "3-8" becomes "Label3-&gt;Label8". A type that is not found contributes an
        /// empty segment, since String.Join treats null as empty.
        /// </summary>
        private void MetadataTypeAncestryRendering(SettingItemModel settingModel)
        {
            if (!string.IsNullOrEmpty(settingModel.StringValue))
            {
                var ancestryMetadataTypeIds = settingModel.StringValue.Split('-');
                var ancestryMetadataTypeIdsLabel = ancestryMetadataTypeIds.Select(metadataTypeIdParent =>
                {
                    // The Select is lazy and only runs inside String.Join, which still completes
                    // before StringValue is overwritten.
                    var metadataType = _metadataTypeService.GetById(Convert.ToInt64(metadataTypeIdParent));
                    return metadataType?.GetLabel();
                });
                //ajout de la flèche pour indiquer qu'il s'agit d'un chemin
                settingModel.StringValue = String.Join("->", ancestryMetadataTypeIdsLabel);
            }
        }

        /// <summary>
        /// The numeric language id is kept in IntegerValue and its label in StringValue, so both
        /// stay available. A null StringValue converts to 0 here.
        /// </summary>
        private void LanguageRendering(SettingItemModel settingModel)
        {
            var languageId = Convert.ToInt64(settingModel.StringValue);
            var language = _languageService.GetById(languageId, false);
            settingModel.StringValue = language?.GetLabel();
            settingModel.IntegerValue = languageId;
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "False" in any case and maps null to false. Any
        /// other text throws a FormatException.
        /// </summary>
        private void BooleanRendering(SettingItemModel settingModel)
        {
            bool settingValue = Convert.ToBoolean(settingModel.StringValue);
            if (settingValue)
            {
                settingModel.StringValue = _translationProvider.GetLabel("Generic.Labels", "yes");
            }
            else
            {
                settingModel.StringValue = _translationProvider.GetLabel("Generic.Labels", "no");
            }
        }

        /// <summary>
        /// StringValue is a JSON object keyed by association element definition id, each value a
        /// list of metadata type ids. For example, {"5":[2,9]} yields one entry whose
        /// MetadataTypeLabel is "TypeLabel (TerminationLabel)" for element 5 and whose
        /// MetadataTypeAncetriesLabel is "Label2-&gt;Label9".
        /// </summary>
        private void AssociationDefinitionAncestries(SettingItemModel settingModel)
        {
            var ancestryMetadataTypeIdsDictionaryJson = JsonConvert.DeserializeObject(settingModel.StringValue, typeof(Dictionary<long, List<long>>));
            var ancestryMetadataTypeIdsDictionaryLabel = new List<ScheduleSettingAssociationDefinitionAncetriesModel>();
            foreach (var ancestryMetadataTypeIdsDictionary in (Dictionary<long, List<long>>)ancestryMetadataTypeIdsDictionaryJson)
            {
                ScheduleSettingAssociationDefinitionAncetriesModel scheduleSettingAssociationDefinitionAncetries = new ScheduleSettingAssociationDefinitionAncetriesModel();
                var associaltionElementDefinition = _associaltionElementDefinitionService.GetById(ancestryMetadataTypeIdsDictionary.Key, false);
                var ancestryMetadataTypeIds = ancestryMetadataTypeIdsDictionary.Value;
                // The element definition, its AssociationLinkTermination and its MetadataType are
                // dereferenced without checks, so each key must name an existing element
                // definition with both loaded.
                var associationLinkTermination = associaltionElementDefinition.AssociationLinkTermination.GetLabel();
                var metadaType = associaltionElementDefinition.MetadataType.GetLabel();
                var ancestryMetadataTypeIdsLabel = ancestryMetadataTypeIds.Select(metadataTypeIdParent =>
                {
                    var metadataType = _metadataTypeService.GetById(Convert.ToInt64(metadataTypeIdParent), true);
                    return metadataType?.GetLabel();
                });
                scheduleSettingAssociationDefinitionAncetries.MetadataTypeLabel = metadaType + " (" + associationLinkTermination + ")";
                scheduleSettingAssociationDefinitionAncetries.MetadataTypeAncetriesLabel = String.Join("->", ancestryMetadataTypeIdsLabel);
                ancestryMetadataTypeIdsDictionaryLabel.Add(scheduleSettingAssociationDefinitionAncetries);
            }
            settingModel.JsonDeserialise = ancestryMetadataTypeIdsDictionaryLabel;
        }

        /// <summary>
        /// The association definition whose id is in StringValue is resolved, and one label pair is
        /// listed for each of its element definitions. If the lookup returns null or has no
        /// ElementDefinitions, JsonDeserialise gets an empty list.
        /// </summary>
        private void AssociationDefinition(SettingItemModel settingModel)
        {
            var listAssociationDefinitionModel = _associaltionDefinitionService.GetById(Convert.ToInt64(settingModel.StringValue))?.ElementDefinitions
                ?? new List<AssociationElementDefinition>();
            var associationDefinitionModels = new List<ScheduleSettingsAssociationElementDefinitionsModel>();
            foreach (var associationDefinitionModel in listAssociationDefinitionModel)
            {
                var exposedAssociationDefinitionModel = new ScheduleSettingsAssociationElementDefinitionsModel();
                // A missing metadata type or link termination gives a null label rather than
                // throwing.
                exposedAssociationDefinitionModel.MetadataTypeLabel = associationDefinitionModel.MetadataType?.GetLabel();
                exposedAssociationDefinitionModel.LinkTerminaisonLabel = associationDefinitionModel.AssociationLinkTermination?.GetLabel();
                associationDefinitionModels.Add(exposedAssociationDefinitionModel);
            }
            settingModel.JsonDeserialise = associationDefinitionModels;
        }
    }
}
