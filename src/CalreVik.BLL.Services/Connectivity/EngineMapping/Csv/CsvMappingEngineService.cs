/*
 * Runs one scheduled CSV import from start to finish. MapAndSave loads the schedule execution, its
 * schedule and its settings. It checks that each required setting definition and its schedule
 * value exist, turns them into FileParsingSettings, and passes the first cartography element to
 * the metadata, translation or association importer chosen by the schedule technology's internal
 * name. Each importer is configured through properties on its injected service right before
 * ImportFile is called. When an importer returns a result, SaveResult copies its statistics,
 * SaveScheduleExecutionResults stores per-status entries and counters on the execution record, and
 * SendEmailAfterImport stamps timings and mails the summary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.ImportExportCommon.Emailing;
using CalreVik.BLL.Services.Meta.CompositeKey;
using CalreVik.BLL.Services.Meta.GlobalizationImport;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Csv;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Contracts.Constants;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using Microsoft.Extensions.Hosting;
using MimeKit;
using Newtonsoft.Json;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Csv;

/// <summary>
/// Dispatches on the technology's internal name rather than on a type, so adding a CSV technology
/// means adding a branch in MapAndSave and the settings that branch reads.
/// </summary>
public class CsvMappingEngineService : IMappingEngineService
{
    private readonly IMetadataCsvImportService _metadataCsvImportService;
    private readonly IMetadataTranslationCsvImportService _metadataTranslationCsvImportService;
    private readonly ISettingDefinitionService _settingDefinitionService;
    private readonly IScheduleSettingService _scheduleSettingService;
    private readonly IScheduleService _scheduleService;
    private readonly IScheduleExecutionService _scheduleExecutionService;
    private readonly ISettingCategoryService _settingCategoryService;
    private readonly IAssociationCsvImportService _associationCsvImportService;
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly CalreVik.BLL.Core.Services.Globalization.Abstractions.ILanguageService _languageService;
    private readonly IDomainService _domainService;
    private readonly IUserService _userService;
    private readonly IUserSecurityService _userSecurityService;
    private readonly IAssociationDefinitionService _associationDefinitionService;
    private readonly ICompositeKeyComputationService _compositeKeyComputationService;
    /// <summary>
    /// Used as a concrete class, not through an interface, and read only by SendEmailAfterImport to
    /// send the summary mail.
    /// </summary>
    private readonly ImportCsvMailService _importCsvMailService;
    /// <summary>
    /// Shares its interface with _userSecurityService; this instance supplies the owned role and
    /// domain pairs and the domain-role metadata rights given to each importer.
    /// </summary>
    private readonly IUserSecurityService _securityService;
    /// <summary>
    /// Used only by SaveScheduleExecutionResults to store the five per-status result entries for an
    /// execution.
    /// </summary>
    private readonly IScheduleExecutionResultsManagementService _scheduleExecutionResultsManagementService;
    /// <summary>
    /// Read by CalculateGeneralError and CalculateGeneralWarning to find the processing messages
    /// whose entries those counts leave out.
    /// </summary>
    private readonly IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;
    /// <summary>
    /// Turns the chosen status name, Ok, InWarning or InError, into the status id stored on the
    /// execution record.
    /// </summary>
    private readonly IScheduleExecutionStatusService _scheduleExecutionStatusService;
    /// <summary>
    /// Static, so every instance of this service writes to the same class logger.
    /// </summary>
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    public List<String> DatabaseNeededForSchedule { get; set; }

    /// <summary>
    /// Only stores the dependencies; no lookups or settings reads happen until MapAndSave runs.
    /// </summary>
    public CsvMappingEngineService(IMetadataCsvImportService metadataCsvImportService,
        ISettingDefinitionService settingDefinitionService,
        IScheduleSettingService scheduleSettingService, IScheduleService scheduleService, 
        IScheduleExecutionService scheduleExecutionService,
        ISettingCategoryService settingCategoryService,
        IAssociationCsvImportService associationCsvImportService,
        IMetadataTypeService metadataTypeService,
        CalreVik.BLL.Core.Services.Globalization.Abstractions.ILanguageService languageService,
        IDomainService domainService,
        IUserService userService, IUserSecurityService userSecurityService, IAssociationDefinitionService associationDefinitionService,
        ICompositeKeyComputationService compositeKeyComputationService, ImportCsvMailService importCsvMailService,
        IUserSecurityService securityService, IScheduleExecutionResultsManagementService scheduleExecutionResultsManagementService,
        IScheduleExecutionResultMessageService scheduleExecutionResultMessageService,
        IScheduleExecutionStatusService scheduleExecutionStatusService,
        IMetadataTranslationCsvImportService metadataTranslationCsvImportService)
    {
        _metadataCsvImportService = metadataCsvImportService;
        _settingDefinitionService = settingDefinitionService;
        _scheduleSettingService = scheduleSettingService;
        _scheduleService = scheduleService;
        _scheduleExecutionService = scheduleExecutionService;
        _settingCategoryService = settingCategoryService;
        _associationCsvImportService = associationCsvImportService;
        _metadataTypeService = metadataTypeService;
        _languageService = languageService;
        _domainService = domainService;
        _userService = userService;
        _userSecurityService = userSecurityService;
        _associationDefinitionService = associationDefinitionService;
        _compositeKeyComputationService = compositeKeyComputationService;
        _importCsvMailService = importCsvMailService;
        _securityService = securityService;
        _scheduleExecutionResultsManagementService = scheduleExecutionResultsManagementService;
        _scheduleExecutionResultMessageService = scheduleExecutionResultMessageService;
        _scheduleExecutionStatusService = scheduleExecutionStatusService;
        _metadataTranslationCsvImportService = metadataTranslationCsvImportService;
    }
    
    /// <summary>
    /// Both scheduleExecutionId and triggerUserId must have values, because the first is read with
    /// Value and the second with GetValueOrThrow. The import technology is read from the loaded
    /// schedule. Returns an empty MappingEngineResult when no importer ran, and otherwise the
    /// result built by SaveResult.
    /// </summary>
    public MappingEngineResult MapAndSave(ICartographyResult cartographyResult, long? scheduleExecutionId, 
        CancellationToken cancellationToken, long? triggerUserId, String scheduleTechnologyKey)
    {
        // Stays empty and is returned as it is unless an importer runs and SaveResult replaces it.
        var importCsvResult = new MappingEngineResult();
        // Every step runs inside this try, so any failure, including a missing setting, is logged
        // with the execution id and then rethrown to the caller.
        try
        {
            
            // Value on a null id throws InvalidOperationException; the catch below logs it with an
            // empty id and rethrows.
            var scheduleExecution = _scheduleExecutionService.GetById(scheduleExecutionId.Value, false);
            // The null-forgiving operator only quiets the compiler; Value still throws at run time
            // when the execution has no schedule id.
            var schedule = _scheduleService.GetById(scheduleExecution.ScheduleId!.Value, false);
            // Read once into a list; every setting lookup below searches this list in memory with
            // FirstOrDefault, so when two rows share a definition id, the first one is used.
            var scheduleSettings = _scheduleSettingService.GetBySchedule(scheduleExecution.ScheduleId.Value).ToList();
            // The category is found by the technology's internal name, and its Id scopes every
            // setting definition lookup below, so each technology must have its own category with
            // these keys.
            var csvSettingCategory =
                _settingCategoryService.GetByName(schedule.ScheduleTechnology.InternalName);
            // Loaded so the schedule owner, along with the trigger user, can receive the summary
            // email.
            var ownerSchedule = _userService.GetById(schedule.UserId, false);
            // Throws with the given message when no trigger user id was passed; that user's roles
            // later set the rights the import runs with.
            var triggerUser = _userService.GetById(triggerUserId.GetValueOrThrow("Impossible to retrieve the trigger user"), false);
            var ownedRoles = _userSecurityService.GetOwnedRoles(triggerUser);
            var allRoleDomainsForRoles = _userSecurityService.GetAllRoleDomainsForRoles(triggerUser, ownedRoles);
            ImportFileResult resultImportCsv = null;
            // This starts as local time, but both import branches overwrite it with UtcNow just
            // before the importer runs, so the duration in the email spans only the import itself
            // and is measured in UTC against an end time that is also UTC.
            var currentDateBeforeImport = DateTime.Now;
            // Each required setting is checked in two steps: its definition must exist in the
            // category, and the schedule must hold a value for that definition. Either gap is
            // logged and ends the run with a plain Exception.
            var settingDefinitionAutoMapping =
                _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "AutoMappingColumn");
            if (settingDefinitionAutoMapping == null)
            {
                var message = "Setting definition  auto mapping is missing";
                Logger.Error(message);
                throw new Exception(message);
            }
            // Read later as a bool for AutoMapping; it also decides below whether an explicit
            // column mapping is required.
            var automaticMappingScheduleSettings = scheduleSettings.FirstOrDefault(s =>
                s.SettingDefinitionId == settingDefinitionAutoMapping.Id);
            if (automaticMappingScheduleSettings == null)
            {
                var message = "Schedule setting is missing for setting definition auto mapping";
                Logger.Error(message);
                throw new Exception(message);
            }
            // Its schedule value is read later as a bool for FirstLineIsHeader.
            var settingDefinitionHeader =
                _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "HeaderColumn");
            if (settingDefinitionHeader == null)
            {
                var message = "Setting definition header is missing";
                Logger.Error(message);
                throw new Exception(message);
            }
            var headerScheduleSettings = scheduleSettings.FirstOrDefault(s =>
                s.SettingDefinitionId == settingDefinitionHeader.Id);
            if (headerScheduleSettings == null)
            {
                var message = "Schedule setting is missing for setting definition header";
                Logger.Error(message);
                throw new Exception(message);
            }
            // The separator value is not used as it is; it is translated through the CsvSeparators
            // table into the character the parser splits on.
            var settingDefinitionSeparator =
                _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "SeparatorColumn");
            if (settingDefinitionSeparator == null)
            {
                var message = "Setting definition separator is missing";
                Logger.Error(message);
                throw new Exception(message);
            }
            var separatorScheduleSetting = scheduleSettings.FirstOrDefault(s =>
                s.SettingDefinitionId == settingDefinitionSeparator.Id);
            if (separatorScheduleSetting == null)
            {
                var message = "Schedule setting is missing for setting definition separator";
                Logger.Error(message);
                throw new Exception(message);
            }
            // The first try compares the raw SettingValue with the table keys; the default pair
            // returned on no match is what the check below detects.
            var keyValuePairSeparator = Contracts.Constants.CsvSeparator.CsvSeparators.Separator
                .FirstOrDefault(e => e.Key == separatorScheduleSetting.SettingValue);
            char separator;
            // A separator setting whose value matches no key leaves the FirstOrDefault result as a
            // default pair with the '\0' value, so the lookup is retried with the setting's string
            // form; if that also finds no key, First throws and the run ends in the catch below.
            if (keyValuePairSeparator.Value == default(char))
            {
                var firstValueOrDefaultSeparator = Contracts.Constants.CsvSeparator.CsvSeparators.Separator.First(s => s.Key == separatorScheduleSetting.GetStringValue());
                separator = firstValueOrDefaultSeparator.Value;
            }
            else
            {
                separator = keyValuePairSeparator.Value;
            }
            // The delimiter's schedule value is read later as a char for StringDelimiter, so a
            // value that gives no char fails there at Value.
            var settingDefinitionDelimiter =
                _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "Delimiter");
            if (settingDefinitionDelimiter == null)
            {
                var message = "Setting definition  delimiter is missing";
                Logger.Error(message);
                throw new Exception(message);
            }
            var delimiterScheduleSetting = scheduleSettings.FirstOrDefault(s =>
                s.SettingDefinitionId == settingDefinitionDelimiter.Id);
            if (delimiterScheduleSetting == null)
            {
                var message = "Schedule setting is missing for setting definition delimiter";
                Logger.Error(message);
                throw new Exception(message);
            }
            // Checked for every technology, though only the two metadata branches read the
            // metadata type id from it.
            var settingDefinitionMetadataType =
                _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "MetadataType");
            if (settingDefinitionMetadataType == null)
            {
                var message = "Setting definition metadata type is missing";
                Logger.Error(message);
                throw new Exception(message);
            }
            var metadataTypeScheduleSetting = scheduleSettings.FirstOrDefault(s =>
                s.SettingDefinitionId == settingDefinitionMetadataType.Id);
            if (metadataTypeScheduleSetting == null)
            {
                var message = "Schedule setting is missing for setting definition metadata type";
                Logger.Error(message);
                throw new Exception(message);
            }
            // The language is required for all technologies; every importer receives it as
            // TargetLanguage.
            var settingDefinitionLanguage =
                _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "Language");
            if (settingDefinitionLanguage == null)
            {
                var message = "Setting definition language is missing";
                Logger.Error(message);
                throw new Exception(message);
            }
            var languageScheduleSetting = scheduleSettings.FirstOrDefault(s =>
                s.SettingDefinitionId == settingDefinitionLanguage.Id);
            if (languageScheduleSetting == null)
            {
                var message = "Schedule setting is missing for setting definition language";
                Logger.Error(message);
                throw new Exception(message);
            }
            

            // GetValueOrThrow throws when the setting holds no long value; the null-forgiving
            // operator changes nothing at run time.
            var targetLanguage = _languageService.GetById(languageScheduleSetting!.GetValueAs<long>().GetValueOrThrow());

            // The mapping definition must exist in the category even when automatic mapping is on;
            // only the schedule's value for it may be missing.
            var settingDefinitionMapping =
                _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "MappingColumn");
            if (settingDefinitionMapping == null)
            {
                var message = "Setting definition mapping column is missing";
                Logger.Error(message);
                throw new Exception(message);
            }
            // Unlike the other settings, a missing value is not rejected here; the check below
            // decides whether it is required.
            var mapping  = scheduleSettings.FirstOrDefault(s =>
                s.SettingDefinitionId == settingDefinitionMapping.Id);

                        
            // An explicit mapping is required only when automatic mapping is off; with it on and
            // no mapping setting, columnMapping stays empty and the parser maps columns itself. A
            // null GetValueAs result does not equal false here, so a missing flag value lets this
            // check pass and fails later at the Value access in the parsing settings.
            if (mapping == null && automaticMappingScheduleSettings.GetValueAs<bool>() == false)
            {
                var message = "Schedule setting is missing for setting definition column mapping";
                Logger.Error(message);
                throw new Exception(message);
            }

            // Keys are zero-based or one-based column indexes exactly as stored in the JSON, and
            // values are field id strings; the parser receives it even when it is empty.
            var columnMapping = new Dictionary<int, string>();
            if (mapping != null)
            {
                // The value is a JSON array of ImportFilesColumns; an entry with ColumnsIndex 2
                // and FieldId "F" maps column 2 to field "F". Malformed JSON makes Json.NET throw,
                // which ends the run.
                var listColumnsMapping = JsonConvert.DeserializeObject<List<ImportFilesColumns>>( mapping.GetStringValue());
                // A stored JSON literal null deserializes to null, and the run ends here.
                if (listColumnsMapping == null)
                {
                    var message = "Setting definition  auto mapping is missing";
                    Logger.Error(message);
                    throw new Exception(message);
                }
                foreach (var item in listColumnsMapping)
                {
                    // Entries with no FieldId are skipped, leaving that column unmapped; two
                    // entries with the same ColumnsIndex make Add throw and end the run.
                    if (item.FieldId != null)
                    {
                        columnMapping.Add(item.ColumnsIndex, item.FieldId);
                    }                    
                }  
            }            
            
            // The schedule must have a domain id; GetValueOrThrow throws otherwise, before any
            // file is read.
            var domain = _domainService.GetById(schedule.DomainId.GetValueOrThrow(), false);
            // Holds the settings shared by all technologies; each branch below adds its own
            // ancestry or parent options before calling its importer. Each !.Value throws when the
            // setting holds no value of that type.
            var parsingSettings = new FileParsingSettings
            {
                AutoMapping = automaticMappingScheduleSettings.GetValueAs<bool>()!.Value,
                FirstLineIsHeader = headerScheduleSettings .GetValueAs<bool>()!.Value,
                Separator = separator,
                StringDelimiter = delimiterScheduleSetting.GetValueAs<char>()!.Value,
                Mapping = columnMapping,
                ImportFile = true
            };
            
            // Only the first cartography element is imported; it is cast to CsvElement, so any
            // other element type throws. An empty collection leaves this null, and the next line
            // then throws.
            var firstCsvElement = cartographyResult.CartographyElements.FirstOrDefault();
            
            // Stream is used as the CSV text itself, since it is passed to Encoding.GetBytes as a
            // string.
            var file = ((CsvElement)firstCsvElement).Stream;
            // The CSV text is re-encoded as UTF-8 bytes so the importer reads it from a stream
            // that holds the whole file in memory.
            var streamContent = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(file));

            // The MIME type is guessed from the element's name, and the in-memory stream starts at
            // position 0, so the importer reads from the first byte.
            var memoryFile = new MemoryFile(firstCsvElement.Name, MimeHelper.GuessMimeType(firstCsvElement.Name), streamContent);

            // Read once into a list and reused for whichever importer's rights are computed below.
            var rolesAndDomains = _securityService.GetOwnedRoleAndDomains(triggerUser).ToList();
            // The branch is chosen by the technology's internal name. A name matching none of the
            // four values runs no importer, leaves resultImportCsv null, and returns an empty
            // result with no saved results and no email.
            if (schedule.ScheduleTechnology?.InternalName == "Csv_Metadata_Automatic"
                || schedule.ScheduleTechnology?.InternalName == "Csv_MetadataTranslations_Automatic")
            {
                // Both metadata technologies need the ancestry definition and its schedule value
                // before either importer is configured.
                var settingDefinitionMetadataTypeAncestry =
                    _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "MetadataTypeAncestry");
                if (settingDefinitionMetadataTypeAncestry == null)
                {
                    var message = "Setting definition metadata type ancestry is missing";
                    Logger.Error(message);
                    throw new Exception(message);
                }
                // The ancestry value is stored as a string in MetadataTypeAncestrySelected and not
                // parsed here.
                var settingDefinitionMetadataTyeAncestry = scheduleSettings.FirstOrDefault(s =>
                    s.SettingDefinitionId == settingDefinitionMetadataTypeAncestry.Id);
                if (settingDefinitionMetadataTyeAncestry == null)
                {
                    var message = "Schedule setting is missing for setting definition metadata type ancestry";
                    Logger.Error(message);
                    throw new Exception(message);
                }
                parsingSettings.MetadataTypeAncestrySelected = settingDefinitionMetadataTyeAncestry.GetStringValue();
                
                // Only the plain metadata import reads the create-parent option; the translation
                // import keeps the parser's default for it.
                if (schedule.ScheduleTechnology?.InternalName == "Csv_Metadata_Automatic")
                {
                    // Required only for the plain metadata technology; a schedule of that
                    // technology without it ends the run.
                    var settingDefinitionCreateParentOption =
                        _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "CreateParentOption");
                    if (settingDefinitionCreateParentOption == null)
                    {
                        var message = "Setting definition create parent option is missing";
                        Logger.Error(message);
                        throw new Exception(message);
                    }
                    var settingCreateParentOption = scheduleSettings.FirstOrDefault(s =>
                        s.SettingDefinitionId == settingDefinitionCreateParentOption.Id);
                    if (settingCreateParentOption == null)
                    {
                        var message = "Schedule setting is missing for setting definition create parent option";
                        Logger.Error(message);
                        throw new Exception(message);
                    }
                    // Throws at Value when the setting holds no bool.
                    parsingSettings.CreateParentMetadataOption = settingCreateParentOption.GetValueAs<bool>()!.Value;
                }
                
                // The start time is taken again right before the import so that setting lookups
                // and file preparation are not counted in the reported duration.
                currentDateBeforeImport = DateTime.UtcNow;
                // Two separate checks rather than else-if; since the names differ, only one of the
                // two importers runs inside this block.
                if (schedule.ScheduleTechnology?.InternalName == "Csv_Metadata_Automatic")
                { 
                    // The importers are configured through properties before ImportFile, so every
                    // property must be set on each run; a value left over from an earlier run
                    // would otherwise be reused.
                    _metadataCsvImportService.MetadataType =
                        _metadataTypeService.GetById(metadataTypeScheduleSetting.GetValueAs<long>().GetValueOrThrow());
                    // The execution id passed to the importer is the loaded record's Id, which
                    // must have a value.
                    _metadataCsvImportService.ScheduleExecutionId = scheduleExecution.Id!.Value;
                    _metadataCsvImportService.TargetLanguage = targetLanguage;
                    _metadataCsvImportService.Domain = domain;
                    _metadataCsvImportService.ActingUser = triggerUser;
                    // Rights come from the trigger user's roles and domains, so the import runs
                    // with that user's rights, not the schedule owner's.
                    _metadataCsvImportService.UserDomainRoleMetadataRights = _securityService.GetCurrentDomainRoleMetadataRights(rolesAndDomains, triggerUser);
                    // Its ImportFileResult is what later gates saving and emailing.
                    resultImportCsv = _metadataCsvImportService.ImportFile(memoryFile, parsingSettings);
                }
                
                // Same configuration sequence as the metadata importer, applied to the translation
                // importer.
                if (schedule.ScheduleTechnology?.InternalName == "Csv_MetadataTranslations_Automatic")
                {
                    _metadataTranslationCsvImportService.MetadataType =
                        _metadataTypeService.GetById(metadataTypeScheduleSetting.GetValueAs<long>().GetValueOrThrow());
                    _metadataTranslationCsvImportService.ScheduleExecutionId = scheduleExecution.Id!.Value;
                    _metadataTranslationCsvImportService.TargetLanguage = targetLanguage;
                    _metadataTranslationCsvImportService.Domain = domain;
                    _metadataTranslationCsvImportService.ActingUser = triggerUser;
                    _metadataTranslationCsvImportService.UserDomainRoleMetadataRights = _securityService.GetCurrentDomainRoleMetadataRights(rolesAndDomains, triggerUser);
                    resultImportCsv = _metadataTranslationCsvImportService.ImportFile(memoryFile, parsingSettings);
                }
            }
                
            else if (schedule.ScheduleTechnology?.InternalName == "Csv_DataQuality_Automatic" || schedule.ScheduleTechnology?.InternalName == "Csv_Association_Automatic")
            {
                
                // Required for both association technologies; its value is the id of the
                // association definition given to the importer.
                var settingDefinitionAssociationDefinition =
                    _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "AssociationDefinition");
                if (settingDefinitionAssociationDefinition == null)
                {
                    var message = "Setting definition association definition is missing";
                    Logger.Error(message);
                    throw new Exception(message);
                }
                var associationDefinitionSettingSchedule = scheduleSettings.FirstOrDefault(s =>
                    s.SettingDefinitionId == settingDefinitionAssociationDefinition.Id);
                if (associationDefinitionSettingSchedule == null)
                {
                    var message = "Schedule setting is missing for setting definition assocaition definition";
                    Logger.Error(message);
                    throw new Exception(message);
                }
                // Throws at Value when the setting holds no long, and the loaded definition is
                // passed to the importer as it is.
                var associationDefinition = _associationDefinitionService.GetById(associationDefinitionSettingSchedule.GetValueAs<long>()!.Value);
                // The association import also needs the ancestry map from the setting's JSON,
                // keyed by a long id with a list of long ids; the data-quality import instead
                // takes the metadata type ancestry string.
                if (schedule.ScheduleTechnology?.InternalName == "Csv_Association_Automatic")
                {
                    var settingDefinitionAssociationDefinitionAncestries =
                        _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "AssociationDefinitionAncestries");
                    if (settingDefinitionAssociationDefinitionAncestries == null)
                    {
                        var message = "Setting definition association definition ancestries is missing";
                        Logger.Error(message);
                        throw new Exception(message);
                    }
                    var associationDefinitionAncestriesSettingSchedule = scheduleSettings.FirstOrDefault(s =>
                        s.SettingDefinitionId == settingDefinitionAssociationDefinitionAncestries.Id);
                    if (associationDefinitionAncestriesSettingSchedule == null)
                    {
                        var message = "Schedule setting is missing for setting definition association definition ancestries";
                        Logger.Error(message);
                        throw new Exception(message);
                    }
                    // Json.NET turns the JSON object's string keys into longs; for example,
                    // {"5":[7,9]} maps 5 to the ids 7 and 9. A stored null yields a null map,
                    // which is assigned as it is.
                    var associationDefinitionAncestries = JsonConvert.DeserializeObject<Dictionary<long,List<long>>>(associationDefinitionAncestriesSettingSchedule.GetStringValue());
                    parsingSettings.AssociationElementAncestries = associationDefinitionAncestries;
                }

                // The data-quality technology reads the same MetadataTypeAncestry key as the
                // metadata branch, as a string.
                if (schedule.ScheduleTechnology?.InternalName == "Csv_DataQuality_Automatic")
                {
                    var settingDefinitionMetadataTypeAncestry =
                        _settingDefinitionService.GetByCategoryAndSettingKey(csvSettingCategory.Id!.Value, "MetadataTypeAncestry");
                    if (settingDefinitionMetadataTypeAncestry == null)
                    {
                        var message = "Setting definition MetadataTypeAncestry is missing";
                        Logger.Error(message);
                        throw new Exception(message);
                    }
                    var settingMetadataTypeAncestry = scheduleSettings.FirstOrDefault(s =>
                        s.SettingDefinitionId == settingDefinitionMetadataTypeAncestry.Id);
                    if (settingMetadataTypeAncestry == null)
                    {
                        var message = "Schedule setting is missing for setting definition association definition ancestries";
                        Logger.Error(message);
                        throw new Exception(message);
                    }
                    // Sets the same MetadataTypeAncestrySelected property used by the metadata
                    // branch.
                    parsingSettings.MetadataTypeAncestrySelected = settingMetadataTypeAncestry.GetStringValue();
                }
                // The association importer receives no MetadataType; its input is the association
                // definition and the parsing settings.
                _associationCsvImportService.AssociationDefinition = associationDefinition;
                _associationCsvImportService.TargetLanguage = targetLanguage;
                _associationCsvImportService.Domain = domain;
                _associationCsvImportService.ActingUser = triggerUser;
                _associationCsvImportService.ScheduleExecutionId = scheduleExecution.Id!.Value;
                _associationCsvImportService.UserDomainRoleMetadataRights = _securityService.GetCurrentDomainRoleMetadataRights(rolesAndDomains, triggerUser);
                // This is taken after all association settings are read, so the recorded begin
                // time covers only the importer call.
                currentDateBeforeImport = DateTime.UtcNow;
                // After this call, resultImportCsv is non-null, so results are saved and mailed.
                resultImportCsv = _associationCsvImportService.ImportFile(memoryFile, parsingSettings);
            }

            // Results are saved and the email sent only when an importer actually ran.
            if (resultImportCsv != null)
            {
                // The cast assumes each importer fills Statistical with a StatisticalImportResult;
                // any other type throws here before anything is saved.
                var resultStatistical = (StatisticalImportResult) resultImportCsv.Statistical;
                // Saving happens before the email, so a failure while saving ends the run before
                // any mail is sent.
                importCsvResult = SaveResult(resultStatistical, scheduleExecution.Id!.Value);
                // The start time passed here is the UTC value taken right before the importer ran.
                SendEmailAfterImport(currentDateBeforeImport, resultImportCsv,ownerSchedule, triggerUser);
            }
        }
        catch (Exception e)
        {
            // Three separate error lines are written, then throw; rethrows the original exception
            // with its stack trace unchanged.
            Logger.Error($"Error in processing CSV import with id {scheduleExecutionId}");
            Logger.Error("The exception message of the error in processing CSV import is :  " + e.Message);
            Logger.Error("The StackTrace of the error in processing CSV import is :  " + e.StackTrace);
            throw;
        }
        // Reached only when nothing threw.
        return importCsvResult;
    }

    /// <summary>
    /// Copies every per-status list from the importer's statistics into a new engine result, then
    /// persists it. Delete lists are not copied, so their counts are saved as whatever the new
    /// result holds.
    /// </summary>
    public MappingEngineResult SaveResult(StatisticalImportResult resultImportCsv, long scheduleExecutionId)
    {
        // A new result is built rather than reusing the importer's statistics object, so the
        // engine result and the statistics do not share the result object itself.
        var importCsvResult = new MappingEngineResult();
        importCsvResult.AddSuccessMetadataInstance.AddRange(resultImportCsv.AddSuccessMetadataInstance);
        importCsvResult.UpdateSuccessMetadataInstance.AddRange(resultImportCsv.UpdateSuccessMetadataInstance);
        importCsvResult.NotChangeMetadata.AddRange(resultImportCsv.NotChangeMetadata);
        // Warning and information lists change names here: the importer's WarningMetadata and
        // InformationMetadata feed WarningScheduledMetadata and InformationScheduledMetadata,
        // which SaveScheduleExecutionResults reads.
        importCsvResult.WarningScheduledMetadata.AddRange(resultImportCsv.WarningMetadata);
        importCsvResult.ErrorMetadataInstance.AddRange(resultImportCsv.ErrorMetadataInstance);
        importCsvResult.InformationScheduledMetadata.AddRange(resultImportCsv.InformationMetadata);
        importCsvResult.UpdateSuccessAssociationInstance.AddRange(resultImportCsv.UpdateSuccessAssociationInstance);
        importCsvResult.AddSuccessAssociationInstance.AddRange(resultImportCsv.AddSuccessAssociationInstance);
        importCsvResult.NotChangeAssociation.AddRange(resultImportCsv.NotChangeAssociation);
        importCsvResult.ErrorAssociation.AddRange(resultImportCsv.ErrorAssociation);
        importCsvResult.WarningScheduledAssociation.AddRange(resultImportCsv.WarningAssociation);
        importCsvResult.InformationScheduledAssociation.AddRange(resultImportCsv.InformationAssociation);
        // The three message lists are copied too; their counts add to the general error and
        // warning figures computed later.
        importCsvResult.WarningMessages.AddRange(resultImportCsv.WarningMessages);
        importCsvResult.ErrorMessages.AddRange(resultImportCsv.ErrorMessages);
        importCsvResult.InformationMessages.AddRange(resultImportCsv.InformationMessages);
        
        // Persists the entries and counters before the result is returned, so the caller receives
        // data that has already been saved.
        SaveScheduleExecutionResults(importCsvResult, scheduleExecutionId);
        
        return importCsvResult;
    }

    /// <summary>
    /// Stamps begin, end and duration onto the import statistics before mailing, so the email shows
    /// them. Duration is in fractional minutes; for example, a start at 10:00:00 and an end at
    /// 10:01:30 give 1.5.
    /// </summary>
    public void SendEmailAfterImport(DateTime currentDateBeforeImport, ImportFileResult resultImportCsv,
        User scheduleOwner, User triggerUser)
    {
        // Writing the import log comes before the end time is taken, so log writing is counted in
        // the reported duration.
        Logger.Info("End of CSV file processing");
        Logger.Info("Start writing import logs");
        resultImportCsv.WriteMessagesToLog();
        Logger.Info("End of writing import logs");
        // UTC, matching the UTC start time set by MapAndSave.
        var currentDateEnd = DateTime.UtcNow;
        resultImportCsv.Statistical.BeginDate = currentDateBeforeImport;
        resultImportCsv.Statistical.EndDate = currentDateEnd;
        // TotalMinutes is a double, so durations under a minute give fractions such as 0.25 for 15
        // seconds.
        resultImportCsv.Statistical.Duration =
            currentDateEnd.Subtract(currentDateBeforeImport).TotalMinutes;
        Logger.Info("Sending of the summary email of the CSV import");
        
        // Both the schedule owner and the trigger user receive the summary; when they are the same
        // user, the list holds that user twice.
        _importCsvMailService.SendMailAfterImport(resultImportCsv, new List<IUserInfos>{scheduleOwner, triggerUser});
        
        Logger.Info("End of CSV import");
    }

    /// <summary>
    /// Writes one result entry for each status, then updates the stored counters, totals and
    /// overall status on the execution record and saves it with an end time.
    /// </summary>
    private void SaveScheduleExecutionResults(MappingEngineResult mappingEngineResult, long scheduleExecutionId)
    {
        // The record is read again by id and then changed and saved, so the counters land on a
        // fresh copy.
        var scheduleExecution = 
            _scheduleExecutionService.GetById(scheduleExecutionId, false);
        // The Added and Updated entries wrap each metadata or association in a new
        // ScheduleExecutionResultBase with only that object set; the other entries copy items that
        // are already result bases.
        var scheduleExecutionResultEntryAddSuccess = new ScheduleExecutionResultEntry
        {
            Status = ScheduleExecutionResultStatusEnum.Added,
            ScheduledMetadataList = mappingEngineResult.AddSuccessMetadataInstance.Select(x => new ScheduleExecutionResultBase
            {
                Metadata = x
            }).ToList(),
            AssociationIdList = mappingEngineResult.AddSuccessAssociationInstance.Select(x => new ScheduleExecutionResultBase
            {
                Association = x
            }).ToList()
        };
        var scheduleExecutionResultEntryUpdateSuccess = new ScheduleExecutionResultEntry()
        {
            Status = ScheduleExecutionResultStatusEnum.Updated,
            ScheduledMetadataList = mappingEngineResult.UpdateSuccessMetadataInstance.Select(x => new ScheduleExecutionResultBase
            {
                Metadata = x
            }).ToList(),
            AssociationIdList = mappingEngineResult.UpdateSuccessAssociationInstance.Select(x => new ScheduleExecutionResultBase
            {
                Association = x
            }).ToList()
        };
        // The warning, information and error entries carry messages as well; Added and Updated
        // carry none.
        var scheduleExecutionResultEntryWarning = new ScheduleExecutionResultEntry
        {
            Status = ScheduleExecutionResultStatusEnum.InWarning,
            ScheduledMetadataList = mappingEngineResult.WarningScheduledMetadata.ToList(),
            AssociationIdList = mappingEngineResult.WarningScheduledAssociation.ToList(),
            Messages = mappingEngineResult.WarningMessages.ToList()
        };
        var scheduleExecutionResultEntryInformation = new ScheduleExecutionResultEntry
        {
            Status = ScheduleExecutionResultStatusEnum.Info,
            ScheduledMetadataList = mappingEngineResult.InformationScheduledMetadata.ToList(),
            AssociationIdList = mappingEngineResult.InformationScheduledAssociation.ToList(),
            Messages = mappingEngineResult.InformationMessages.ToList()
        };
        // Messages is the result's own ErrorMessages list, not a ToList copy like the warning and
        // information entries.
        var scheduleExecutionResultEntryError = new ScheduleExecutionResultEntry
        {
            Status = ScheduleExecutionResultStatusEnum.InError,
            ScheduledMetadataList = mappingEngineResult.ErrorMetadataInstance.ToList(),
            AssociationIdList = mappingEngineResult.ErrorAssociation.ToList(),
            Messages = mappingEngineResult.ErrorMessages
        };
        // All five entries are always saved, even when their lists are empty, in the order Added,
        // Updated, Warning, Error, Information.
        var scheduleExecutionResultEntryList = new List<ScheduleExecutionResultEntry>
        {
            scheduleExecutionResultEntryAddSuccess,
            scheduleExecutionResultEntryUpdateSuccess,
            scheduleExecutionResultEntryWarning,
            scheduleExecutionResultEntryError,
            scheduleExecutionResultEntryInformation
        };
        
        // The entries are saved before the counters, so the entries are already written if the
        // later status lookup throws.
        _scheduleExecutionResultsManagementService
            .SaveList(scheduleExecutionId, scheduleExecutionResultEntryList);

        // Each counter is the size of the matching list.
        scheduleExecution.MetadataInAdd = mappingEngineResult.AddSuccessMetadataInstance.Count;
        scheduleExecution.MetadataInUpdate = mappingEngineResult.UpdateSuccessMetadataInstance.Count;
        scheduleExecution.MetadataInError = mappingEngineResult.ErrorMetadataInstance.Count;
        scheduleExecution.MetadataInWarning = mappingEngineResult.WarningScheduledMetadata.Count;
        scheduleExecution.MetadataInDelete = mappingEngineResult.DeleteMetadataInstance.Count;
        scheduleExecution.AssociationInAdd = mappingEngineResult.AddSuccessAssociationInstance.Count;
        scheduleExecution.AssociationInUpdate = mappingEngineResult.UpdateSuccessAssociationInstance.Count;
        scheduleExecution.AssociationInError = mappingEngineResult.ErrorAssociation.Count;
        scheduleExecution.AssociationInWarning = mappingEngineResult.WarningScheduledAssociation.Count;
        scheduleExecution.AssociationInDelete = mappingEngineResult.DeleteAssociation.Count;

        // Totals count the unchanged items but not deletions. For example, 3 added, 2 updated, 1
        // error, 0 warnings and 4 unchanged give a total of 10.
        scheduleExecution.MetadataInTotal =
            scheduleExecution.MetadataInAdd + scheduleExecution.MetadataInUpdate + scheduleExecution.MetadataInError +
            scheduleExecution.MetadataInWarning + mappingEngineResult.NotChangeMetadata.Count();
        // Follows the same rule as the metadata total; for example, 1 added, 0 updated, 2 errors,
        // 1 warning and 5 unchanged give 9.
        scheduleExecution.AssociationInTotal =
            scheduleExecution.AssociationInAdd + scheduleExecution.AssociationInUpdate +
            scheduleExecution.AssociationInError + scheduleExecution.AssociationInWarning +
            mappingEngineResult.NotChangeAssociation.Count();

        // Differs from the error counters above: only entries with no object and no processing
        // message count, plus every error message.
        scheduleExecution.GeneralError = CalculateGeneralError(mappingEngineResult);

        scheduleExecution.GeneralWarning = CalculateGeneralWarning(mappingEngineResult);

        // Replaced in every path below before the lookup.
        var generalStatus = String.Empty;
        // Any error outranks warnings: the status is InError if either error count is above zero,
        // InWarning if only warnings exist, and Ok otherwise.
        if (scheduleExecution.AssociationInError == 0 && scheduleExecution.MetadataInError == 0)
        {
            if (scheduleExecution.AssociationInWarning == 0 && scheduleExecution.MetadataInWarning == 0)
            {
                generalStatus = "Ok";    
            }
            else
            {
                generalStatus = "InWarning";
            }
        }
        else
        {
            generalStatus = "InError";
        }
        // The status is looked up by the same name that was just chosen; the throw message
        // mentions Ok whichever name was missing.
        var scheduleExecutionStatus = _scheduleExecutionStatusService.GetByName(generalStatus);
        
        // Throws with the given message when the found status has no id.
        scheduleExecution.ScheduleExecutionStatusId =
            scheduleExecutionStatus.Id.GetValueOrThrow("scheduler execution status not found for internalName Ok");
        // UTC end time for the execution, taken after all entries are saved.
        scheduleExecution.EndTime = DateTime.UtcNow;

        // A single save writes the counters, totals, general figures, status and end time
        // together.
        _scheduleExecutionService.Save(scheduleExecution);

    }

    /// <summary>
    /// Calcule le nombre d'erreurs générale du process d'import.
    /// </summary>
    /// <param name="scheduleExecutionResult"> Resulat engine d'import</param>
    private int CalculateGeneralError(MappingEngineResult scheduleExecutionResult)
    {
        
        // The Id of this message is what the counts below leave out; entries tagged with it are
        // not counted.
        var scheduleExecutionProccessingError =
            _scheduleExecutionResultMessageService.GetByInternalName("ProcessingConnectivityError");
        // Only error entries with no association and a message other than the processing one
        // count. For example, of three entries, one with an association, one without an
        // association tagged with the processing message and one without an association tagged
        // with another message, only the last counts, giving 1.
        var errorConnectivity = scheduleExecutionResult.ErrorAssociation.Count(e => e.Association == null && e.ScheduleExecutionResultMessageId != scheduleExecutionProccessingError.Id);
        // The same rule applied to metadata error entries, using Metadata instead of Association.
        var errorConnectivityInstance = scheduleExecutionResult.ErrorMetadataInstance.Count(e => e.Metadata == null && e.ScheduleExecutionResultMessageId != scheduleExecutionProccessingError.Id);
        var messageError = scheduleExecutionResult.ErrorMessages.Count;

        // For example, 1 association error, 2 metadata errors and 3 error messages give 6.
        return errorConnectivity + errorConnectivityInstance + messageError;
    }
    /// <summary>
    /// Calcule le nombre d'alerte de du process 
    /// </summary>
    /// <param name="scheduleExecutionResult"> Resulat du engine d'import</param>
    private int CalculateGeneralWarning(MappingEngineResult scheduleExecutionResult)
    {
        // Looked up under its own internal name, separate from the processing error message used
        // for errors.
        var scheduleExecutionProccessingWarning =
            _scheduleExecutionResultMessageService.GetByInternalName("ProcessingConnectivtyWarn");
        // Counts warning entries that have no association and are not tagged with the processing
        // warning message.
        var warningConnectivity = scheduleExecutionResult.WarningScheduledAssociation.Count(e => e.Association == null && e.ScheduleExecutionResultMessageId != scheduleExecutionProccessingWarning.Id);
        // The same rule for metadata warning entries.
        var warningConnectivityInstance = scheduleExecutionResult.WarningScheduledMetadata.Count(e => e.Metadata == null && e.ScheduleExecutionResultMessageId != scheduleExecutionProccessingWarning.Id);
        var messageError = scheduleExecutionResult.WarningMessages.Count;

        // Warning entries from both lists plus every warning message, summed the same way as the
        // error count.
        return warningConnectivity + warningConnectivityInstance + messageError;
    }

    /// <summary>
    /// Returns the hashed key, or null after logging the errors when the computation fails, so
    /// callers must handle null.
    /// </summary>
    public string ComputeCompositeKey(FieldValueCollection fieldValueCollection, IEnumerable<AssociationInstanceElement> instanceElements = null)
    {
        // instanceElements may be left null when only field values make up the key.
        var compositeKeyResult = _compositeKeyComputationService.ComputeKey(fieldValueCollection, instanceElements, true);
        if (compositeKeyResult.ComputationSuccess)
        {
            return compositeKeyResult.HashedKey;
        }
        // Failures are logged as a warning rather than thrown, with the computation's errors
        // joined by newlines.
        Logger.Warn("Error occured while computing composite key", string.Join(Environment.NewLine, compositeKeyResult.Errors));
        return null;
    }
}
