/*
 * Builds one row of the user favorites grid from a metadata instance. Load copies the id, main
 * label, domain and redirect URL. It then adds a picto for each of five flag fields whose icon
 * lookup returns a non-empty string, paired with a translated or computed label. One field key
 * string drives both GetIconForFieldKey and GetLabelForFieldKey, so a new picto needs a case in
 * both switches. MetadataTypeLabel, StateColor and MetadataTypePicture are not set here.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserFavorites
{
    public class UserFavoriteGridViewModel : IMetadataTypePictureViewModel
    {
        /// <summary>
        /// Records field keys that have no case in the icon or label switch.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public string MetadataLabel { get; set; }
        public long MetadataId { get; set; }
        public string MetadataTypeLabel { get; set; }
        public long? DomainId { get; set; }
        public string DomainLabel { get; set; }

        public string RedirectUrl { get; set; }
        public long Id { get; set; }
        public string StateColor { get; set; }
        public string MetadataTypePicture { get; set; }
        public DateTime? LastUpdateDateTime { get; set; }
        public bool HasSubMetadata { get; set; }

        /// <summary>
        /// Date only, in the current culture's short date format; an empty string when there is no
        /// update time.
        /// </summary>
        public string FormattedUpdateDate
        {
            get
            {
                if (LastUpdateDateTime.HasValue)
                {
                    return LastUpdateDateTime.Value.ToString("d");
                }
                return string.Empty;
            }
        }

        public List<PictoViewModel> Pictos { get; set; }
        /// <summary>
        /// Picto labels joined with a pipe, e.g. two pictos labelled A and B give A|B; Pictos is
        /// created by Load, so reading this before Load throws.
        /// </summary>
        public string AllPictoAsText
        {
            get
            {
                return string.Join("|", Pictos.Select(p => p.Label));
            }
        }

        /// <summary>
        /// MetadataInstance.Id must have a value. Pictos is recreated on each call, so a reused row
        /// keeps none of its earlier pictos.
        /// </summary>
        public void Load(MetadataInstance metadata, string domainLabel, IMetadataUrlProvider metadataUrlProvider, IUITranslationProvider translationProvider)
        {
            MetadataId = metadata.Id.Value;
            MetadataLabel = metadata.GetMainLabel();
            this.DomainId = metadata.GetDomainId();
            this.DomainLabel = domainLabel;
            this.RedirectUrl = metadataUrlProvider.GetUrl(metadata);

            Pictos = new List<PictoViewModel>();
            this.LoadPictos(metadata, translationProvider);
        }

        /// <summary>
        /// The order of these calls fixes the order of pictos in the row and in AllPictoAsText.
        /// </summary>
        private void LoadPictos(MetadataInstance metadata, IUITranslationProvider translationProvider)
        {
            AddPictoIfExist(metadata, "KPI", translationProvider);
            AddPictoIfExist(metadata, "PersonalData", translationProvider);
            AddPictoIfExist(metadata, "IsReferenceData", translationProvider);
            AddPictoIfExist(metadata, "Ranking", translationProvider);
            AddPictoIfExist(metadata, "ToolTechnology", translationProvider);
        }

        /// <summary>
        /// The label is computed only when an icon exists, so a field without an icon adds nothing
        /// and costs no label lookup.
        /// </summary>
        private void AddPictoIfExist(MetadataInstance metadata, string fieldKey, IUITranslationProvider translationProvider)
        {
            var icon = GetIconForFieldKey(metadata, fieldKey);
            if (!string.IsNullOrEmpty(icon))
            {
                Pictos.Add(new PictoViewModel()
                {
                    Label = GetLabelForFieldKey(metadata, fieldKey, translationProvider),
                    Icon = icon
                });
            }
        }

        private string GetIconForFieldKey(MetadataInstance metadata, string fieldKey)
        {
            switch (fieldKey)
            {
                case "KPI":
                    return metadata.FieldValues.GetKpiDataIcon();
                case "PersonalData":
                    return metadata.FieldValues.GetPersonalDataIcon();
                case "IsReferenceData":
                    return metadata.FieldValues.GetReferenceDataIcon();
                case "Ranking":
                    return metadata.FieldValues.GetRankingIcon();
                case "ToolTechnology":
                    bool isManagedTechnology;
                    return metadata.FieldValues.GetToolTechnologyIcon(out isManagedTechnology);
            }
            // Reached only for a key with no case; the null return means no picto is added.
            Logger.Error($"No existing icon for field key {fieldKey}");
            return null;
        }

        private string GetLabelForFieldKey(MetadataInstance metadata, string fieldKey, IUITranslationProvider translationProvider)
        {
            switch (fieldKey)
            {
                case "KPI":
                    return translationProvider.GetLabel("Generic.Labels", "kpiLabel");
                case "PersonalData":
                    return translationProvider.GetLabel("Generic.Labels", "personalDataLabel");
                case "IsReferenceData":
                    return translationProvider.GetLabel("Generic.Labels", "referenceDataLabel");
                case "Ranking":
                    // Ranking and tool technology labels come from the instance's own field
                    // values, read with its DeletionId, instead of from the translation provider.
                    return metadata.FieldValues.GetRanking(metadata.DeletionId).GetLabel();
                case "ToolTechnology":
                    return metadata.FieldValues.GetToolTechnologyLabel(metadata.DeletionId);
            }
            Logger.Error($"No existing icon for field key {fieldKey}");
            return string.Empty;
        }
    }
}
