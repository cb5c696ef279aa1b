/*
 * Fills one data-quality row of an execution detail grid from a result and the association it
 * concerns. Load first sets the shared status and message through InnerLoad. For a data-quality
 * association with exactly three elements, it then looks up each element's metadata in the
 * caller's dictionary and hands each to MappingMetadata, which routes it to the campaign, control
 * or target columns by its type's internal name. Finally it reads the quality value and date from
 * the association's field values. The caller must prepare the instance, URL and type picture
 * dictionaries so every looked-up id is present, since each lookup uses the indexer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Framework.Extensions;
using NLog;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Services.FieldValues;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public class ScheduleHistoryDetailDataQualityGridViewModel : ScheduleHistoryDetailGridViewModelBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public long? CampaignMetadataId { get; set; }
        public string CampaignMetadataMainLabel { get; set; }
        public string CampaignMetadataRedirectUrl { get; set; }

        public long? ControlMetadataId { get; set; }
        public string ControlMetadataMainLabel { get; set; }
        public string ControlMetadataRedirectUrl { get; set; }

        public long? MetadataId { get; set; }
        public string MetadataMainLabel { get; set; }
        public string MetadataTypeLabel { get; set; }
        public string MetadataTypeIconPath { get; set; }
        public string MetadataTypeIconColor { get; set; }
        public string MetadataRedirectUrl { get; set; }

        public double? QualityValue { get; set; }
        public string QualityDate { get; set; }

        public ScheduleHistoryDetailDataQualityGridViewModel(IMetadataUrlProvider metadataUrlProvider, IFieldValueHistoryService fieldValueHistoryService) : base(metadataUrlProvider, fieldValueHistoryService)
        {
        }

        public void Load(ScheduleExecutionResult scheduleExecutionResult, AssociationInstance association,
            ref Dictionary<long, MetadataInstance> metadataInstanceDictionary, Dictionary<long, string> dicOfMetadataInstanceUrl,
            ConcurrentDictionary<long, string> dicOfMetadataTypePicture, Field qualityValueField, Field qualityDateField)
        {
            // Associations that are not data-quality leave the row fully empty, status included,
            // because InnerLoad is only reached inside this branch.
            if (association.AssociationDefinition.IsDataQuality)
            {
                InnerLoad(scheduleExecutionResult);
                // Only a three-element association is mapped; any other count is logged as a
                // warning, and the row keeps just its status and message.
                if (association.InstanceElements.Count == 3)
                {
                    // Elements are taken by position, but which columns they fill is decided later
                    // by metadata type, not by this order.
                    AssociationInstanceElement campaignAssociationInstanceElement =
                        association.InstanceElements.FirstOrDefault();
                    AssociationInstanceElement controlAssociationInstanceElement =
                        association.InstanceElements[1];
                    AssociationInstanceElement metadataAssociationInstanceElement =
                        association.InstanceElements[2];
                    if (campaignAssociationInstanceElement != null &&
                        controlAssociationInstanceElement != null &&
                        metadataAssociationInstanceElement != null)
                    {
                        // Each MetadataId is unwrapped through GetValueOrThrow and read with the
                        // dictionary indexer, which throws KeyNotFoundException for an id the
                        // caller did not load.
                        MetadataInstance campaignMetadata = metadataInstanceDictionary[campaignAssociationInstanceElement.MetadataId.GetValueOrThrow()];
                        MetadataInstance controlMetadata = metadataInstanceDictionary[controlAssociationInstanceElement.MetadataId.GetValueOrThrow()];
                        MetadataInstance metadata = metadataInstanceDictionary[metadataAssociationInstanceElement.MetadataId.GetValueOrThrow()];
                        MappingMetadata(campaignMetadata, dicOfMetadataInstanceUrl, dicOfMetadataTypePicture);
                        MappingMetadata(controlMetadata, dicOfMetadataInstanceUrl, dicOfMetadataTypePicture);
                        MappingMetadata(metadata, dicOfMetadataInstanceUrl, dicOfMetadataTypePicture);
                        LoadValues(association, qualityValueField, qualityDateField);
                    }
                }
                else
                {
                    Logger.Warn($"Association with id {association.Id} has {association.InstanceElements.Count} elements");
                }
            }
        }

        /// <summary>
        /// A null field skips its part and leaves the matching property as it was. A missing
        /// quality value is accepted and logged at debug level, but a missing quality date throws
        /// and aborts the whole row load.
        /// </summary>
        private void LoadValues(AssociationInstance association,
            Field qualityValueField,
            Field qualityDateValue)
        {
            if (qualityValueField != null)
            {
                var qualityValue = association.FieldValues.GetActiveFieldValue(qualityValueField, null, true);
                if (qualityValue != null)
                {
                    QualityValue = qualityValue.GetValueAs<double>(true);
                }
                else
                {
                    Logger.Debug("There was no value defined for QualityValue on entry " + association.PrintableIdentifier);
                    QualityValue = null;
                }
            }

            if (qualityDateValue != null)
            {
                var qualityDate = association.FieldValues.GetActiveFieldValue(qualityDateValue, null, false);
                if (qualityDate != null)
                {
                    // "d" is the short date pattern of the current culture; GetValueOrDefault
                    // makes the default DateTime get formatted when the conversion yields no date.
                    QualityDate = qualityDate.GetValueAs<DateTime>(false).GetValueOrDefault().ToString("d");
                }
                else
                {
                    throw new Exception("There was no date defined for QualityDate on entry " + association.PrintableIdentifier);
                }
            }
        }

        /// <summary>
        /// A null metadata is ignored. Campaign and control metadata fill only id, label and URL;
        /// any other type also fills the type label, the icon path from the picture dictionary
        /// keyed by MetadataTypeId, and the color. Because routing is by type name, two elements of
        /// the same type make the later call overwrite the earlier one.
        /// </summary>
        private void MappingMetadata(MetadataInstance metadata, Dictionary<long, string> dicOfMetadataInstanceUrl, ConcurrentDictionary<long, string> dicOfMetadataTypePicture)
        {
            if (metadata != null)
            {
                if (metadata.MetadataType.InternalName == "Campaigns")
                {
                    CampaignMetadataId = metadata.Id;
                    CampaignMetadataMainLabel = metadata.GetMainLabel();
                    CampaignMetadataRedirectUrl = dicOfMetadataInstanceUrl[metadata.Id.Value];
                }
                else if (metadata.MetadataType.InternalName == "Controls")
                {
                    ControlMetadataId = metadata.Id;
                    ControlMetadataMainLabel = metadata.GetMainLabel();
                    ControlMetadataRedirectUrl = dicOfMetadataInstanceUrl[metadata.Id.Value];
                }
                else
                {
                    MetadataId = metadata.Id;
                    MetadataMainLabel = metadata.GetMainLabel();
                    MetadataTypeLabel = metadata.MetadataType.GetLabel();
                    MetadataTypeIconPath = dicOfMetadataTypePicture[metadata.MetadataTypeId.Value];
                    MetadataTypeIconColor = metadata.MetadataType.Color;
                    MetadataRedirectUrl = dicOfMetadataInstanceUrl[metadata.Id.Value];
                }
            }
        }
    }
}
