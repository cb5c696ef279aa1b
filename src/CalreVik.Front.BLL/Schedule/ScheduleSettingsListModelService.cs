/*
 * Builds the display list of a schedule's settings: it reads the schedule's settings, either the
 * filter ones or those without dynamic parameters, then appends the settings of the schedule's
 * connector when one is set. Each setting is copied into a SettingItemModel, and settings whose
 * data type is ProtectedString are left out. When the technology's category is Csv, known setting
 * keys are then rewritten for reading. Stored ids become labels fetched from the metadata type,
 * field, language and association services, flags and separators become translated text, and JSON
 * values are deserialised into small label models put in JsonDeserialise. The models are built
 * fresh on each call.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;
using CalreVik.Front.BLL.Schedule.Settings;
using Newtonsoft.Json;

namespace CalreVik.Front.BLL.Schedule;

public class ScheduleSettingsListModelService : IScheduleSettingsListModelService
{
    /// <summary>
    /// The lookup services here only turn stored ids into labels; the schedule and setting services
    /// supply the raw settings.
    /// </summary>
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly ILanguageService _languageService;
    private readonly IUITranslationProvider _translationProvider;
    private readonly IFieldService _fieldService;
    private readonly IAssociationElementDefinitionService _associaltionElementDefinitionService;
    private readonly IAssociationDefinitionService _associaltionDefinitionService;
    private readonly IScheduleService _scheduleService;
    private readonly IScheduleSettingService _scheduleSettingService;

    /// <summary>
    /// Only stores the injected services; no calls are made until LoadSettingsModel runs.
    /// </summary>
    public ScheduleSettingsListModelService(IScheduleService scheduleService, IScheduleSettingService scheduleSettingService, IMetadataTypeService metadataTypeService, ILanguageService languageService, IUITranslationProvider translationProvider, IFieldService fieldService, IAssociationDefinitionService associaltionDefinitionService, IAssociationElementDefinitionService associaltionElementDefinitionService)
    {
        _scheduleService = scheduleService;
        _scheduleSettingService = scheduleSettingService;
        _metadataTypeService = metadataTypeService;
        _languageService = languageService;
        _translationProvider = translationProvider;
        _fieldService = fieldService;
        _associaltionDefinitionService = associaltionDefinitionService;
        _associaltionElementDefinitionService = associaltionElementDefinitionService;

    }

    /// <summary>
    /// Passing no technology, or one whose category is not exactly "Csv" (ordinal, case-sensitive),
    /// sends every setting down the generic path with no relabelling.
    /// </summary>
    public List<SettingItemModel> LoadSettingsModel(long scheduleId, ScheduleTechnology scheduleTechnology = null, bool isFilterSetting = false)
    {
        // ToList gives a mutable list so the connector's settings can be appended below.
        var scheduleSettings = isFilterSetting
            ? _scheduleSettingService.GetFilterSettingsBySchedule(scheduleId).ToList()
            : _scheduleSettingService.GetByScheduleWithoutDynamicParams(scheduleId).ToList();

        var schedule = _scheduleService.GetById(scheduleId);

        // Connector settings come after the schedule's own in the result; a key present in both
        // appears twice, as nothing merges them.
        if (schedule.ScheduleConnectorId.HasValue)
        {
            scheduleSettings.AddRange(_scheduleSettingService.GetByConnectionWithoutDynamicParams(schedule.ScheduleConnectorId.Value).ToList());
        }

        if (scheduleTechnology != null && scheduleTechnology.CategoryInternalName == "Csv")
        {
            // The CSV path also needs scheduleTechnology itself, since MappingColumns picks a
            // label builder from its InternalName.
            return GenerateScheduleSettingConnectivityCSV(scheduleSettings, scheduleTechnology);
        }

        return GenerateScheduleSettingOther(scheduleSettings);
    }

    /// <summary>
    /// Generic path: each kept setting is exposed exactly as Load copied it, in input order.
    /// </summary>
    private List<SettingItemModel> GenerateScheduleSettingOther(List<ScheduleSetting> scheduleSettings)
    {
        var renderingResult = new List<SettingItemModel>();

        foreach (var scheduleSetting in scheduleSettings)
        {
            // The comparison is on the data type's internal name, exact and case-sensitive; such
            // settings produce no model at all.
            if (scheduleSetting.SettingDefinition.DataType.InternalName == "ProtectedString")
            {
                continue; //the password of the login report must not be displayed
            }

            SettingItemModel settingItemModel = new SettingItemModel();
            settingItemModel.Load(scheduleSetting);
            renderingResult.Add(settingItemModel);
        }

        return renderingResult;
    }

    /// <summary>
    /// CSV path: every setting except ProtectedString ones is kept. Only the keys listed in the switch get relabelled; any
    /// other key keeps the values Load copied.
    /// </summary>
    private List<SettingItemModel> GenerateScheduleSettingConnectivityCSV(List<ScheduleSetting> scheduleSettings, ScheduleTechnology scheduleTechnology)
    {
        var renderingResult = new List<SettingItemModel>();

        foreach (var scheduleSetting in scheduleSettings)
        {
            
            if (scheduleSetting.SettingDefinition.DataType.InternalName == "ProtectedString")
            {
                continue; //the password must not be displayed
            }

            // Load copies the stored values first; the helpers below then overwrite fields of this
            // same model in place before it is added.
            SettingItemModel settingItemModel = new SettingItemModel();
            settingItemModel.Load(scheduleSetting);
            switch (scheduleSetting.SettingDefinition.SettingKey)
            {
                case "MappingColumn":
                    MappingColumns(settingItemModel, scheduleTechnology);
                    break;
                case "MetadataType":
                    MetadataTypeRendering(settingItemModel);
                    break;
                case "MetadataTypeAncestry":
                    MetadataTypeAncestryRendering(settingItemModel);
                    break;
                case "Language":
                    LanguageRendering(settingItemModel);
                    break;
                case "HeaderColumn":
                case "AutoMappingColumn":
                case "CreateParentOption":
                    BooleanRendering(settingItemModel);
                    break;
                case "SeparatorColumn":
                    Separator(settingItemModel);
                    break;
                case "AssociationDefinitionAncestries":
                    AssociationDefinitionAncestries(settingItemModel);
                    break;
                case "AssociationDefinition":
                    AssociationDefinition(settingItemModel);
                    break;
            }

            renderingResult.Add(settingItemModel);
        }

        return renderingResult;
    }

    /// <summary>
    /// The stored StringValue is a JSON array of ImportFilesColumns; the resulting labels go to
    /// JsonDeserialise while StringValue keeps the raw JSON.
    /// </summary>
    private void MappingColumns(SettingItemModel settingModel, ScheduleTechnology scheduleTechnology)
    {
        //uniquement les colonnes liées aux champs sont reprisent

        var columnsMapping = (List<ImportFilesColumns>)JsonConvert.DeserializeObject(settingModel.StringValue, typeof(List<ImportFilesColumns>));

        // Where keeps the source order, so the column models appear in the order the JSON listed
        // them, not sorted by index.
        var columnsMappingForReport = columnsMapping.Where(columnMapping => columnMapping.FieldId != null);

        var renderingResult = new List<ScheduleSettingMappingColumnModels>();

        foreach (var columnMapping in columnsMappingForReport)
        {
            //Technology csv is use to import data quality, metadata and association
            //fieldId is make with field for metadata (1)
            //fieldId is make with associationelementdefinition and field and metadata (2)
            //fieldId is make with field and language(3) for identifying translation
            ScheduleSettingMappingColumnModels scheduleSettingMappingColumnModels = null;

            // Technology names are matched exactly: the four data quality and association names
            // build association labels, the two metadata names build metadata labels, and any
            // other Csv technology is read as a translation mapping.
            if (scheduleTechnology.InternalName == "Csv_DataQuality_Automatic" || scheduleTechnology.InternalName == "Csv_DataQuality" || scheduleTechnology.InternalName == "Csv_Association_Automatic" || scheduleTechnology.InternalName == "Csv_Association")
            {
                scheduleSettingMappingColumnModels = this.MappingCsvAssociation(columnMapping.FieldId, columnMapping.ColumnsIndex);
            }
            else if (scheduleTechnology.InternalName == "Csv_Metadata" || scheduleTechnology.InternalName == "Csv_Metadata_Automatic")
            {
                scheduleSettingMappingColumnModels = this.MappingCsvMetadata(columnMapping.FieldId, columnMapping.ColumnsIndex);
            }
            else
            {
                scheduleSettingMappingColumnModels = this.MappingCsvTranslation(columnMapping.FieldId, columnMapping.ColumnsIndex);
            }

            renderingResult.Add(scheduleSettingMappingColumnModels);
        }

        settingModel.JsonDeserialise = renderingResult;
    }

    /// <summary>
    /// FieldId is either a bare field id or "fieldId-elementDefinitionId". For "12-7", field 12 and
    /// association element definition 7 are loaded and the label reads "Field (MetadataType)
    /// (Termination)"; with more dashes only the first and last parts are used.
    /// </summary>
    private ScheduleSettingMappingColumnModels MappingCsvAssociation(string fieldIdParameter, int columnsIndex)
    {
        var scheduleSettingMappingColumnModels = new ScheduleSettingMappingColumnModels();
        scheduleSettingMappingColumnModels.ColumnIndex = columnsIndex;
        if (fieldIdParameter.Contains("-"))
        {
            var idsplit = fieldIdParameter.Split('-');
            var fieldId = idsplit.First();
            var associationElementDefinitionId = idsplit.Last();

            var field = _fieldService.GetById(Convert.ToInt64(fieldId), true, false);
            var ascoElemDef = _associaltionElementDefinitionService.GetById(Convert.ToInt64(associationElementDefinitionId), true, false);
            var linkTermination = ascoElemDef.AssociationLinkTermination.GetLabel();
            // In the dashed form the field must carry a MetadataTypeId, since its Value is read
            // without a check.
            var metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value, true, false);
            scheduleSettingMappingColumnModels.Label = field.GetLabel() + " (" + metadataType.GetLabel() + ") (" + linkTermination + ")";
        }
        else
        {
            var field = _fieldService.GetById(Convert.ToInt64(fieldIdParameter), true, false);
            // A bare id gets the metadata type suffix only when the field has one, otherwise just
            // the field label.
            if (field.MetadataTypeId.HasValue)
            {
                var metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value, true, false);
                scheduleSettingMappingColumnModels.Label = field.GetLabel() + " (" + metadataType.GetLabel() + ")";
            }
            else
            {
                scheduleSettingMappingColumnModels.Label = field.GetLabel();
            }
        }

        return scheduleSettingMappingColumnModels;
    }

    /// <summary>
    /// Here FieldId is read as one whole number. The suffix comes from the metadata type if the
    /// field has one, else from its association definition, else there is none.
    /// </summary>
    private ScheduleSettingMappingColumnModels MappingCsvMetadata(string fieldId, int columnsIndex)
    {
        var scheduleSettingMappingColumnModels = new ScheduleSettingMappingColumnModels();
        scheduleSettingMappingColumnModels.ColumnIndex = columnsIndex;

        var field = _fieldService.GetById(Convert.ToInt64(fieldId),true, false);
        if (field.MetadataTypeId.HasValue)
        {
            var metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value,true, false);
            scheduleSettingMappingColumnModels.Label = field.GetLabel() + " (" + metadataType.GetLabel() + ")";
        }
        else if (field.AssociationDefinitionId.HasValue)
        {
            var associationDef = _associaltionDefinitionService.GetById(field.AssociationDefinitionId.Value, true, false);
            scheduleSettingMappingColumnModels.Label = field.GetLabel() + " (" + associationDef.GetLabel() + ")";
        }
        else
        {
            scheduleSettingMappingColumnModels.Label = field.GetLabel();
        }

        return scheduleSettingMappingColumnModels;
    }

    /// <summary>
    /// FieldId is either "fieldId" or "fieldId-languageId"; for "5-2" the label becomes "Field
    /// (MetadataType) (Language)", and a bare id keeps langLabel empty so no language part is
    /// added.
    /// </summary>
    private ScheduleSettingMappingColumnModels MappingCsvTranslation(string fieldIdParameter, int columnsIndex)
    {
        var scheduleSettingMappingColumnModels = new ScheduleSettingMappingColumnModels();
        scheduleSettingMappingColumnModels.ColumnIndex = columnsIndex;

        CalreVik.BLL.Core.Entities.Meta.Field field;
        var langLabel = string.Empty;
        if (fieldIdParameter.Contains("-"))
        {
            var idsplit = fieldIdParameter.Split('-');
            var fieldId = idsplit.First();
            var languageId = idsplit.Last();
            field = _fieldService.GetById(Convert.ToInt64(fieldId),true, false);
            var lang = _languageService.GetById(Convert.ToInt64(languageId), true);
            langLabel = " (" + lang.GetLabel() + ")";
        }
        else
        {
            field = _fieldService.GetById(Convert.ToInt64(fieldIdParameter),true, false);
        }

        // Both forms need the field to have a MetadataTypeId, as Value is read unconditionally.
        var metadataType = _metadataTypeService.GetById(field.MetadataTypeId.Value,true, false);
        scheduleSettingMappingColumnModels.Label = field.GetLabel() + " (" + metadataType.GetLabel() + ")" + langLabel;

        return scheduleSettingMappingColumnModels;
    }

    /// <summary>
    /// Stored separator names are swapped for their translated labels under "Generic.Import"; any
    /// value not listed, such as a literal character, stays as stored.
    /// </summary>
    private void Separator(SettingItemModel settingModel)
    {
        var GenericLabel = "Generic.Import";
        switch (settingModel.StringValue)
        {
            case "Semicolon":
                settingModel.StringValue = _translationProvider.GetLabel(GenericLabel, "separatorSemiColon");
                break;
            case "Comma":
                settingModel.StringValue = _translationProvider.GetLabel(GenericLabel, "separatorComma");
                break;
            case "Space":
                settingModel.StringValue = _translationProvider.GetLabel(GenericLabel, "separatorSpace");
                break;
            case "Tab":
                settingModel.StringValue = _translationProvider.GetLabel(GenericLabel, "separatorTab");
                break;
            case "Other":
                settingModel.StringValue = _translationProvider.GetLabel(GenericLabel, "separatorOther");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// An empty value is left alone; an id that finds no metadata type turns StringValue into null.
    /// </summary>
    private void MetadataTypeRendering(SettingItemModel settingModel)
    {
        if (!string.IsNullOrEmpty(settingModel.StringValue))
        {
            var metadate = _metadataTypeService.GetById(Convert.ToInt64(settingModel.StringValue));
            settingModel.StringValue = metadate?.GetLabel();
        }
    }

    /// <summary>
    /// The value is a dash-separated chain of metadata type ids, e.g. "3-8-15" becomes
    /// "L3-&gt;L8-&gt;L15"; an id with no match yields null, which string.Join writes as empty
    /// text, giving "L3-&gt;-&gt;L15".
    /// </summary>
    private void MetadataTypeAncestryRendering(SettingItemModel settingModel)
    {
        if (!string.IsNullOrEmpty(settingModel.StringValue))
        {
            IEnumerable<string> ancestries =
                settingModel.StringValue.Split('-').Select(metadataTypeIdParent => _metadataTypeService.GetById(Convert.ToInt64(metadataTypeIdParent), true)?.GetLabel());

            settingModel.StringValue = string.Join("->", ancestries);
        }
    }

    /// <summary>
    /// There is no empty check here: a null StringValue converts to 0 and is looked up as id 0. The
    /// numeric id is kept in IntegerValue while StringValue becomes the language label, or null
    /// when none is found.
    /// </summary>
    private void LanguageRendering(SettingItemModel settingModel)
    {
        var intvalue = Convert.ToInt64(settingModel.StringValue);
        var language = _languageService.GetById(intvalue);

        settingModel.StringValue = language?.GetLabel();
        settingModel.IntegerValue = intvalue;
    }

    /// <summary>
    /// Convert.ToBoolean accepts "true" or "false" in any letter case and treats null as false, so
    /// a missing flag shows as the translated "no"; other text throws.
    /// </summary>
    private void BooleanRendering(SettingItemModel settingModel)
    {
        var result = Convert.ToBoolean(settingModel.StringValue);
        if (result)
        {
            settingModel.StringValue = _translationProvider.GetLabel("Generic.Labels", "yes");
        }
        else
        {
            settingModel.StringValue = _translationProvider.GetLabel("Generic.Labels", "no");
        }
    }

    /// <summary>
    /// The value is a JSON object from association element definition id to a list of metadata type
    /// ids. For {"7":[3,8]} one model is built with MetadataTypeLabel "ElementType (Termination)"
    /// and MetadataTypeAncetriesLabel "L3-&gt;L8".
    /// </summary>
    private void AssociationDefinitionAncestries(SettingItemModel settingModel)
    {
        // Keys are read as long and lists as List<long>; dynamic lets item.Key and item.Value be
        // used below without naming the pair type.
        dynamic jsonData = JsonConvert.DeserializeObject(settingModel.StringValue, typeof(Dictionary<long, List<long>>));
        var renderingResult = new List<ScheduleSettingAssociationDefinitionAncetriesModel>();

        foreach (var item in jsonData)
        {
            var scheduleSettingAssociationDefinitionAncetriesModel = new ScheduleSettingAssociationDefinitionAncetriesModel();

            long ascoElementDefId = item.Key;
            var element = _associaltionElementDefinitionService.GetById(ascoElementDefId);
            List<long> metadataTypeAncestries = item.Value;
            var termination = element.AssociationLinkTermination.GetLabel();
            var metadataType = element.MetadataType.GetLabel();
            // Ids with no matching metadata type give null entries, joined as empty text as in
            // MetadataTypeAncestryRendering.
            IEnumerable<string> ancestries = metadataTypeAncestries.Select(metadataTypeIdParent => _metadataTypeService.GetById(Convert.ToInt64(metadataTypeIdParent), true)?.GetLabel());

            scheduleSettingAssociationDefinitionAncetriesModel.MetadataTypeLabel = metadataType + " (" + termination + ")";
            scheduleSettingAssociationDefinitionAncetriesModel.MetadataTypeAncetriesLabel = string.Join("->", ancestries);

            renderingResult.Add(scheduleSettingAssociationDefinitionAncetriesModel);
        }

        settingModel.JsonDeserialise = renderingResult;
    }

    /// <summary>
    /// StringValue holds an association definition id; each of its element definitions becomes one
    /// model with the element's metadata type and link termination labels, null when those are
    /// absent.
    /// </summary>
    private void AssociationDefinition(SettingItemModel settingModel)
    {
        var ascoDef = this._associaltionDefinitionService.GetById(Convert.ToInt64(settingModel.StringValue), true)?.ElementDefinitions;
        var renderingResult = new List<ScheduleSettingsAssociationElementDefinitionsModel>();

        // A definition that is not found, or has no element list, still leaves an empty list in
        // JsonDeserialise, so readers get an empty list rather than a stale value.
        if (ascoDef == null)
        {
            settingModel.JsonDeserialise = renderingResult;
            return;
        }

        foreach (var element in ascoDef)
        {
            
            var scheduleSettingsAssociationDefinitionElement = new ScheduleSettingsAssociationElementDefinitionsModel();

            scheduleSettingsAssociationDefinitionElement.MetadataTypeLabel = element.MetadataType?.GetLabel();
            scheduleSettingsAssociationDefinitionElement.LinkTerminaisonLabel = element.AssociationLinkTermination?.GetLabel();

            renderingResult.Add(scheduleSettingsAssociationDefinitionElement);
        }

        settingModel.JsonDeserialise = renderingResult;
    }
}
