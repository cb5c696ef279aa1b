/*
 * Builds one grid row for an association touched by a schedule execution. Load fills the shared
 * execution fields through InnerLoad. For an association with exactly two elements, it then
 * resolves each element's metadata instance from the caller's dictionary and reads its label, type
 * label, type icon and URL from the caller's lookup tables. Any other element count only logs a
 * warning. When the execution result status is COMPLETE, the association's field value changes are
 * formatted into Information.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Framework.Extensions;
using NLog;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail
{
    public class ScheduleHistoryDetailAssociationsGridViewModel : ScheduleHistoryDetailGridViewModelBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public string FirstMetadataMainLabel { get; set; }
        public string FirstMetadataTypeLabel { get; set; }
        public string FirstMetadataTypeIconPath { get; set; }
        public long? FirstMetadataId { get; set; }
        public string FirstMetadataRedirectUrl { get; set; }
        public string SecondMetadataMainLabel { get; set; }
        public string SecondMetadataTypeLabel { get; set; }
        public string SecondMetadataTypeIconPath { get; set; }
        public long? SecondMetadataId { get; set; }
        public string SecondMetadataRedirectUrl { get; set; }

        public ScheduleHistoryDetailAssociationsGridViewModel(IMetadataUrlProvider metadataUrlProvider, IFieldValueHistoryService fieldValueHistoryService) : base(metadataUrlProvider, fieldValueHistoryService)
        {
        }

        public void Load(ScheduleExecutionResult scheduleExecutionResult,
                         AssociationInstance association,
                         ref Dictionary<long, MetadataInstance> metadataInstanceDictionary,
                         Dictionary<long, string> dicOfMetadataInstanceUrl,
                         ConcurrentDictionary<long, string> dicOfMetadataTypePicture,
                         long importLanguageId)
        {
            // The execution fields are set first, whatever the shape of the association.
            InnerLoad(scheduleExecutionResult);

            // Only two-element associations fill the first and second columns. For example, three
            // elements leave every metadata field null and log a warning.
            if (association.InstanceElements.Count == 2)
            {
                var firstAssociationInstanceElement  = association.InstanceElements.FirstOrDefault();
                var secondAssociationInstanceElement = association.InstanceElements[1];
                if (firstAssociationInstanceElement != null && secondAssociationInstanceElement != null)
                {
                    // Each element must carry a metadata id that is a key of the dictionary, or
                    // the indexer throws KeyNotFoundException. The stored instance itself may be
                    // null.
                    var firstMetadataInstance = metadataInstanceDictionary[firstAssociationInstanceElement.MetadataId
                                                                               .GetValueOrThrow()];
                    var secondMetadataInstance = metadataInstanceDictionary[secondAssociationInstanceElement.MetadataId
                                                                                .GetValueOrThrow()];

                    // Main labels are filled even when a type is missing. The null-conditional
                    // leaves a label null for a null instance.
                    FirstMetadataMainLabel = firstMetadataInstance?.GetMainLabel();
                    SecondMetadataMainLabel = secondMetadataInstance?.GetMainLabel();

                    var firstMetadataType  = firstMetadataInstance?.MetadataType;
                    var secondMetadataType = secondMetadataInstance?.MetadataType;
                    // Type label, icon, id and URL are set for both sides or for neither, so a row
                    // never shows one side's type without the other's. The icon table must hold
                    // both type ids and the URL table both instance ids.
                    if (firstMetadataType != null && secondMetadataType != null)
                    {
                        FirstMetadataTypeLabel = firstMetadataType.GetLabel();
                        FirstMetadataTypeIconPath = dicOfMetadataTypePicture[firstMetadataType.Id.GetValueOrThrow()];
                        FirstMetadataId = firstAssociationInstanceElement.MetadataId;
                        FirstMetadataRedirectUrl = dicOfMetadataInstanceUrl[firstMetadataInstance
                                                                                .Id.GetValueOrThrow()];

                        SecondMetadataTypeLabel = secondMetadataType.GetLabel();
                        SecondMetadataTypeIconPath = dicOfMetadataTypePicture[secondMetadataType.Id.GetValueOrThrow()];
                        SecondMetadataId = secondAssociationInstanceElement.MetadataId;
                        SecondMetadataRedirectUrl = dicOfMetadataInstanceUrl[secondMetadataInstance
                                                                                 .Id.GetValueOrThrow()];
                    }
                }
            }
            else
            {
                Logger.Warn($"Association with id {association.Id} has {association.InstanceElements.Count} elements");
            }

            // Compares the status internal name with the name of the COMPLETE enum member. Any
            // other status leaves Information untouched here.
            if (scheduleExecutionResult.ScheduleExecutionResultStatus.InternalName ==
                Contracts.Constants.Scheduler.ScheduleExecutionResultStatusEnum.COMPLETE.ToString())
            {
                Information = FormatFieldValueChanges(scheduleExecutionResult.ScheduleExecutionId, association?.FieldValues, importLanguageId);
            }
        }
    }
}
