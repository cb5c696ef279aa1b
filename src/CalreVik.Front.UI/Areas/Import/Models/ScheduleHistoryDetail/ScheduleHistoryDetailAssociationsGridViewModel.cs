/*
 * Builds one grid row for an association touched by a schedule execution, showing the two metadata
 * instances it links with their labels, type icons, colors and redirect URLs. Load first fills the
 * shared execution fields through the base class. It then looks up both instances, their URLs and
 * their type icons in dictionaries the caller prepares, and finally formats the field-value
 * changes. An association that does not have exactly two elements is only logged.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.Extensions;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail;

public class ScheduleHistoryDetailAssociationsGridViewModel : ScheduleHistoryDetailGridViewModelBase
{
    /// <summary>
    /// A single static NLog logger shared by all rows; it is used only for the element-count
    /// warning.
    /// </summary>
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    public string FirstMetadataMainLabel { get; set; }

    public string FirstMetadataTypeLabel { get; set; }

    public string FirstMetadataTypeIconPath { get; set; }

    public string FirstMetadataTypeIconColor { get; set; }
    
    public long? FirstMetadataId { get; set; }

    public string FirstMetadataRedirectUrl { get; set; }

    public string SecondMetadataMainLabel { get; set; }
    
    public string SecondMetadataTypeLabel { get; set; }
    
    public string SecondMetadataTypeIconPath { get; set; }
    
    public string SecondMetadataTypeIconColor { get; set; }
    
    public long? SecondMetadataId { get; set; }
    
    public string SecondMetadataRedirectUrl { get; set; }

    public ScheduleHistoryDetailAssociationsGridViewModel(IMetadataUrlProvider metadataUrlProvider,
        IFieldValueHistoryService fieldValueHistoryService) : base(metadataUrlProvider,
        fieldValueHistoryService)
    {
    }

    /// <summary>
    /// Every lookup uses the dictionary indexer, so the caller must supply an instance for each
    /// element's metadata id, a URL for each instance and a picture for each type; a missing key
    /// throws KeyNotFoundException. metadataInstanceDictionary is passed by ref but is only read
    /// here.
    /// </summary>
    public void Load(ScheduleExecutionResult scheduleExecutionResult, AssociationInstance association,
        ref Dictionary<long, MetadataInstance> metadataInstanceDictionary,
        Dictionary<long, string> dicOfMetadataInstanceUrl,
        ConcurrentDictionary<long, string> dicOfMetadataTypePicture,
        Language importLanguage,
        Dictionary<long, string> valueListChoiceLabelDictionary,
        IValueListChoiceService valueListChoiceService)
    {
        InnerLoad(scheduleExecutionResult);

        // Only two-element associations fill the First and Second fields. With, for example, 3
        // elements, those fields stay null and the warning reports "has 3 elements".
        if (association.InstanceElements.Count == 2)
        {
            var firstInstanceElement = association.InstanceElements.FirstOrDefault();
            // Index 1 is in range because the count was just checked to be 2; the null test below
            // guards against null entries in the list.
            var secondInstanceElement = association.InstanceElements[1];

            if (firstInstanceElement != null && secondInstanceElement != null)
            {
                var firstMetadataInstance =
                    metadataInstanceDictionary[firstInstanceElement.MetadataId.GetValueOrThrow()];
                var secondMetadataInstance =
                    metadataInstanceDictionary[secondInstanceElement.MetadataId.GetValueOrThrow()];

                // The main labels are set even when a type is missing. The dictionary may hold
                // null instances, and the null-conditional calls then give null.
                FirstMetadataMainLabel = firstMetadataInstance?.GetMainLabel();
                SecondMetadataMainLabel = secondMetadataInstance?.GetMainLabel();

                var firstMetadataType = firstMetadataInstance?.MetadataType;
                var secondMetadataType = secondMetadataInstance?.MetadataType;

                // Labels, icons, colors, ids and URLs are filled only when both instances have a
                // type, so a row never shows one side without the other.
                if (firstMetadataType is not null && secondMetadataType is not null)
                {
                    FirstMetadataTypeLabel = firstMetadataType.GetLabel();
                    FirstMetadataTypeIconPath = dicOfMetadataTypePicture[firstMetadataType.Id.Value]; // donne l'url de l'image 
                    FirstMetadataTypeIconColor = firstMetadataType.Color;
                    FirstMetadataId = firstInstanceElement.MetadataId;
                    FirstMetadataRedirectUrl = dicOfMetadataInstanceUrl[firstMetadataInstance.Id.Value];

                    SecondMetadataTypeLabel = secondMetadataType.GetLabel();
                    SecondMetadataTypeIconPath = dicOfMetadataTypePicture[secondMetadataType.Id.Value];
                    SecondMetadataId = secondInstanceElement.MetadataId;
                    SecondMetadataRedirectUrl = dicOfMetadataInstanceUrl[secondMetadataInstance.Id.Value];
                    SecondMetadataTypeIconColor = secondMetadataType.Color;
                }
            }
        }
        else
        {
            Logger.Warn(
                $"Association with id {association.Id} has {association.InstanceElements.Count} elements");
        }

        // Field-value changes are formatted only for an Ok status. For any other status,
        // Information is not set here.
        if (scheduleExecutionResult.ScheduleExecutionResultStatus.InternalName ==
            ScheduleExecutionResultStatusEnum.Ok.ToString())
        {
            Information = FormatFieldValueChanges(scheduleExecutionResult.ScheduleExecutionId,
                association?.FieldValues, importLanguage, valueListChoiceLabelDictionary, valueListChoiceService);
        }
    }
}
