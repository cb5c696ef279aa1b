/*
 * Builds the browser extension's preview of one metadata instance: page icons, a link to open the
 * metadata, its tags, and the field labels and values the user may read. After construction, Load
 * runs the shared base loading and then sets the icons and the link. It then calls
 * LoadTagsForMetadata and LoadFieldsForMetadata, which append to the Tags and FieldsAndFieldValues
 * lists that the constructor created empty. LoadFieldsForMetadata filters and orders field values
 * by readable field category, puts the domain entry first and adds parent reference values last.
 */
#nullable enable
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Tags;
using CalreVik.BLL.Services.ValueLists;
using CalreVik.Front.BLL.BrowserExtension;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using System.Globalization;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionMetadataPreviewModel : BrowserExtensionMetadataModelBase
{
    private readonly IFieldValueEvaluator _fieldValueEvaluator;
    private readonly IDataTypeConversionManager _dataTypeConversionManager;
    private readonly IBrowserExtensionService _browserExtensionService;
    private readonly CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider _uITranslationProvider;
    private readonly IFieldCategoryService _fieldCategoryService;
    private readonly IUrlProvider _urlProvider;
    private readonly IFieldService _fieldService;

    /// <summary>
    /// Base64 text of the reference-data badge; it stays null unless the type is reference data and
    /// the instance's own reference-data flag is set.
    /// </summary>
    public string? RefDataImageBase64 { get; set; }

    /// <summary>
    /// Base64 text of the ranking icon; it stays null unless ranking is enabled on the type and the
    /// instance yields a non-empty icon path.
    /// </summary>
    public string? RankingImageBase64 { get; set; }

    /// <summary>
    /// Link that opens the metadata, built in Load with either the portal or the advanced-module
    /// consultation mode.
    /// </summary>
    public string? MetdataUrlRedirect { get; set; }
    public BrowserExtensionMetadataPreviewModel(IFieldValueEvaluator fieldValueEvaluator,
        IDataTypeConversionManager dataTypeConversionManager,
        IWebsiteHostingHelper websiteHostingHelper,
        IBrowserExtensionService browserExtensionService,
        CalreVik.BLL.Core.Services.Globalization.Abstractions.IUITranslationProvider uITranslationProvider,
        IFieldCategoryService fieldCategoryService,
        IUrlProvider urlProvider,
        IFieldService fieldService) : base(websiteHostingHelper, browserExtensionService)
    {
        _fieldValueEvaluator = fieldValueEvaluator;
        _dataTypeConversionManager = dataTypeConversionManager;
        _browserExtensionService = browserExtensionService;
        _uITranslationProvider = uITranslationProvider;
        _fieldCategoryService = fieldCategoryService;
        Tags = new List<BrowserExtensionMetadataTagModel>();
        FieldsAndFieldValues = new List<BrowserExtensionMetadataFieldAndFieldValueModel>();
        _urlProvider = urlProvider;
        _fieldService = fieldService;
    }

    public CalreVik.BLL.Core.Entities.Globalization.ILanguage? Language { get; set; }

    public List<BrowserExtensionMetadataTagModel> Tags { get; set; }
    public List<BrowserExtensionMetadataFieldAndFieldValueModel> FieldsAndFieldValues { get; set; }
    
    public void Load(MetadataInstance metadataInstance,
        string userTimeZone,
        List<DomainRoleMetadataRights> domainRoleMetadataRights,
        CalreVik.BLL.Core.Entities.Globalization.ILanguage language,
        CalreVik.BLL.Core.Entities.Globalization.ILanguage fallbackLanguage,
        IMetadataTypePictureService metadataTypePictureService,
        ITagAssignmentManagementService tagAssignmentManagementService,
        IValueListChoiceService valueListChoiceService,
        IValueListsReadoutService valueListsReadoutService,
        Dictionary<int, List<MetadataInstance>> parents,
        List<CalreVik.BLL.Core.Entities.Meta.Field> referenceFields,
        CalreVik.BLL.Services.Security.UserRights userRights)
    {
        // The shared base loading comes first; the rest of Load adds only the preview-specific
        // parts.
        Load(metadataInstance, language, metadataTypePictureService);

        if (metadataInstance.MetadataType.IsReferenceData)
        {
            if (metadataInstance.FieldValues.GetReferenceDataFieldValue())
            {
                RefDataImageBase64 =
                    _browserExtensionService.GetBase64ForImage("media/FieldValues/refDataMetadata.png");
            }
        }

        var refRankIconURL = metadataInstance.FieldValues.GetRankingIcon();
        if (metadataInstance.MetadataType.EnableRanking &&
            !string.IsNullOrEmpty(refRankIconURL))
        {
            RankingImageBase64 = _browserExtensionService.GetBase64ForImage(refRankIconURL);
        }

        Language = language;

        // Types shown in the portal menu link to the portal view; all other types link to the
        // advanced module.
        var consultationMode = metadataInstance.MetadataType.ShowInPortalMenu ? MetadataConsultationModes.Portal : MetadataConsultationModes.AdvancedModule;
        MetdataUrlRedirect = _urlProvider.GetMetadataUrl(metadataInstance: metadataInstance, preferedConsultationMode: consultationMode, userRights: userRights);
        // Tags must load before fields only by convention; they fill separate lists, so the order
        // between these two calls does not change either result.
        LoadTagsForMetadata(metadataInstance.Id.Value, language, tagAssignmentManagementService);
        LoadFieldsForMetadata(metadataInstance, userTimeZone, language, fallbackLanguage, valueListChoiceService,
            valueListsReadoutService, domainRoleMetadataRights, parents, referenceFields);
    }
    
    private void LoadTagsForMetadata(long metadataInstanceId, CalreVik.BLL.Core.Entities.Globalization.ILanguage language,
        ITagAssignmentManagementService tagAssignmentManagementService)
    {
        var tags = tagAssignmentManagementService.GetTagsForMetadataId(metadataInstanceId);
        foreach (var tag in tags)
        {
            var tagModel = new BrowserExtensionMetadataTagModel
            {
                Label = tag.GetLabel(language),
                Color = tag.Color
            };
            Tags.Add(tagModel);
        }
    }

    private void LoadFieldsForMetadata(MetadataInstance metadataInstance,
        string userTimeZone,
        CalreVik.BLL.Core.Entities.Globalization.ILanguage language,
        CalreVik.BLL.Core.Entities.Globalization.ILanguage fallBackLanguage,
        IValueListChoiceService valueListChoiceService,
        IValueListsReadoutService valueListsReadoutService,
        List<DomainRoleMetadataRights> domainRoleMetadataRights,
        Dictionary<int, List<MetadataInstance>> parents,
        List<CalreVik.BLL.Core.Entities.Meta.Field> referenceFields)
    {
        // Matches the language's ISO name against neutral cultures while ignoring case, so ISOName
        // "FR" finds the neutral "fr" culture; the result stays null when no neutral culture has
        // that two-letter name, and that null is passed on to every field model.
        var cultureInfo = CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where(c => c.TwoLetterISOLanguageName.ToLower() == language.ISOName.ToLower()).FirstOrDefault();

        // Id of the field category named Internal; it is appended to the readable categories below
        // so its fields always pass the filter.
        var declared = _fieldCategoryService.GetByName("Internal").Id.Value;
        var domain = metadataInstance.GetDomain();
        var fieldValues = metadataInstance.FieldValues.GetListForLanguage(language.Id.Value, fallBackLanguage.Id.Value);
        // A category counts as readable only from rights rows that allow read for this instance's
        // metadata type and its domain; Distinct drops repeats across rows.
        List<long?> allowReadFieldCategories = domainRoleMetadataRights.Where(
            drmr =>
            drmr.AllowRead && drmr.MetadataTypeId == metadataInstance.MetadataTypeId &&
            drmr.DomainId == domain.Id)
            .Select(drmr => drmr.FieldCategoryId).Distinct().ToList();
        
        // Keeps the global category order, limited to readable categories: a global order of [5,
        // 2, 9] with readable {9, 5} gives [5, 9].
        List<long?> allowFieldCategoriesOrdered = _fieldCategoryService.GetAllOrdered().Where(fc => allowReadFieldCategories.Contains(fc.Id))
            .Select(fc => fc.Id).ToList();
        // Appending Internal puts its fields last; if Internal is also readable it appears twice,
        // and IndexOf below uses its first, global position.
        allowFieldCategoriesOrdered.Add(declared);

        // The filter and sort are lazy and run only when the loop enumerates. OrderBy is stable,
        // so values inside one category keep their incoming order. With [5, 9, 7] and 7 as
        // Internal, category 5 comes first, then 9, then 7.
        fieldValues = fieldValues.Where(fv => allowFieldCategoriesOrdered.Contains(fv.Field.FieldCategoryId)).OrderBy(f => allowFieldCategoriesOrdered.IndexOf(f.Field.FieldCategoryId));

        // The domain entry is added before any field, so it is the first item in
        // FieldsAndFieldValues.
        AddDomainFieldToModel(domain, language);
        var type = metadataInstance.MetadataType;
        var urlField = _fieldService.GetUrlField(type);
        var rankingField = _fieldService.GetRankingField(type);
        // The URL field is shown only when it is visible and the type is detected by the extension
        // or used for the data marketplace.
        var withUrl = urlField?.IsVisible == true && (type.DetectedByBrowserExtension || type.UsedForDataMarketplace);
        // The ranking field is shown only when it is visible and the type has ranking enabled.
        var withRanking = rankingField?.IsVisible == true && type.EnableRanking;
        foreach (var fieldValueInLang in fieldValues)
        {
            // The domain is already listed by AddDomainFieldToModel, so the DomainId field is
            // skipped to avoid listing it twice.
            if(fieldValueInLang.Field.InternalName == "DomainId") continue;
            // A field is dropped here only when it is the URL field and withUrl is false; the
            // inner check does the same for the ranking field.
            if (urlField?.Id != fieldValueInLang.Field.Id || withUrl)
            {
                if (rankingField?.Id != fieldValueInLang.Field.Id || withRanking)
                {
                    var fieldModel = new BrowserExtensionMetadataFieldAndFieldValueModel();
                    fieldModel.LoadValue(fieldValueInLang, language, _fieldValueEvaluator, _dataTypeConversionManager,
                        valueListChoiceService, valueListsReadoutService, userTimeZone, cultureInfo,
                        _browserExtensionService, domain.Id);
                    // Fields with neither a text value nor any value-list choice are left out of
                    // the preview.
                    if (!string.IsNullOrEmpty(fieldModel.Value) || fieldModel.ValueListChoices.Count > 0)
                    {
                        FieldsAndFieldValues.Add(fieldModel);
                    }
                }
            }
        }
        
        // Parent reference values are added only when both parents and reference fields were
        // supplied, and they come after all regular fields.
        if (parents.Count > 0 && referenceFields.Count > 0)
        {
            // This filter uses allowReadFieldCategories, which lacks the Internal category
            // appended above, so a reference field in Internal shows only when that category is
            // itself readable.
            referenceFields = referenceFields.Where(rf => allowReadFieldCategories.Contains(rf.FieldCategoryId)).ToList();
            foreach (var referenceField in referenceFields)
            {
                if(!referenceField.DataType.IsParentReferenceField()) continue;
                if (metadataInstance != null)
                {
                    var fieldModel = new BrowserExtensionMetadataFieldAndFieldValueModel();
                    fieldModel.FieldLabel = referenceField.GetLabel(language);
                    long? value = null;
                    // The evaluator resolves the field against the parents map; the numeric value
                    // it returns through out is not used.
                    fieldModel.Value = _fieldValueEvaluator.GetReferenceFieldValueForApi(referenceField, parents, language, out value);
                    if (!string.IsNullOrEmpty(fieldModel.Value))
                    {
                        FieldsAndFieldValues.Add(fieldModel);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds an entry whose label is the translated generic "domain" label and whose value is the
    /// domain's own label in the request language.
    /// </summary>
    private void AddDomainFieldToModel(CalreVik.BLL.Core.Entities.Domains.IDomain domain, CalreVik.BLL.Core.Entities.Globalization.ILanguage language)
    {
        var fieldModel = new BrowserExtensionMetadataFieldAndFieldValueModel()
        {
            FieldLabel = _uITranslationProvider.GetLabel("Generic.Labels", "domain", language),
            Value = domain.GetLabel(language)
        };
        FieldsAndFieldValues.Add(fieldModel);
    }
}
