/*
 * Backs the schedule import form, combining the trigger settings inherited from
 * SchedulesTriggerModel with schedule data (priority, description, agent) and file import options
 * (file, separator, columns, metadata type, language, associations). Both constructors start most
 * list properties empty and set IsManualImport to false. SelectableDataBases,
 * ScheduleTechnologiesChoices and Fields are left null. Only the service-taking constructor sets
 * the technology and agent services, which Load(excludeFrequencies) needs to fill the agent list.
 * The three-argument Load first runs the two-argument trigger overload, then copies the schedule's
 * own description, priority and id.
 */
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.Schedule
{
    public class ScheduleImportActionViewModel : SchedulesTriggerModel, IImportFilesViewModel, IParameterFileViewModel
    {
        /// <summary>
        /// Used only by LoadScheduleAgents. This is null when the parameterless constructor built
        /// the instance.
        /// </summary>
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IScheduleAgentService      _scheduleAgentService;

        #region Constructors

        /// <summary>
        /// Leaves both services null, so Load(excludeFrequencies) cannot fill the agent list on an
        /// instance built this way. The list setup here must stay in step with the other
        /// constructor.
        /// </summary>
        public ScheduleImportActionViewModel()
        {
            Parameter = new SettingsListModel();
            DiscoverElements = new List<DiscoverElementsActionViewModel>();
            ScheduleAgent = new List<SelectListItem>();
            MetadataTypes = new List<SelectListItem>();
            Languages = new List<SelectListItem>();
            Columns = new List<ImportFilesColumnsViewModel>();
            Separator = new List<SelectListItem>();
            AssociationElements = new List<ImportAssociationElementViewModel>();
            IsManualImport = false;
        }

        /// <summary>
        /// Passes the trigger service to the base model and keeps the technology and agent services
        /// for LoadScheduleAgents.
        /// </summary>
        public ScheduleImportActionViewModel(IScheduleTriggerModelService scheduleTriggerModelService,
                                             IScheduleTechnologyService   scheduleTechnologyService,
                                             IScheduleAgentService        scheduleAgentService) :
            base(scheduleTriggerModelService)
        {
            _scheduleTechnologyService = scheduleTechnologyService;
            _scheduleAgentService = scheduleAgentService;

            Parameter = new SettingsListModel();
            DiscoverElements = new List<DiscoverElementsActionViewModel>();
            ScheduleAgent = new List<SelectListItem>();
            MetadataTypes = new List<SelectListItem>();
            Languages = new List<SelectListItem>();
            Columns = new List<ImportFilesColumnsViewModel>();
            Separator = new List<SelectListItem>();
            AssociationElements = new List<ImportAssociationElementViewModel>();
            IsManualImport = false;
        }

        #endregion

        /// <summary>
        /// Defaults to 5 until the three-argument Load copies the schedule's own priority.
        /// </summary>
        public int Priority { get; set; } = 5;

        public List<DatabaseIntermediaire> SelectableDataBases { get; set; }
        public string DataBasesSelected { get; set; }

        public long? ScheduleAgentSelected { get; set; }
        public List<SelectListItem> ScheduleAgent { get; set; }
        public SettingsListModel Parameter { get; set; }
        public string ActiveMenuPath { get; set; }
        public List<DiscoverElementsActionViewModel> DiscoverElements { get; set; }
        public string Description { get; set; }
        public string RollBack { get; set; }

        public List<ScheduleTechnologyViewModel> ScheduleTechnologiesChoices { get; set; }

        /// <summary>
        /// Runs the base trigger load first. It then fills the agent choices and, when a technology
        /// is selected, applies that technology's default agent.
        /// </summary>
        public override void Load(List<string> excludeFrequencies = null)
        {
            base.Load(excludeFrequencies);
            LoadScheduleAgents();
        }

        private void LoadScheduleAgents()
        {
            var scheduleAgents = _scheduleAgentService.GetAll();

            // A selected technology's default agent replaces any ScheduleAgentSelected value, even
            // one already bound; with no technology the current value stays. The technology must
            // exist, because its DefaultScheduleAgentId is read without a null check.
            if (ScheduleTechnologySelected.HasValue)
            {
                var scheduleTechnology = _scheduleTechnologyService.GetById(ScheduleTechnologySelected.Value);
                ScheduleAgentSelected = scheduleTechnology.DefaultScheduleAgentId;
            }

            // Appends one option per agent, using the id as text for the value and the internal
            // name for the label. The list is not cleared first, so a second call adds every agent
            // again.
            foreach (var scheduleAgent in scheduleAgents)
            {
                var item = new SelectListItem
                {
                    Value = scheduleAgent.Id.Value.ToString(),
                    Text = scheduleAgent.InternalName
                };
                ScheduleAgent.Add(item);
            }
        }

        /// <summary>
        /// Fills the trigger part through the two-argument Load overload. It then takes the
        /// description, priority and schedule id from the schedule, replacing the default priority
        /// of 5.
        /// </summary>
        public void Load(
            CalreVik.BLL.Core.Entities.Scheduler.ScheduleTrigger scheduleTrigger,
            CalreVik.BLL.Core.Entities.Scheduler.Schedule schedule,
            string userTimezone)
        {
            Load(scheduleTrigger, userTimezone);
            Description = schedule.Description;
            Priority = schedule.Priority;
            ScheduleId = schedule.Id;

        }

        public long? MetadataTypeId { get; set; }

        public long? AssociationDefinitionId { get; set; }
        

        public string AssociationDefinitionLabel { get; set; }

        public bool IsManualImport { get; set; }

        public List<SelectListItem> MetadataTypes { get; set; }
        public List<SelectListItem> Languages { get; set; }

        public long? LanguageId { get; set; }
        public IFormFile File { get; set; }
        public string FileName { get; set; }
        public string PathFileTemp { get; set; }
        public List<SelectListItem> Separator { get; set; }

        public string SeparatorSelected { get; set; }

        public string OtherSeparator { get; set; }

        /// <summary>
        /// Defaults to true, while the other import flags here default to false.
        /// </summary>
        public bool ColumnHeader { get; set; } = true;

        public bool DisableAllElements { get; set; }

        public bool AutoMapping { get; set; }

        public string Message { get; set; }

        public string LabelLanguageSelected { get; set; }

        public string LabelMetadataTypeSelected { get; set; }

        public List<ImportFilesColumnsViewModel> Columns { get; set; }

        public List<SelectListItem> Fields { get; set; }

        public CsvImportTypeEnum CsvImportType { get; set; }

        public bool CreateParentMetadataOption { get; set; }

        public string MetadataTypeAncestrySelected { get; set; }

        public string MetadataTypeAncestryLabelSelected { get; set; }

        public List<ImportAssociationElementViewModel> AssociationElements { get; set; }
    }
}
