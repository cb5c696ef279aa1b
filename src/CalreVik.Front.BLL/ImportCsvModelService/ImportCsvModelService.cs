/*
 * Builds the view models behind the CSV import screens: the language list, the metadata types the
 * current user may import into, the separator choices and the elements of an association
 * definition. LoadModel and LoadModelForMetadataTranslations fill a new import form.
 * LoadModelWithScheduleSetting rebuilds a locked form from a saved schedule by resolving each
 * setting key in the category named after the schedule's technology. Ancestries are kept as
 * metadata type ids joined by '-' and shown as the types' labels joined by "->". The loaders
 * append to the model's lists with Add, so running one twice on the same model adds its items a
 * second time.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Authentication;
using CalreVik.Contracts.Constants.CsvSeparator;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Newtonsoft.Json;

namespace CalreVik.Front.BLL.ImportCsvModelService
{
    /// <summary>
    /// Fills import view models from language, metadata, rights, setting and association services,
    /// all supplied through the constructor.
    /// </summary>
    public class ImportCsvModelService : IImportCsvModelService
    {
        /// <summary>
        /// Used only to record a missing setting definition or schedule setting just before the
        /// matching exception is thrown.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        readonly IMetadataTypeService _metadataTypeService;
        private readonly ILanguageService _languageService;
        readonly IUITranslationProvider _uiTranslationProvider;
        readonly IScheduleService _scheduleService;
        readonly IScheduleSettingService _scheduleSettingService;
        readonly ISettingDefinitionService _settingDefinitionService;
        readonly ISettingCategoryService _settingCategoryService;
        readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        readonly IAssociationDefinitionSearchService _associationDefinitionSearchService;
        readonly IAssociationDefinitionService _associationDefinitionService;
        readonly ITranslationContext _translationContext;
        private readonly IFieldService _fieldService;
        /// <summary>
        /// Supplies the domain-role metadata rights that decide which metadata types the user is
        /// offered for import.
        /// </summary>
        readonly IActiveUserRightsProvider _activeUserRightsProvider;

        public ImportCsvModelService(IMetadataTypeService metadataTypeService, ILanguageService languageService,
            IUITranslationProvider uiTranslationProvider, IScheduleService scheduleService, IScheduleSettingService scheduleSettingService
        , ISettingDefinitionService settingDefinitionService, ISettingCategoryService settingCategoryService,
        IAssociationLinkTerminationService associationLinkTerminationService, IAssociationDefinitionSearchService associationDefinitionSearchService,
        IAssociationDefinitionService associationDefinitionService, ITranslationContext translationContext, IFieldService fieldService,
        IActiveUserRightsProvider activeUserRightsProvider)
        {
            _metadataTypeService = metadataTypeService;
            _languageService = languageService;
            _uiTranslationProvider = uiTranslationProvider;
            _scheduleService = scheduleService;
            _scheduleSettingService = scheduleSettingService;
            _settingDefinitionService = settingDefinitionService;
            _settingCategoryService = settingCategoryService;
            _associationLinkTerminationService = associationLinkTerminationService;
            _associationDefinitionSearchService = associationDefinitionSearchService;
            _associationDefinitionService = associationDefinitionService;
            _translationContext = translationContext;
            _fieldService = fieldService;
            _activeUserRightsProvider = activeUserRightsProvider;
        }

        #region LOAD_MODEL

        /// <summary>
        /// Fills model.Languages with either the default language alone or every visible language
        /// except the default, and preselects the entry when the list has exactly one item.
        /// </summary>
        protected void LoadListsLanguage(IImportFilesViewModel model, bool onlyDefaultLanguage = false)
        {
            var languages =
                onlyDefaultLanguage
                    ? _languageService.GetDefaultLanguage()
                        .SingleItemAsList()
                        .ToList()
                    : _languageService.GetAllVisible().Where(l => !l.IsDefault).ToList();

            // Each option's value is the language id as a string, and GetValueOrThrow is used for
            // any language that has no id.
            languages.ForEach(l => model.Languages.Add(new SelectListItem(l.GetLabel(), l.Id.GetValueOrThrow().ToString())));

            // When onlyDefaultLanguage is true the list always has one entry, so the default
            // language is always preselected; with zero or several languages nothing is
            // preselected.
            if (languages.Count() == 1)
            {
                model.LabelLanguageSelected = languages.FirstOrDefault()?.GetLabel();
                model.LanguageId = languages.FirstOrDefault()?.Id;
            }
        }

        /// <summary>
        /// Adds one select item for each allowed metadata type whose mandatory fields the user can
        /// all fill, grouped by metadata category.
        /// </summary>
        private void LoadListsMetadataType(IImportFilesViewModel model, CsvImportTypeEnum csvImportType)
        {
            // Only rights that allow edition count here; this filtered sequence both chooses the
            // candidate types and checks their fields.
            var userRights = _activeUserRightsProvider.GetNavigationRights(false).AllUserDomainRoleMetadataRights
                             .Where(drmr => drmr.AllowEdition);

            // Categories come out in DisplayOrder order, and types inside each category are sorted
            // by label, so the dropdown follows that order.
            foreach (var metadataTypesByCategory in GetAllowedMetadataTypesForCsvImport(csvImportType, userRights)
                             .GroupBy(mt => mt.MetadataCategory)
                             .OrderBy(mc => mc.Key.DisplayOrder))
            {
                foreach (var metadataType in metadataTypesByCategory.OrderBy(mt => mt.GetLabel()))
                {
                    // DomainId is left out of the check, so a mandatory DomainId field never hides
                    // a type.
                    var mandatoryFieldsForType = _fieldService.GetAllForMetadataType(metadataType).Where(f => f.InternalName != "DomainId" && f.IsMandatory);

                    var userRightsForMetadataType = userRights.Where(drmr => drmr.MetadataTypeId == metadataType.Id).ToList();

                    // A type is kept only if every mandatory field has an edit right on its field
                    // category, and a field that requires extended edition needs a right that also
                    // allows extended edition. Example: fields in categories A and B where B
                    // requires extended edition, with edit rights on A and on B but no extended
                    // right on B, leaves the type out. A type with no mandatory fields passes,
                    // because All over an empty sequence is true.
                    if (mandatoryFieldsForType
                        .All(mf => ((!mf.RequireExtendedEdition && userRightsForMetadataType.Any(drmr => drmr.FieldCategoryId == mf.FieldCategoryId)) || (mf.RequireExtendedEdition && userRightsForMetadataType.Any(drmr => drmr.FieldCategoryId == mf.FieldCategoryId && drmr.AllowExtendedEdition)))))
                    {
                        // The display text is "Category - Type", and the value is the type id as a
                        // string.
                        model.MetadataTypes.Add(new SelectListItem(metadataType.MetadataCategory.GetLabel() + " - " + metadataType.GetLabel(), metadataType.Id.GetValueOrThrow().ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Picks the candidate metadata types. For data quality it uses the types of the elements
        /// in the data-quality association definitions. Otherwise it uses the types named by the
        /// user's rights.
        /// </summary>
        List<MetadataType> GetAllowedMetadataTypesForCsvImport(CsvImportTypeEnum csvImportType, IEnumerable<DomainRoleMetadataRights> userRights)
        {
            if (csvImportType == CsvImportTypeEnum.DataQuality)
            {
                // Each association definition contributes the metadata type of every element it
                // defines, and Controls and Campaigns are removed afterwards.
                return _associationDefinitionSearchService.FindAssociationDefinitionsForDataQuality().ToList()
                    .SelectMany(ad => ad.ElementDefinitions.Select(aed => aed.MetadataType))
                    .Where(mt => mt.InternalName != "Controls" && mt.InternalName != "Campaigns")
                    .ToList();
            }
            else
            {
                // Each distinct metadata type id in the rights is fetched once; a right whose
                // MetadataTypeId has no value throws at id.Value.
                return userRights
                    .Select(drmr => drmr.MetadataTypeId)
                    .Distinct()
                    .Select(id => _metadataTypeService.GetById(id.Value)).ToList();
            }
        }

        /// <summary>
        /// Appends the five separator choices in a fixed order, with Semicolon preselected through
        /// the third SelectListItem argument. Labels come from the Generic.Import translation
        /// group, and the values are the plain keys that a saved schedule's separator setting is
        /// matched against.
        /// </summary>
        protected void LoadSeparator(IImportFilesViewModel model)
        {
            model.Separator.Add(new SelectListItem(_uiTranslationProvider.GetLabel("Generic.Import", "separatorSemicolon"), "Semicolon", true));
            model.Separator.Add(new SelectListItem(_uiTranslationProvider.GetLabel("Generic.Import", "separatorComma"), "Comma"));
            model.Separator.Add(new SelectListItem(_uiTranslationProvider.GetLabel("Generic.Import", "separatorSpace"), "Space"));
            model.Separator.Add(new SelectListItem(_uiTranslationProvider.GetLabel("Generic.Import", "separatorTab"), "Tab"));
            model.Separator.Add(new SelectListItem(_uiTranslationProvider.GetLabel("Generic.Import", "separatorOther"), "Other"));
        }

        /// <summary>
        /// Presets a parameter file form with the default language and the "Informations" metadata
        /// type.
        /// </summary>
        public void SetDefaultSettings(IParameterFileViewModel model)
        {
            model.LanguageId = _languageService.GetDefaultLanguage().Id;
            model.MetadataTypeId = _metadataTypeService.GetByName("Informations").Id;
        }

        /// <summary>
        /// Prepares an association import: the language comes from the current translation context,
        /// the metadata type is "Informations", and the elements come from the one definition that
        /// links Subjects as Parent to Informations as Child.
        /// </summary>
        public void LoadModelForAssociation(IImportFilesViewModel associationImportModel)
        {
            associationImportModel.LanguageId = _translationContext.GetTranslationLanguageId();
            associationImportModel.MetadataTypeId = (_metadataTypeService.GetByName("Informations")).Id;

            // The criteria get two elements, source and target, and the search has to match both.
            var criteria = new AssociationDefinitionCriteria();

            MetadataType metadataTypeSubject = _metadataTypeService.GetByName("Subjects");
            AssociationLinkTermination associationLinkTerminationSource = _associationLinkTerminationService.GetByName("Parent");

            var elementSourceCriteria = new AssociationDefinitionElementCriteria(metadataTypeSubject, associationLinkTerminationSource, null, null);
            criteria.AddElement(elementSourceCriteria);

            MetadataType metadataTypeInformation = _metadataTypeService.GetByName("Informations");
            AssociationLinkTermination associationLinkTerminationTarget = _associationLinkTerminationService.GetByName("Child");
            var elementTargetCriteria = new AssociationDefinitionElementCriteria(metadataTypeInformation, associationLinkTerminationTarget, null, null);

            criteria.AddElement(elementTargetCriteria);
            // Single throws unless exactly one association definition links Subjects as Parent to
            // Informations as Child.
            AssociationDefinition associationDefinitionList = _associationDefinitionSearchService.FindAssociationDefinitions(criteria).Single();

            // No ancestries are passed, so the elements keep no ancestry values.
            LoadAssociationFromAssociationDefinition(associationImportModel, associationDefinitionList);
        }

        /// <summary>
        /// Rebuilds the import form from a saved schedule. Each setting key is looked up in the
        /// setting category named by the schedule technology's internal name and then matched to
        /// the schedule's own setting by definition id. A missing definition or a missing setting
        /// is logged and raises a plain Exception, so all required settings must exist before the
        /// form can load. scheduleId must have a value, or .Value throws.
        /// </summary>
        public void LoadModelWithScheduleSetting(IImportFilesViewModel importFilesViewModel, long? scheduleId, CsvImportTypeEnum csvImportType)
        {
            var schedule = _scheduleService.GetById(scheduleId.Value);
            var settings = _scheduleSettingService.GetBySchedule(schedule.Id.Value);
            // Every GetByCategoryAndSettingKey call below uses this category's id, so the setting
            // keys have to be defined under the technology's category.
            var category = _settingCategoryService.GetByName(schedule.ScheduleTechnology.InternalName);

            var settingDefinitionAutoMapping = _settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, "AutoMappingColumn");
            if (settingDefinitionAutoMapping == null)
            {
                const string errorMessage = "Setting definition  auto mapping is missing";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }
            var autoMappingScheduleSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionAutoMapping.Id);
            if (autoMappingScheduleSetting == null)
            {
                const string errorMessage = "Schedule setting is missing for setting definition auto mapping";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            var settingDefinitionHeader = _settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, "HeaderColumn");
            if (settingDefinitionHeader == null)
            {
                const string errorMessage = "Setting definition header is missing";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }
            var headerScheduleSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionHeader.Id);
            if (headerScheduleSetting == null)
            {
                const string errorMessage = "Schedule setting is missing for setting definition header";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            var settingDefinitionSeparator = _settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, "SeparatorColumn");
            if (settingDefinitionSeparator == null)
            {
                const string errorMessage = "Setting definition separator is missing";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }
            var separatorScheduleSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionSeparator.Id);
            if (separatorScheduleSetting == null)
            {
                const string errorMessage = "Schedule setting is missing for setting definition separator";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            string separator;

            // The stored separator string is matched against the keys of CsvSeparators.Separator.
            // Example: a stored "Semicolon" that matches a key with a non-zero value yields
            // "Semicolon" from the else branch.
            var existingSeparator = CsvSeparators.Separator.FirstOrDefault(e => e.Key == separatorScheduleSetting.GetStringValue());
            if (existingSeparator.Value == 0)
            {
                // Reached when the match found above has a Value of 0; the key is looked up again
                // with First, which throws if no key equals the stored string.
                separator = CsvSeparators.Separator.First(s => s.Key == separatorScheduleSetting.GetStringValue()).Key;
            }
            else
            {
                separator = existingSeparator.Key;
            }

            var settingDefinitionPath = _settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, "Path");
            if (settingDefinitionPath == null)
            {
                const string errorMessage = "Setting definition path is missing";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }
            var pathScheduleSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionPath.Id);
            if (pathScheduleSetting == null)
            {
                const string errorMessage = "Schedule setting is missing for setting definition path";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            var settingDefinitionMetadataType = _settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, "MetadataType");
            if (settingDefinitionMetadataType == null)
            {
                const string errorMessage = "Setting definition metadata type is missing";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }
            var metadataTypeScheduleSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionMetadataType.Id);
            if (metadataTypeScheduleSetting == null)
            {
                const string errorMessage = "Schedule setting is missing for setting definition metadata type";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            // The metadata type setting holds an id as a long; if the setting has no value, .Value
            // throws.
            var metadataType = _metadataTypeService.GetById(metadataTypeScheduleSetting.GetValueAs<long>().Value);
            var settingDefinitionLanguage = _settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, "Language");
            if (settingDefinitionLanguage == null)
            {
                const string errorMessage = "Setting definition language is missing";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }
            var languageScheduleSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionLanguage.Id);
            if (languageScheduleSetting == null)
            {
                const string errorMessage = "Schedule setting is missing for setting definition language";
                Logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            // The language is loaded here so its label can be set at the end, after the
            // type-specific branches.
            var language = _languageService.GetById(languageScheduleSetting.GetValueAs<long>().Value);
            // Translation and NONE imports read the saved metadata type ancestry; an empty
            // ancestry falls back to the plain metadata type label.
            if (csvImportType == CsvImportTypeEnum.Translation || csvImportType == CsvImportTypeEnum.NONE)
            {
                var settingDefinitionMetadataTypeAncestry = _settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, "MetadataTypeAncestry");
                if (settingDefinitionMetadataTypeAncestry == null)
                {
                    const string errorMessage = "Setting definition settingDefinitionMetadataTypeAncestry is missing";
                    Logger.Error(errorMessage);
                    throw new Exception(errorMessage);
                }
                var metadataTypeAncestryScheduleSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionMetadataTypeAncestry.Id);
                if (metadataTypeAncestryScheduleSetting == null)
                {
                    const string errorMessage = "Schedule setting is missing for setting definition MetadataTypeAncestry";
                    Logger.Error(errorMessage);
                    throw new Exception(errorMessage);
                }

                importFilesViewModel.MetadataTypeAncestrySelected = metadataTypeAncestryScheduleSetting.GetStringValue();
                importFilesViewModel.MetadataTypeAncestryLabelSelected = string.IsNullOrEmpty(importFilesViewModel.MetadataTypeAncestrySelected) ? metadataType.GetLabel() : LoadingSelectedAncestryLabel(importFilesViewModel);
            }
            // Association and data quality imports both need the saved association definition id;
            // the two branches below then use it differently.
            if (csvImportType == CsvImportTypeEnum.Association || csvImportType == CsvImportTypeEnum.DataQuality)
            {
                var settingDefinitionAssociationDefinition = _settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, "AssociationDefinition");
                if (settingDefinitionAssociationDefinition == null)
                {
                    const string errorMessage = "Setting definition AssociationDefinition is missing";
                    Logger.Error(errorMessage);
                    throw new Exception(errorMessage);
                }

                var associationIdScheduleSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionAssociationDefinition.Id);
                if (associationIdScheduleSetting == null)
                {
                    const string errorMessage = "Schedule setting is missing for setting definition AssociationDefinition";
                    Logger.Error(errorMessage);
                    throw new Exception(errorMessage);
                }

                var associationDefinitionId = associationIdScheduleSetting.GetValueAs<long>().Value;
                // Association imports also load the definition's elements together with each
                // element's saved ancestry.
                if (csvImportType == CsvImportTypeEnum.Association)
                {
                    var settingDefinitionAssociationDefinitionAncestries = _settingDefinitionService
                        .GetByCategoryAndSettingKey(category.Id.Value,
                            "AssociationDefinitionAncestries");
                    if (settingDefinitionAssociationDefinitionAncestries == null)
                    {
                        const string errorMessage = "Setting definition AssociationDefinitionAncestries is missing";
                        Logger.Error(errorMessage);
                        throw new Exception(errorMessage);
                    }

                    var associationDefinitionAncestriesIdScheduleSetting = settings.FirstOrDefault(s =>
                        s.SettingDefinitionId == settingDefinitionAssociationDefinitionAncestries.Id);
                    if (associationDefinitionAncestriesIdScheduleSetting == null)
                    {
                        const string errorMessage =
                            "Schedule setting is missing for setting definition AssociationDefinitionAncestries";
                        Logger.Error(errorMessage);
                        throw new Exception(errorMessage);
                    }

                    // The setting holds JSON mapping element ids to lists of metadata type ids,
                    // for example {"12":[3,7]}; Json.NET turns the string keys into long.
                    var ancestries =
                        JsonConvert
                            .DeserializeObject<Dictionary<long, List<long>>>(
                                associationDefinitionAncestriesIdScheduleSetting.GetStringValue());
                    var associationDefinitionList = _associationDefinitionService.GetById(associationDefinitionId);

                    LoadAssociationFromAssociationDefinition(importFilesViewModel, associationDefinitionList, ancestries);
                }
                // Data quality imports keep only the definition id and read the metadata type
                // ancestry as the translation branch does; no association elements are loaded.
                if (csvImportType == CsvImportTypeEnum.DataQuality)
                {
                    importFilesViewModel.AssociationDefinitionId = associationDefinitionId;
                    var settingDefinitionMetadataTypeAncestry = _settingDefinitionService.GetByCategoryAndSettingKey(category.Id.Value, "MetadataTypeAncestry");
                    if (settingDefinitionMetadataTypeAncestry == null)
                    {
                        const string errorMessage = "Setting definition MetadataTypeAncestry is missing";
                        Logger.Error(errorMessage);
                        throw new Exception(errorMessage);
                    }
                    var metadataTypeAncestryScheduleSetting = settings.FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionMetadataTypeAncestry.Id);
                    if (metadataTypeAncestryScheduleSetting == null)
                    {
                        const string errorMessage = "Schedule setting is missing for setting definition MetadataTypeAncestry";
                        Logger.Error(errorMessage);
                        throw new Exception(errorMessage);
                    }
                    importFilesViewModel.MetadataTypeAncestrySelected = metadataTypeAncestryScheduleSetting.GetStringValue();
                    importFilesViewModel.MetadataTypeAncestryLabelSelected = string.IsNullOrEmpty(importFilesViewModel.MetadataTypeAncestrySelected) ? metadataType.GetLabel() : LoadingSelectedAncestryLabel(importFilesViewModel);
                }
            }

            // The common settings are written last. DisableAllElements locks the form, because
            // these values come from the schedule.
            importFilesViewModel.CsvImportType = csvImportType;
            importFilesViewModel.SeparatorSelected = separator;
            importFilesViewModel.AutoMapping = autoMappingScheduleSetting.GetValueAs<bool>().Value;
            importFilesViewModel.ColumnHeader = headerScheduleSetting.GetValueAs<bool>().Value;
            importFilesViewModel.LanguageId = languageScheduleSetting.GetValueAs<long>().Value;
            importFilesViewModel.PathFileTemp = pathScheduleSetting.GetStringValue();
            // Stored as the nullable value from the setting, whereas LanguageId above takes .Value
            // and so throws when the setting has no value.
            importFilesViewModel.MetadataTypeId = metadataTypeScheduleSetting.GetValueAs<long>();
            importFilesViewModel.DisableAllElements = true;
            importFilesViewModel.LabelLanguageSelected = language.GetLabel();
            importFilesViewModel.LabelMetadataTypeSelected = metadataType.GetLabel();
        }

        /// <summary>
        /// Sets the association definition id and appends one element view model per element
        /// definition, in the definition's order, attaching saved ancestries when a map is given.
        /// </summary>
        private void LoadAssociationFromAssociationDefinition(IImportFilesViewModel associationImportModel,
        AssociationDefinition associationDefinitionList, Dictionary<long, List<long>> ancestries = null)
        {
            associationImportModel.AssociationDefinitionId = associationDefinitionList.Id;
            foreach (AssociationElementDefinition elementDefinition in associationDefinitionList.ElementDefinitions)
            {
                ImportAssociationElementViewModel element = new ImportAssociationElementViewModel();
                // The element is loaded first, because the ancestry lookup below reads the loaded
                // element's Id.
                element.Element.Load(elementDefinition);
                if (ancestries != null)
                {
                    LoadAssociationElementAncestries(element, ancestries);
                }
                associationImportModel.AssociationElements.Add(element);
            }
        }

        /// <summary>
        /// Looks up the element's id in the ancestry map and sets both the stored form and the
        /// label form. Example: an entry 12 -&gt; [3,7] for element 12 gives Ancestry "3-7" and
        /// AncestryLabel "label of 3-&gt;label of 7". An element with no entry is left unchanged,
        /// and an element whose Id has no value throws at .Value.
        /// </summary>
        private void LoadAssociationElementAncestries(ImportAssociationElementViewModel elementViewModel,
        Dictionary<long, List<long>> ancestries)
        {
            if (ancestries.ContainsKey(elementViewModel.Element.Id.Value))
            {
                List<long> ancestryForElement = ancestries[elementViewModel.Element.Id.Value];
                // Joined with '-' so that LoadingSelectedAncestryLabel can split it back into ids.
                elementViewModel.Ancestry = string.Join('-', ancestryForElement);
                elementViewModel.AncestryLabel = LoadingAncestryLabelFromMetadataTypeIds(ancestryForElement);
            }
        }

        /// <summary>
        /// Entry point for a new import form: it loads languages, then allowed metadata types, then
        /// separators, and records the import type.
        /// </summary>
        public void LoadModel(IImportFilesViewModel inputModel, CsvImportTypeEnum csvImportType,
        bool onlyDefaultLanguage = false, bool forceLoadAssociation = true)
        {
            LoadListsLanguage(inputModel, onlyDefaultLanguage);
            LoadListsMetadataType(inputModel, csvImportType);
            LoadSeparator(inputModel);
            inputModel.CsvImportType = csvImportType;

            // Association defaults from LoadModelForAssociation are applied only when
            // forceLoadAssociation is true; passing false leaves them to the caller.
            if (csvImportType == CsvImportTypeEnum.Association && forceLoadAssociation)
            {
                LoadModelForAssociation(inputModel);
            }
        }

        /// <summary>
        /// Turns the selected ancestry into a display label. With no ancestry it returns the
        /// selected metadata type's label, which needs MetadataTypeId to have a value
        /// (GetValueOrThrow). Otherwise "3-7" is split into ids 3 and 7 and labelled through
        /// LoadingAncestryLabelFromMetadataTypeIds.
        /// </summary>
        public string LoadingSelectedAncestryLabel(IImportFilesViewModel inputModel)
        {
            if (string.IsNullOrEmpty(inputModel.MetadataTypeAncestrySelected))
            {
                var selectedMetadataType = _metadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow());

                return selectedMetadataType.GetLabel();
            }
            // Convert.ToInt64 throws a FormatException on any part that is not a number, including
            // the empty part left by a trailing '-'.
            List<long> ancestryIds = inputModel.MetadataTypeAncestrySelected
            .Split('-').Select(id => Convert.ToInt64(id)).ToList();
            return LoadingAncestryLabelFromMetadataTypeIds(ancestryIds);
        }

        /// <summary>
        /// Fetches each metadata type by id, in the given order, and joins their labels with
        /// "-&gt;"; an empty list gives an empty string.
        /// </summary>
        private string LoadingAncestryLabelFromMetadataTypeIds(List<long> metadataTypeIds)
        {
            List<string> labelAncestries = metadataTypeIds
                .Select(id => _metadataTypeService.GetById(id).GetLabel()).ToList();
            return string.Join("->", labelAncestries);
        }

        /// <summary>
        /// Same flow as LoadModel for a translation import, except that the language list never
        /// offers the default language.
        /// </summary>
        public void LoadModelForMetadataTranslations(IImportFilesViewModel inputModel)
        {
            LoadTranslationLanguage(inputModel);
            LoadListsMetadataType(inputModel, CsvImportTypeEnum.Translation);
            LoadSeparator(inputModel);
            inputModel.CsvImportType = CsvImportTypeEnum.Translation;
        }

        /// <summary>
        /// Lists every visible non-default language and preselects it when it is the only one, as
        /// in the non-default branch of LoadListsLanguage.
        /// </summary>
        private void LoadTranslationLanguage(IImportFilesViewModel model)
        {
            List<Language> languages = _languageService.GetAllVisible().Where(l => !l.IsDefault).ToList();

            languages.ForEach(l => model.Languages.Add(new SelectListItem(l.GetLabel(), l.Id.GetValueOrThrow().ToString())));

            if (languages.Count == 1)
            {
                model.LabelLanguageSelected = languages.FirstOrDefault()?.GetLabel();
                // FirstOrDefault cannot return null here, since the count is exactly one.
                model.LanguageId = languages.FirstOrDefault().Id;
            }
        }

        #endregion
    }
}
