/*
 * Builds one data quality grid row from an association whose definition is marked as data quality;
 * other associations leave every field unset. A qualifying association must have exactly three
 * elements. Each element is resolved from the caller's metadata dictionary, and MappingMetadata
 * sorts it into a campaign, control or other slot by the internal name of its metadata type.
 * LoadValues then reads the quality value and date from the association's active field values,
 * using the two fields the caller passes in.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Framework.Extensions;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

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
        public string MetadataRedirectUrl { get; set; }
        public double? QualityValue { get; set; }
        public string QualityDate { get; set; }

        public ScheduleHistoryDetailDataQualityGridViewModel(IMetadataUrlProvider metadataUrlProvider, IFieldValueHistoryService fieldValueHistoryService) : base(metadataUrlProvider, fieldValueHistoryService)
        {
        }

        public void Load(ScheduleExecutionResult scheduleExecutionResult,
                         AssociationInstance association,
                         ref Dictionary<long, MetadataInstance> metadataInstanceDictionary,
                         Dictionary<long, string> dicOfMetadataInstanceUrl,
                         ConcurrentDictionary<long, string> dicOfMetadataTypePicture,
                         Field qualityValueField,
                         Field qualityDateField)
        {
            // InnerLoad sits inside this check, so even the shared execution fields stay empty for
            // an association that is not marked as data quality.
            if (association.AssociationDefinition.IsDataQuality)
            {
                InnerLoad(scheduleExecutionResult);

                // Any count other than three logs a warning and leaves the metadata and quality
                // fields empty.
                if (association.InstanceElements.Count == 3)
                {
                    var firstAssociationInstanceElement  = association.InstanceElements.FirstOrDefault();
                    var secondAssociationInstanceElement = association.InstanceElements[1];
                    var thirdAssociationInstanceElement  = association.InstanceElements[2];
                    if (firstAssociationInstanceElement != null 
                        && secondAssociationInstanceElement != null
                        && thirdAssociationInstanceElement != null)
                    {
                        // A metadata id missing from the dictionary makes the indexer throw
                        // KeyNotFoundException. A null stored instance is skipped by
                        // MappingMetadata.
                        var firstMetadataInstance = metadataInstanceDictionary[firstAssociationInstanceElement.MetadataId
                                                                                                    .GetValueOrThrow()];

                        var secondMetadataInstance = metadataInstanceDictionary[secondAssociationInstanceElement.MetadataId
                                                                                                     .GetValueOrThrow()];

                        var thirdMetadataInstance = metadataInstanceDictionary[thirdAssociationInstanceElement.MetadataId
                                                                                                    .GetValueOrThrow()];

                        // The three calls run in element order, and each writes the slot for its
                        // type, so two elements of one type keep the later one's values. For
                        // example, Controls elements in first and third place leave the third's
                        // id, label and URL.
                        MappingMetadata(firstMetadataInstance, dicOfMetadataInstanceUrl, dicOfMetadataTypePicture);
                        MappingMetadata(secondMetadataInstance, dicOfMetadataInstanceUrl, dicOfMetadataTypePicture);
                        MappingMetadata(thirdMetadataInstance, dicOfMetadataInstanceUrl, dicOfMetadataTypePicture);

                        // Quality values load only when all three elements exist, and only after
                        // the metadata slots are filled.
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
        /// A null field argument skips that value entirely. A missing quality value is logged and
        /// left null, while a missing date throws, which ends the whole Load.
        /// </summary>
        private void LoadValues(AssociationInstance association, Field qualityValueField, Field qualityDateValue)
        {
            if (qualityValueField != null)
            {
                var valueField = association.FieldValues.GetActiveFieldValue(qualityValueField);
                if (valueField != null)
                {
                    QualityValue = valueField.GetValueAs<double>();
                }
                else
                {
                    Logger.Debug("There was no value defined for QualityValue on entry " + association.PrintableIdentifier);
                    QualityValue = null;
                }
            }

            if (qualityDateValue != null)
            {
                // Asks for no default value, so an absent date reaches the throw below instead of
                // being replaced.
                var valueField = association.FieldValues.GetActiveFieldValue(qualityDateValue, returnDefaultValIfNoFieldValue: false);
                if (valueField != null)
                {
                    // A null converted date becomes the default DateTime before formatting. The
                    // "d" format gives the current culture's short date pattern.
                    QualityDate = valueField.GetValueAs<DateTime>(returnDefaultValIfNoFieldValue: false)
                                            .GetValueOrDefault().ToString("d");
                }
                else
                {
                    throw new Exception("There was no date defined for QualityDate on entry " + association.PrintableIdentifier);
                }
            }
        }

        /// <summary>
        /// Sorts one metadata instance into the campaign, control or other slot by an exact,
        /// case-sensitive match on its type's internal name. A null instance changes nothing.
        /// </summary>
        private void MappingMetadata(MetadataInstance              metadata,
                                     Dictionary<long, string>      dicOfMetadataInstanceUrl,
                                     ConcurrentDictionary<long, string> dicOfMetadataTypePicture)
        {
            if (metadata != null)
            {
                // The campaign and control slots keep only the id, label and URL, with no type
                // label or icon.
                if (metadata.MetadataType.InternalName == "Campaigns")
                {
                    CampaignMetadataId = metadata.Id;
                    CampaignMetadataMainLabel = metadata.GetMainLabel();
                    CampaignMetadataRedirectUrl = dicOfMetadataInstanceUrl[metadata.Id.GetValueOrThrow()];
                }
                else if (metadata.MetadataType.InternalName == "Controls")
                {
                    ControlMetadataId = metadata.Id;
                    ControlMetadataMainLabel = metadata.GetMainLabel();
                    ControlMetadataRedirectUrl = dicOfMetadataInstanceUrl[metadata.Id.GetValueOrThrow()];
                }
                else
                {
                    // Only this slot records the type label and icon. The icon is keyed by
                    // MetadataTypeId, so dicOfMetadataTypePicture must hold that id.
                    MetadataId = metadata.Id;
                    MetadataMainLabel = metadata.GetMainLabel();
                    MetadataTypeLabel = metadata.MetadataType.GetLabel();
                    MetadataTypeIconPath = dicOfMetadataTypePicture[metadata.MetadataTypeId.GetValueOrThrow()];
                    MetadataRedirectUrl = dicOfMetadataInstanceUrl[metadata.Id.GetValueOrThrow()];
                }
            }
        }
    }
}
