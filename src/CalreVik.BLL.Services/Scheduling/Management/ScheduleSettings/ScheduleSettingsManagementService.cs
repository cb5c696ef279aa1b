/*
 * Adds, updates and deletes schedule settings after checking that the referenced setting
 * definition, connector and schedule exist. Save and Delete follow the same path: a null entry
 * gives Error at once, while a failed check raises an exception inside a try. The catch logs that
 * exception and turns it into an error status, so neither method throws to its caller. On success
 * the result carries the setting id, a status and the setting definition's label.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using NLog;
using System;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings
{
    public class ScheduleSettingsManagementService : IScheduleSettingsManagementService
    {
        #region Logger

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Fields

        private readonly IScheduleSettingService _scheduleSettingService;

        private readonly ISettingDefinitionService _settingDefinitionService;

        private readonly IScheduleService _scheduleService;

        private readonly IScheduleConnectorService _scheduleConnectorService;

        #endregion

        #region Constructor

        public ScheduleSettingsManagementService(IScheduleSettingService scheduleSettingService,
            ISettingDefinitionService settingDefinitionService,
            IScheduleService scheduleService,
            IScheduleConnectorService scheduleConnectorService)
        {
            _scheduleSettingService = scheduleSettingService;
            _settingDefinitionService = settingDefinitionService;
            _scheduleService = scheduleService;
            _scheduleConnectorService = scheduleConnectorService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// IsNew chooses between creating and updating: a new ScheduleSetting receives the setting
        /// definition service through its constructor, while an existing one is loaded by Id.
        /// </summary>
        public ScheduleSettingsManagementResult Save(ScheduleSettingsEntry scheduleSettingsEntry)
        {
            ScheduleSettingsManagementResult scheduleSettingsManagementResult = new ScheduleSettingsManagementResult();
            if (scheduleSettingsEntry != null)
            {
                try
                {
                    ISettingDefinition settingDefinition = _settingDefinitionService.GetById(scheduleSettingsEntry.SettingDefinitionId, true, false);

                    // A definition is always required, and its label is read at the end, so this
                    // check keeps that later GetLabel call from running on null.
                    if (settingDefinition == null)
                        throw new ArgumentNullException(nameof(scheduleSettingsEntry.SettingDefinitionId));

                    // Connector and schedule ids are optional; each is checked only when given,
                    // and a missing record is reported through ArgumentNullException, which the
                    // catch turns into Error.
                    if (scheduleSettingsEntry.ConnectorId.HasValue)
                    {
                        var scheduleConnector = _scheduleConnectorService.GetById(scheduleSettingsEntry.ConnectorId.Value, true, true);
                        if (scheduleConnector == null)
                            throw new ArgumentNullException(nameof(scheduleSettingsEntry.ConnectorId));
                    }

                    if (scheduleSettingsEntry.ScheduleId.HasValue)
                    {
                        Schedule schedule = _scheduleService.GetById(scheduleSettingsEntry.ScheduleId.Value, true, true);
                        if (schedule == null)
                            throw new ArgumentNullException(nameof(scheduleSettingsEntry.ScheduleId));
                    }

                    ScheduleSetting scheduleSetting = null;

                    if (scheduleSettingsEntry.IsNew)
                    {
                        scheduleSetting = new ScheduleSetting(_settingDefinitionService);
                        // The success status is set before saving; if Save throws, the catch
                        // overwrites it with Error.
                        scheduleSettingsManagementResult.Status = ScheduleSettingsManagementResultEnum.AddSuccess;
                    }
                    else
                    {
                        // An entry with IsNew false and no Id makes .Value throw
                        // InvalidOperationException, ending in Error; if GetById returns null, the
                        // assignments below throw instead.
                        scheduleSetting = _scheduleSettingService.GetById(scheduleSettingsEntry.Id.Value, false, false);
                        scheduleSettingsManagementResult.Status = ScheduleSettingsManagementResultEnum.UpdateSuccess;
                    }
                    // ConnectorId is copied only when supplied, so an update without one keeps the
                    // stored connector, whereas ScheduleId is always copied and an absent one
                    // clears it.
                    if (scheduleSettingsEntry.ConnectorId.HasValue)
                        scheduleSetting.ConnectorId = scheduleSettingsEntry.ConnectorId;
                    scheduleSetting.ScheduleId = scheduleSettingsEntry.ScheduleId;
                    scheduleSetting.SettingDefinitionId = scheduleSettingsEntry.SettingDefinitionId;
                    scheduleSetting.SetValue(scheduleSettingsEntry.SettingValue);

                    _scheduleSettingService.Save(scheduleSetting);

                    // Id is read after Save, so the result carries the value the setting holds
                    // once saved.
                    scheduleSettingsManagementResult.Id = scheduleSetting.Id;
                    scheduleSettingsManagementResult.SettingDefinitionLabel = settingDefinition.GetLabel(null);
                }
                catch (Exception ex)
                {
                    scheduleSettingsManagementResult.Status = ScheduleSettingsManagementResultEnum.Error;
                    Logger.Error(ex, $"Error save schedule setting with setting id :{scheduleSettingsEntry.SettingDefinitionId}" +
                        $"with value: {scheduleSettingsEntry.SettingValue}" +
                        $"for schedule:{scheduleSettingsEntry.ScheduleId}");
                }
            }
            else
            {
                Logger.Error($"Error add or update schedule setting is null ");
                scheduleSettingsManagementResult.Status = ScheduleSettingsManagementResultEnum.Error;
            }
            return scheduleSettingsManagementResult;
        }

        /// <summary>
        /// Runs the same existence checks as Save before removing the setting physically by Id;
        /// failures inside the try give DeleteError, while a null entry gives the general Error
        /// status.
        /// </summary>
        public ScheduleSettingsManagementResult Delete(ScheduleSettingsEntry scheduleSettingsEntry)
        {
            ScheduleSettingsManagementResult scheduleSettingsManagementResult = new ScheduleSettingsManagementResult();
            if (scheduleSettingsEntry != null)
            {
                try
                {
                    ISettingDefinition settingDefinition = _settingDefinitionService.GetById(scheduleSettingsEntry.SettingDefinitionId, true, false);

                    if (settingDefinition == null)
                        throw new ArgumentNullException(nameof(scheduleSettingsEntry.SettingDefinitionId));

                    if (scheduleSettingsEntry.ConnectorId.HasValue)
                    {
                        var scheduleConnector = _scheduleConnectorService.GetById(scheduleSettingsEntry.ConnectorId.Value, true, true);
                        if (scheduleConnector == null)
                            throw new ArgumentNullException(nameof(scheduleSettingsEntry.ConnectorId));
                    }

                    if (scheduleSettingsEntry.ScheduleId.HasValue)
                    {
                        Schedule schedule = _scheduleService.GetById(scheduleSettingsEntry.ScheduleId.Value, true, true);
                        if (schedule == null)
                            throw new ArgumentNullException(nameof(scheduleSettingsEntry.ScheduleId));
                    }

                    // The setting is removed by id alone; a null Id throws
                    // InvalidOperationException and yields DeleteError.
                    _scheduleSettingService.DeletePhysical(scheduleSettingsEntry.Id.Value);

                    scheduleSettingsManagementResult.Status = ScheduleSettingsManagementResultEnum.DeleteSuccess;
                    // The id comes from the entry, as nothing is reloaded after the delete.
                    scheduleSettingsManagementResult.Id = scheduleSettingsEntry.Id;
                    scheduleSettingsManagementResult.SettingDefinitionLabel = settingDefinition.GetLabel(null);
                }
                catch (Exception ex)
                {
                    scheduleSettingsManagementResult.Status = ScheduleSettingsManagementResultEnum.DeleteError;
                    Logger.Error(ex, $"Error save schedule setting with setting id :{scheduleSettingsEntry.SettingDefinitionId}" +
                        $"with value: {scheduleSettingsEntry.SettingValue}" +
                        $"for schedule:{scheduleSettingsEntry.ScheduleId}");
                }
            }
            else
            {
                Logger.Error($"Error delete schedule setting is null ");
                scheduleSettingsManagementResult.Status = ScheduleSettingsManagementResultEnum.Error;
            }
            return scheduleSettingsManagementResult;
        }

        #endregion
    }
}
