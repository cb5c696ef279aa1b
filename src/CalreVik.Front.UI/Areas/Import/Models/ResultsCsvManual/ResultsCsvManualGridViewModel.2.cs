/*
 * Builds one grid row that summarises a manual CSV import run from its execution history. Load
 * copies the add, update, warning, error and total counters for metadata and associations, plus
 * the general error and warning counts. It also sets the alias and the name of the user who
 * launched the run. It derives the start time and a duration string from the history timestamps.
 * Finally, it maps the schedule technology's internal name to a translated label. The two injected
 * services, the translation provider and the data type service, are only used by Load.
 */
using CalreVik.BLL.Core.DAL.Filters;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Framework.Consts;
using System;

namespace CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual
{
    public class ResultsCsvManualGridViewModel
    {
        private readonly IUITranslationProvider _translationProvider;
        private readonly IDataTypeService _dataTypeService;
        public ResultsCsvManualGridViewModel(IUITranslationProvider translationProvider,
            IDataTypeService dataTypeService)
        {
            _translationProvider = translationProvider;
            _dataTypeService = dataTypeService;
        }

        /// <summary>
        /// This constructor leaves both services unset. Load uses both of them, so only rows built
        /// with the other constructor can be loaded.
        /// </summary>
        public ResultsCsvManualGridViewModel()
        {
        }

        public long Id { get; set; }

        public string Technology { get; set; }

        public string Alias { get; set; }

        public string UserName { get; set; }

        public DateTime StartTime { get; set; }

        public string Duration { get; set; }

        public int MetadataInAdd { get; set; }

        public int MetadataInUpdate { get; set; }

        public int MetadataInWarning { get; set; }

        public int MetadataInError { get; set; }

        public int MetadataInTotal { get; set; }

        public int AssociationInAdd { get; set; }

        public int AssociationInUpdate { get; set; }

        public int AssociationInWarning { get; set; }

        public int AssociationInError { get; set; }

        public int AssociationInTotal { get; set; }

        public int GeneralInError { get; set; }

        public int GeneralInWarning { get; set; }

        internal void Load(ScheduleExecutionHistory scheduleExecutionHistory, ScheduleTechnology scheduleTechnology, string alias, User userLaunch)
        {
            Id = scheduleExecutionHistory.Id.Value;

            // Each history counter is nullable, and a missing count is shown as zero rather than
            // left empty.
            MetadataInAdd = scheduleExecutionHistory.MetadataInAdd ?? 0;
            MetadataInUpdate = scheduleExecutionHistory.MetadataInUpdate ?? 0;
            MetadataInWarning = scheduleExecutionHistory.MetadataInWarning ?? 0;
            MetadataInError = scheduleExecutionHistory.MetadataInError ?? 0;
            MetadataInTotal = scheduleExecutionHistory.MetadataInTotal ?? 0;

            AssociationInAdd = scheduleExecutionHistory.AssociationInAdd ?? 0;
            AssociationInUpdate = scheduleExecutionHistory.AssociationInUpdate ?? 0;
            AssociationInWarning = scheduleExecutionHistory.AssociationInWarning ?? 0;
            AssociationInError = scheduleExecutionHistory.AssociationInError ?? 0;
            AssociationInTotal = scheduleExecutionHistory.AssociationInTotal ?? 0;

            GeneralInError = scheduleExecutionHistory.GeneralError ?? 0;
            GeneralInWarning = scheduleExecutionHistory.GeneralWarning ?? 0;

            Alias = alias;
            // The name is joined with one space. A null first or last name adds nothing, so it
            // leaves only the other part and the space.
            UserName = userLaunch.FirstName + " " + userLaunch.LastName;

            var dateTimeDataType = _dataTypeService.GetByName("DateTime");
            var converter = new DataTypeConversionManager();
            // Both timestamps are needed. If either is missing, StartTime keeps DateTime's default
            // value and Duration stays null.
            if (scheduleExecutionHistory.StartTime.HasValue && scheduleExecutionHistory.EndTime.HasValue)
            {
                // The start time is written in the UTC storage format, passed through the DateTime
                // data type converter, and then parsed back into a DateTime.
                StartTime = DateTime.Parse(converter.GetStringValue(dateTimeDataType, scheduleExecutionHistory.StartTime?.ToString(StorageFormattingConsts.StringStorageDateTimeUtc)));
                var intervalCheckStatus = scheduleExecutionHistory.EndTime - scheduleExecutionHistory.StartTime;
                // The format prints only hours, minutes and seconds, and hh is the hour part of
                // the day. For example, a 25 h 3 min run shows as 01:03:00, and a run of 2 min 5 s
                // shows as 00:02:05.
                Duration = TimeSpan.FromMinutes(intervalCheckStatus.Value.TotalMinutes).ToString(@"hh\:mm\:ss");
            }


            // Only these four internal names get a label from the "Generic.Labels" group. Any
            // other name leaves Technology null.
            switch (scheduleTechnology.InternalName)
            {
                case "Csv_Metadata":
                    Technology = _translationProvider.GetLabel("Generic.Labels", "metadata", null);
                    break;
                case "Csv_Association":
                    Technology = _translationProvider.GetLabel("Generic.Labels", "Associations", null);
                    break;
                case "Csv_DataQuality":
                    Technology = _translationProvider.GetLabel("Generic.Labels", "DataQuality", null);
                    break;
                case "Csv_MetadataTranslations":
                    Technology = _translationProvider.GetLabel("Generic.Labels", "translations", null);
                    break;
                default:
                    break;
            }

        }
    }
}
