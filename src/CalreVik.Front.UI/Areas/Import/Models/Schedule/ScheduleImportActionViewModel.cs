/*
 * View model for creating or editing a scheduled import action. It extends the schedule trigger
 * model with agent choices, discovered elements, CSV import options and API-client settings. Each
 * constructor first sets a settings list for Parameter and then calls DefaultConstructor, which
 * gives the collections empty values. The parameterless Load override fills the trigger data
 * through the base class and then lists the schedule agents, which needs the agent and technology
 * services that only the four-argument constructor stores. The edit overload instead copies the
 * description, priority and id from a stored schedule.
 */
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.ScheduleTriggerModelService;
using CalreVik.Front.UI.Areas.Common.Models.ScheduleTrigger;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Text.Json;

namespace CalreVik.Front.UI.Areas.Import.Models.Schedule;

public class ScheduleImportActionViewModel : SchedulesTriggerModel, IParameterFileViewModel, IImportFilesViewModel
{
    /// <summary>
    /// Starts at 5 and keeps that value until the edit Load copies a stored schedule's priority.
    /// </summary>
    public int Priority { get; set; } = 5;

    /// <summary>
    /// Only the four-argument constructor sets these two services; the other constructors leave
    /// both null, so LoadScheduleAgents can run only on instances built with the services.
    /// </summary>
    private IScheduleTechnologyService _scheduleTechnologyService;
    private IScheduleAgentService _scheduleAgentService;
    public bool ColumnHeader { get; set; } = true;

    public ScheduleImportActionViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
    {
        Parameter = new SettingsListModel(httpContextAccessor);
        DefaultConstructor();
    }

    public ScheduleImportActionViewModel(IScheduleTriggerModelService scheduleTriggerModelService,
        IScheduleTechnologyService scheduleTechnologyService,
        IScheduleAgentService scheduleAgentService, IHttpContextAccessor httpContextAccessor) : base(
        scheduleTriggerModelService, httpContextAccessor)
    {
        _scheduleTechnologyService = scheduleTechnologyService;
        _scheduleAgentService = scheduleAgentService;
        Parameter = new SettingsListModel(httpContextAccessor);
        DefaultConstructor();
    }

    public ScheduleImportActionViewModel() : base()
    {
        Parameter = new SettingsListModel();
        DefaultConstructor();
    }

    /// <summary>
    /// Shared final step of all three constructors. It gives every list an empty value so views can
    /// enumerate them, and it marks the import as not manual. Each constructor sets Parameter
    /// before calling this.
    /// </summary>
    void DefaultConstructor()
    {
        DiscoverElements = new List<DiscoverElementsActionViewModel>();
        ScheduleAgent = new List<SelectListItem>();
        MetadataTypes = new List<SelectListItem>();
        Languages = new List<SelectListItem>();
        Columns = new List<ImportFilesColumnsViewModel>();
        Separator = new List<SelectListItem>();
        AssociationElements = new List<ImportAssociationElementViewModel>();
        ImportFlowColumns = new ImportFlowColumnsViewModel();
        IsManualImport = false;
    }

    
    public string SelectedScheduleIds { get; set; }
    
    /// <summary>
    /// Parses the semicolon-separated ids on every read: "3;7" gives [3, 7] and null gives null. An
    /// empty string, or any empty or non-numeric part, makes long.Parse throw FormatException.
    /// </summary>
    public List<long> SelectedScheduleIdsList => SelectedScheduleIds?.Split(';').Select(s => long.Parse(s)).ToList();

    public List<DatabaseIntermediaire> SelectableDataBases { get; set; }

    public string DataBasesSelected { get; set; }

    public long? ScheduleAgentSelected { get; set; }

    public List<SelectListItem> ScheduleAgent { get; set; }

    public bool NoScheduleAgent { get; set; }

    public SettingsListModel Parameter { get; set; }
    public string ActiveMenuPath { get; set; }

    public List<DiscoverElementsActionViewModel> DiscoverElements { get; set; }

    public string Description { get; set; }

    public string RollBack { get; set; }

    public string ErrorConnection { get; set; }

    public List<ScheduleTechnologyViewModel> ScheduleTechnologiesChoices { get; set; }
        
    public List<ScheduleConnectionViewModel> ScheduleConnectorsChoices { get; set; }



    #region Surcharge méthode PArent

    /// <summary>
    /// Runs the base trigger loading first and then appends the agents. ScheduleAgent is never
    /// cleared, so calling Load twice adds every agent twice.
    /// </summary>
    public override void Load(List<string> excludeFrequencies = null)
    {
        base.Load(excludeFrequencies);
        LoadScheduleAgents();
    }

    private void LoadScheduleAgents()
    {
        var scheduleAgents = _scheduleAgentService.GetAll();

        // True exactly when GetAll returns an empty sequence; in that case the select list built
        // below stays empty.
        NoScheduleAgent = !scheduleAgents.Any();

        // When a technology is already chosen through the inherited property, its default agent
        // replaces any earlier ScheduleAgentSelected value.
        if (this.ScheduleTechnologySelected != null)
        {
            
            var scheduleTechnology = _scheduleTechnologyService.GetById(
                (long)this.ScheduleTechnologySelected, false, false);

            this.ScheduleAgentSelected = scheduleTechnology.DefaultScheduleAgentId;
        }

        foreach (var scheduleAgent in scheduleAgents)
        {
            // Each agent becomes an option whose value is its id as text and whose text is its
            // internal name. Reading Id.Value requires every returned agent to have an id.
            var item = new SelectListItem()
            {
                Value = scheduleAgent.Id.Value.ToString(),
                Text = scheduleAgent.InternalName
            };
            this.ScheduleAgent.Add(item);
        }
    }
    #endregion


    #region Edition

    /// <summary>
    /// Edit path: the base fills the trigger fields using the user's time zone, then the
    /// description, priority and id are copied from the stored schedule. This overload does not
    /// fill the agent list.
    /// </summary>
    public void Load(CalreVik.BLL.Core.Entities.Scheduler.ScheduleTrigger scheduleTrigger,
        CalreVik.BLL.Core.Entities.Scheduler.Schedule schedule, string userTimezone)
    {
        base.Load(scheduleTrigger, userTimezone);

        this.Description = schedule.Description;

        this.Priority = schedule.Priority;

        this.ScheduleId = schedule.Id;
    }

    #endregion

    #region Import CSV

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

    public bool DisableAllElements { get; set; }

    public bool AutoMapping { get; set; }

    public string Message { get; set; }

    public string LabelLanguageSelected { get; set; }

    public string LabelMetadataTypeSelected { get; set; }

    public List<ImportFilesColumnsViewModel> Columns { get; set; }

    public List<SelectListItem> Fields { get; set; }

    public bool FilterAvailable { get; set; }

    public CsvImportTypeEnum CsvImportType { get; set; }

    public bool CreateParentMetadataOption { get; set; }

    public string MetadataTypeAncestrySelected { get; set; }

    public string MetadataTypeAncestryLabelSelected { get; set; }

    public List<ImportAssociationElementViewModel> AssociationElements { get; set; }

    public ImportFlowColumnsViewModel ImportFlowColumns { get; set; }

    /// <summary>
    /// Technology of an import through its API client.
    /// </summary>
    public ScheduleImportTechnologyViewModel ScheduleTechnology { get; set; }

    /// <summary>
    /// Settings sent to the technology's API client, each with its definition.
    /// </summary>
    public List<(CalreVik.BLL.Core.Entities.Settings.Abstractions.ISettingDefinition SettingDefinition, object Value)> DiscoverSettings { get; set; } = new();

    #endregion
}
