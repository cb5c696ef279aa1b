/*
 * Builds one search result card for the browser extension from a metadata instance.
 * LoadFromMetadataInstance runs the shared base loading, then sets the description, the domain
 * label and id, and a tooltip. It then adds badge icons as Base64 strings in a fixed order. Domain
 * labels are cached in a dictionary that the caller shares across cards.
 */
#nullable enable
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.BrowserExtension;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionSearchResultItemModel : BrowserExtensionMetadataModelBase
{
    private readonly IFieldValueEvaluator _fieldValueEvaluator;
    private readonly IBrowserExtensionService _browserExtensionService;

    public BrowserExtensionSearchResultItemModel(IFieldValueEvaluator fieldValueEvaluator,
        IWebsiteHostingHelper websiteHostingHelper,
        IBrowserExtensionService browserExtensionService) : base(websiteHostingHelper, browserExtensionService)
    {
        _fieldValueEvaluator = fieldValueEvaluator;
        Base64Pictures = new List<string>();
        _browserExtensionService = browserExtensionService;
    }

    public string? Description { get; set; }

    public string? ToolTipForMetadata { get; set; }

    public bool IsReferenceData { get; set; }

    public bool IsPersonalData { get; set; }

    public bool IsKpiData { get; set; }

    public bool IsFirstExactMatch { get; set; }

    public bool IsAiSearchResult { get; set; }

    public bool IsFirstNotExactMatch { get; set; }

    public List<string> Base64Pictures { get; set; }

    /// <summary>
    /// Starts at 0 rather than null, so an unscored result reads as zero.
    /// </summary>
    public double? Score { get; set; } = 0;

    public string? DomainLabel { get; set; }

    public long DomainId { get; set; }

    /// <summary>
    /// The dictionary maps domain id to domain label and is filled here on a miss, so later cards
    /// in the same domain skip the domain lookup.
    /// </summary>
    public void LoadFromMetadataInstance(MetadataInstance metadataInstance, ILanguage language, IMetadataTypePictureService metadataTypePictureService, ref Dictionary<long, string> dictDomainLabels)
    {
        Load(metadataInstance, language, metadataTypePictureService);
        Description = _fieldValueEvaluator.GetFieldValueForString(metadataInstance.GetDescription(targetLanguage: language), CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum.ForRendering, languageId: language.Id);
        var domainId = metadataInstance.GetDomainId();
        var domainIdValue = domainId.Value;
        if (!dictDomainLabels.TryGetValue(domainIdValue, out var label))
        {
            var domain = metadataInstance.GetDomain();
            // A missing domain is cached as an empty label, so the tooltip falls back to the main
            // label alone.
            label = domain != null ? domain.GetLabel(language) : string.Empty;
            dictDomainLabels.Add(domainIdValue, label);
        }

        DomainLabel = label;
        DomainId = domainIdValue;

        // ToolTip
        if (string.IsNullOrEmpty(DomainLabel))
        {
            ToolTipForMetadata = MainLabel;
        }
        else
        {
            // A main label of "Sales" in domain "Finance" gives "Sales (Finance)".
            ToolTipForMetadata = $"{MainLabel} ({DomainLabel})";
        }

        //Icons On Card
        if (metadataInstance.FieldValues.GetKpiDataFieldValue())
        {
            // Badges go into Base64Pictures in the order KPI, personal data, reference data,
            // ranking, each only when its own condition holds, so the list can stay empty.
            var kpiIcon
                = _browserExtensionService.GetBase64ForImage(
                    "media/FieldValues/kpiData.png");
            Base64Pictures.Add(kpiIcon);
        }
        
        if (metadataInstance.FieldValues.GetPersonalDataFieldValue())
        {
            var personalDataIcon
                = _browserExtensionService.GetBase64ForImage(
                    "media/FieldValues/personalData.png");
            Base64Pictures.Add(personalDataIcon);
        }

        // The reference badge needs both the type-level setting and the instance's own flag.
        if (metadataInstance.MetadataType.IsReferenceData)
        {
            if (metadataInstance.FieldValues.GetReferenceDataFieldValue())
            {
                var refDataIcon
                    = _browserExtensionService.GetBase64ForImage(
                        "media/FieldValues/refDataMetadata.png");
                Base64Pictures.Add(refDataIcon);
            }
        }

        var refRankIconURL = metadataInstance.FieldValues.GetRankingIcon();
        // The ranking icon path comes from the instance's values and is used only when ranking is
        // enabled on the type.
        if (metadataInstance.MetadataType.EnableRanking && !string.IsNullOrEmpty(refRankIconURL))
        {
            var rankIcon
                = _browserExtensionService.GetBase64ForImage(
                    refRankIconURL);
            Base64Pictures.Add(rankIcon);
        }
    }
}
