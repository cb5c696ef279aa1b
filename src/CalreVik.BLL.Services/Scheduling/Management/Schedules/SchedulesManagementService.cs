/*
 * Adds, updates, pauses and deletes schedules. Each schedule points to a separate trigger record
 * (time, frequency and seven day flags) that several schedules may share. Save and UpdateTrigger
 * build a trigger from a SchedulesEntry, point the schedule at it and save the schedule. Only
 * after that do they physically delete the old trigger, and only when no schedule still refers to
 * it. Save and DeleteLogical log every exception and return it as an Error result; the other
 * public methods let exceptions reach the caller, DeletePhysical after logging.
 */
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.RecycleBin;
using CalreVik.BLL.Core.Services.Scheduler;
using MoreLinq;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Extensions;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;

namespace CalreVik.BLL.Services.Scheduling.Management.Schedules
{
    /// <summary>
    /// Service that manages Schedules
    /// </summary>
    public class SchedulesManagementService : ISchedulesManagementService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The trigger and schedule services are used on every save path; the technology and
        /// connector services go into new Schedule instances, and the rest are used only by
        /// DeletePhysical.
        /// </summary>
        private readonly IScheduleTriggerService _scheduleTriggerService;
        private readonly IScheduleService _scheduleService;
        private readonly IScheduleConnectorService _scheduleConnectorService;
        private readonly IScheduleSettingService _scheduleSettingService;

        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IScheduleExecutionResultsManagementService _scheduleExecutionResultsManagementService;
        private readonly IFieldValueScheduleExecutionSetter _fieldValueScheduleExecutionSetter;
        private readonly IScheduleExecutionDetailService _scheduleExecutionDetailService;
        private readonly IDeletionService _deletionService;


        public SchedulesManagementService(IScheduleTriggerService scheduleTriggerService,
            IScheduleService scheduleService,
            IScheduleConnectorService scheduleConnectorService,
            IScheduleSettingService scheduleSettingService,
            IScheduleTechnologyService scheduleTechnologyService,
            IScheduleExecutionService scheduleExecutionService,
            IScheduleExecutionResultsManagementService scheduleExecutionResultsManagementService,
            IFieldValueScheduleExecutionSetter fieldValueScheduleExecutionSetter,
            IScheduleExecutionDetailService scheduleExecutionDetailService,
            IDeletionService deletionService)
        {
            // Only these two arguments are checked for null; the other eight are stored as given,
            // so a null one fails only when a method that uses it runs.
            _scheduleTriggerService = scheduleTriggerService ?? throw new ArgumentNullException(nameof(scheduleTriggerService));
            _scheduleService = scheduleService ?? throw new ArgumentNullException(nameof(scheduleService));
            _scheduleSettingService = scheduleSettingService;
            _scheduleTechnologyService = scheduleTechnologyService;
            _scheduleExecutionService = scheduleExecutionService;
            _scheduleExecutionResultsManagementService = scheduleExecutionResultsManagementService;
            _fieldValueScheduleExecutionSetter = fieldValueScheduleExecutionSetter;
            _scheduleExecutionDetailService = scheduleExecutionDetailService;
            _scheduleConnectorService = scheduleConnectorService;
            _deletionService = deletionService;
        }

        /// <summary>
        /// Adds a schedule when schedulesEntry.Id is null and updates the stored one otherwise; the
        /// result carries the status, the saved alias and the schedule Id. Every exception,
        /// including the argument checks below, is logged and returned as an Error result rather
        /// than thrown, so callers must check the status.
        /// </summary>
        public ScheduleManagementResult Save(SchedulesEntry schedulesEntry)
        {
            var result = new ScheduleManagementResult();
            try
            {
                if (schedulesEntry == null)
                {
                    throw new ArgumentNullException("schedulesEntry");
                }

                var selectedDays = schedulesEntry.SelectedDays;
                var scheduleFrequencyId = schedulesEntry.ScheduleFrequencyId;
                var scheduleTime = schedulesEntry.ScheduleTime;
                var userId = schedulesEntry.UserId;
                var schedulingTechnologyId = schedulesEntry.ScheduleTechnologyId;
                var alias = schedulesEntry.Alias;
                var scheduleAgentId = schedulesEntry.ScheduleAgentId;
                var domainId = schedulesEntry.DomainId;
                var priority = schedulesEntry.Priority;
                var connectionId = schedulesEntry.ScheduleConnectionId;
                var description = schedulesEntry.Description;

                // UserId, frequency and a non-empty alias are required, and at least one of
                // technology or connection must be given; e.g. technology null with connection 4
                // passes.
                if(!userId.HasValue)
                    throw new ArgumentNullException("userId");

                if (!schedulingTechnologyId.HasValue && !connectionId.HasValue)
                    throw new ArgumentNullException("scheduleTechnologyIdscheduleConnectionId");

                if (!scheduleFrequencyId.HasValue)
                    throw new ArgumentNullException("scheduleFrequencyId");

                if (string.IsNullOrEmpty(alias))
                    throw new ArgumentNullException("alias");

                //scheduleTrigger
                var scheduleTrigger = BuildScheduleTrigger(selectedDays, scheduleFrequencyId.Value, scheduleTime);
                //saving schedule trigger
                _scheduleTriggerService.Save(scheduleTrigger);

                //schedule
                Core.Entities.Scheduler.Schedule schedule = null;
                // An update always gets a new trigger; the old trigger is deleted physically after
                // the schedule is saved, when no other schedule uses it, so no schedule points to a missing trigger.
                if (schedulesEntry.Id.HasValue)
                {
                    // On update only the trigger, alias, description, agent, domain, priority and,
                    // when given, the connector change; UserId and technology keep their stored
                    // values.
                    schedule = _scheduleService.GetById(schedulesEntry.Id.Value);
                    //to remove old trigger id at the end
                    var oldTriggerId = schedule.ScheduleTriggerId;

                    //Update schedule
                    schedule.ScheduleTriggerId = scheduleTrigger.Id.Value;
                    schedule.Alias = alias;
                    schedule.Description = description;
                    schedule.ScheduleAgentId = scheduleAgentId;
                    schedule.DomainId = domainId;
                    schedule.Priority = priority;

                    // A null connection leaves the current connector in place; it does not clear
                    // it.
                    if(connectionId.HasValue)
                        schedule.ScheduleConnectorId = connectionId.Value;

                    // The schedule is saved before the usage check, so the query below already
                    // sees the new trigger id and finds the old one only if another schedule still
                    // uses it.
                    _scheduleService.Save(schedule);

                    //delete old trigger if no other schedule uses it
                    if (!_scheduleService.GetAll().Any(s => s.ScheduleTriggerId == oldTriggerId))
                        _scheduleTriggerService.DeletePhysical(oldTriggerId);

                    result.ScheduleManagementResultEnum = ScheduleManagementResultEnum.UpdateSuccess;
                    result.Alias = schedule.Alias;
                }
                else
                {
                    // A new schedule gets the technology and connector services through its
                    // constructor; technology and connector ids are set only when supplied.
                    schedule = new Core.Entities.Scheduler.Schedule(_scheduleTechnologyService, _scheduleConnectorService)
                    {
                        UserId = userId.Value,
                        ScheduleTriggerId = scheduleTrigger.Id.GetValueOrThrow<long>("Schedule trigger id was null"),
                        Alias = alias,
                        Description = description,
                        ScheduleAgentId = scheduleAgentId,
                        DomainId = domainId,
                        Priority = priority
                    };
                    if(schedulingTechnologyId.HasValue)
                        schedule.ScheduleTechnologyId = schedulingTechnologyId.Value;

                    if(connectionId.HasValue)
                        schedule.ScheduleConnectorId = connectionId.Value;

                    _scheduleService.Save(schedule);

                    result.ScheduleManagementResultEnum = ScheduleManagementResultEnum.AddSuccess;
                    result.Alias = schedule.Alias;
                }

                // Both branches read Id from the entity after Save, so for an add it is whatever
                // value Save left on the new schedule.
                result.Id = schedule.Id;
                return result;
            }
            catch (Exception ex)
            {
                // Failed argument checks also end here, so e.g. a missing alias yields Error with
                // Id and Alias left null.
                Logger.Error(ex);
                result.ScheduleManagementResultEnum = ScheduleManagementResultEnum.Error;

                return result;
            }
        }

        /// <summary>
        /// Sets each listed schedule's priority and saves the schedules one at a time; a null or
        /// empty map throws ArgumentNullException. Values below 1 are skipped, e.g. {7: 3, 8: 0}
        /// changes only schedule 7. An exception on one entry stops the loop, and the entries
        /// already handled stay saved.
        /// </summary>
        public void UpdatePriorities(Dictionary<long, int> priorityByScheduleIds)
        {
            if (priorityByScheduleIds == null || !priorityByScheduleIds.Any())
                throw new ArgumentNullException(nameof(priorityByScheduleIds));

            foreach (var priorityByScheduleId in priorityByScheduleIds)
            {
                var scheduleId = priorityByScheduleId.Key;
                var priority = priorityByScheduleId.Value;

                if(priority < 1)
                    continue;

                var schedule = _scheduleService.GetById(scheduleId);
                schedule.Priority = priority;

                _scheduleService.Save(schedule);
            }
        }

        /// <summary>
        /// Update Multiple triggers and delete the old ones if they are not used
        /// </summary>
        /// <param name="scheduleIds"></param>
        /// <param name="schedulesEntry"></param>
        public void UpdateTriggers(IEnumerable<long> scheduleIds, SchedulesEntry schedulesEntry)
        {
            // Each id goes through UpdateTrigger with the same entry, so the first call may create
            // a trigger that later calls find and reuse. An exception stops the loop, and the
            // schedules already handled keep their new trigger.
            foreach (var scheduleId in scheduleIds)
            {
                UpdateTrigger(scheduleId, schedulesEntry);
            }
        }

        /// <summary>
        /// Update a trigger and delete the old one if not used
        /// </summary>
        /// <param name="scheduleId"></param>
        /// <param name="schedulesEntry"></param>
        public void UpdateTrigger(long? scheduleId, SchedulesEntry schedulesEntry)
        {
            // Unlike Save, this method throws to the caller: a null id gives
            // ArgumentNullException, and a null ScheduleFrequencyId fails at .Value with
            // InvalidOperationException.
            if (!scheduleId.HasValue)
                throw new ArgumentNullException("scheduleId", "scheduleId was null");

            // schedulesEntry is read without a null check, so a null entry fails here.
            var selectedDays = schedulesEntry.SelectedDays;
            var scheduleFrequencyId = schedulesEntry.ScheduleFrequencyId;
            var scheduleTime = schedulesEntry.ScheduleTime;

            var schedule = _scheduleService.GetById(scheduleId.Value);
            var scheduleTrigger = BuildScheduleTrigger(selectedDays, scheduleFrequencyId.Value, scheduleTime);

            // Looks for a stored trigger with the same time, the same frequency and all seven day
            // flags equal, so schedules with equal timing share one record. The trigger built
            // above serves only as the model for this comparison until it is known that nothing
            // matches.
            var otherScheduleTriggers = _scheduleTriggerService.GetAll().Where(
                s =>
                s.ScheduleTime == scheduleTime &&
                s.ScheduleFrequencyId == scheduleFrequencyId &&
                CheckAllDayOfWeek(s, scheduleTrigger)
                );

            var oldTriggerId = schedule.ScheduleTriggerId;
            // If the match is the schedule's current trigger, the id does not change, and the
            // cleanup below keeps that trigger because this schedule still refers to it.
            if (otherScheduleTriggers.Any())
            {
                // When several triggers match, the first one the query returns is used.
                schedule.ScheduleTriggerId = otherScheduleTriggers.First().Id.Value;
            }
            else
            {
                // Only now is the built trigger stored, which gives it the Id assigned on the next
                // line.
                _scheduleTriggerService.Save(scheduleTrigger);
                schedule.ScheduleTriggerId = scheduleTrigger.Id.Value;
            }

            // The schedule is saved before the usage check, so the query below no longer counts
            // this schedule for the old trigger.
            _scheduleService.Save(schedule);

            var otherSchedules = _scheduleService.GetAll().Any(
                s => s.ScheduleTriggerId == oldTriggerId
                );

            if (!otherSchedules)
                _scheduleTriggerService.DeletePhysical(oldTriggerId);
        }

        /// <summary>
        /// Switches a schedule to a connection: agent and technology are cleared so that only the
        /// connector remains. When GetById returns null, nothing is saved.
        /// </summary>
        public void LinkConnectionToSchedule(long scheduleId, long connectionId)
        {
            var schedule = _scheduleService.GetById(scheduleId);

            if(schedule != null) 
            {
                schedule.ScheduleConnectorId = connectionId;
                schedule.ScheduleAgentId = null;
                schedule.ScheduleTechnologyId = null;
                
                _scheduleService.Save(schedule);
            }
        }

        /// <summary>
        /// Invert the field IsPaused of the specified collection
        /// </summary>
        /// <param name="scheduleIds"></param>
        public void DisableOrEnable(IEnumerable<long> scheduleIds)
        {
            // Each schedule is toggled on its own, so mixed states stay mixed, only inverted; an
            // id listed twice is toggled twice and ends unchanged.
            foreach (var scheduleId in scheduleIds)
            {
                DisableOrEnable(scheduleId);
            }
        }

        /// <summary>
        /// Invert the field IsPaused of the specified schdeule
        /// </summary>
        /// <param name="scheduleId"></param>
        public void DisableOrEnable(long? scheduleId)
        {
            // Reads IsPaused and stores its inverse with no other check: a paused schedule becomes
            // active and an active one becomes paused.
            if (!scheduleId.HasValue)
                throw new ArgumentNullException("scheduleId", "scheduleId was null");

            var schedule = _scheduleService.GetById(scheduleId.Value);
            
            var isPaused = schedule.IsPaused;
            schedule.IsPaused = !isPaused;

            _scheduleService.Save(schedule);
        }



        #region helpers

        /// <summary>
        /// Builds a trigger that is not yet saved, setting a day flag to true for each listed day;
        /// days not listed keep their initial value. A repeated day sets the same flag again, an
        /// empty list sets none, and a null list throws when the loop starts. The default branch
        /// runs only for integers outside Sunday..Saturday cast to DayOfWeek; these are logged and
        /// ignored.
        /// </summary>
        private ScheduleTrigger BuildScheduleTrigger(IEnumerable<DayOfWeek> selectedDays, long scheduleFrequencyId, TimeSpan scheduleTime)
        {
            var scheduleTrigger = new ScheduleTrigger()
            {
                ScheduleTime = scheduleTime,
                ScheduleFrequencyId = scheduleFrequencyId
            };
            foreach (var selectedDay in selectedDays)
            {
                switch (selectedDay)
                {
                    case DayOfWeek.Sunday:
                        scheduleTrigger.Sunday = true;
                        break;
                    case DayOfWeek.Monday:
                        scheduleTrigger.Monday = true;
                        break;
                    case DayOfWeek.Thursday:
                        scheduleTrigger.Thursday = true;
                        break;
                    case DayOfWeek.Wednesday:
                        scheduleTrigger.Wednesday = true;
                        break;
                    case DayOfWeek.Tuesday:
                        scheduleTrigger.Tuesday = true;
                        break;
                    case DayOfWeek.Friday:
                        scheduleTrigger.Friday = true;
                        break;
                    case DayOfWeek.Saturday:
                        scheduleTrigger.Saturday = true;
                        break;
                    default:
                        Logger.Warn("Selected day is not a day of week");
                        break;
                }
            }
            return scheduleTrigger;
        }

        /// <summary>
        /// True only when all seven day flags are equal; time and frequency are compared by the
        /// caller. E.g. Monday+Friday against Monday alone gives false because Friday differs.
        /// </summary>
        private bool CheckAllDayOfWeek(ScheduleTrigger firstScheduleTrigger, ScheduleTrigger secondScheduleTrigger)
        {
            return 
                firstScheduleTrigger.Saturday == secondScheduleTrigger.Saturday &&
                firstScheduleTrigger.Sunday == secondScheduleTrigger.Sunday &&
                firstScheduleTrigger.Monday == secondScheduleTrigger.Monday &&
                firstScheduleTrigger.Tuesday == secondScheduleTrigger.Tuesday &&
                firstScheduleTrigger.Wednesday == secondScheduleTrigger.Wednesday &&
                firstScheduleTrigger.Thursday == secondScheduleTrigger.Thursday &&
                firstScheduleTrigger.Friday == secondScheduleTrigger.Friday;
        }

        /// <summary>
        /// Logically (Not recommended) Delete a schedule
        /// </summary>
        /// <param name="scheduleId">Id of the schedule to delete</param>
        /// <param name="userId">Id of the user who is trying to delete</param>
        /// <returns></returns>
        public ScheduleManagementResult DeleteLogical(long? scheduleId, long? userId)
        {
            // Marks the schedule through MarkForDeletion and saves it, leaving the row and its
            // dependents in place. Alias is copied first, so the result carries it even if marking
            // or saving then fails. Exceptions, a null id among them, are logged and returned as
            // Error.
            var result = new ScheduleManagementResult();
            try
            {
                if (scheduleId == null)
                    throw new ArgumentNullException("scheduleId");

                var id = scheduleId.Value;

                // Delete schedule
                var schedule = _scheduleService.GetById(id);
                result.Alias = schedule.Alias;
                schedule.MarkForDeletion(userId);
                _scheduleService.Save(schedule);

                result.ScheduleManagementResultEnum = ScheduleManagementResultEnum.DeleteSuccess;
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                result.ScheduleManagementResultEnum = ScheduleManagementResultEnum.Error;

                return result;
            }
        }
        /// <summary>
        /// Deletes dependents before the schedule: settings, results, field value links, execution
        /// details, then executions. Deletion records are kept but detached from the executions.
        /// Errors are logged and thrown again, so the caller learns that part of the data may be left.
        /// </summary>
        public void DeletePhysical(long? scheduleId)
        {
            try
            {
                if (scheduleId == null)
                    throw new ArgumentNullException(nameof(scheduleId));

                // The schedule is loaded before anything is deleted because its trigger id is
                // needed after the row itself is gone.
                var id = scheduleId.Value;

                // Delete schedule

                var schedule = _scheduleService.GetById(id);

                //delete the schedule settings before the schedule
                var scheduleSettings = _scheduleSettingService.GetBySchedule(id);
                _scheduleSettingService.DeleteListPhysical(scheduleSettings.ToList());

                _scheduleExecutionResultsManagementService.Delete(id);

                //set all metadata TransactionId field with the corresponding ScheduleTransactionId and delete all fieldvalueScheduleExecution
                _fieldValueScheduleExecutionSetter.SetScheduleExecutionIdsToNull(scheduleId);

                // ToList reads the executions once, and that one list then drives the detail
                // lookup, the ids for the deletion records and the final delete.
                var listScheduleExecutionHistories = _scheduleExecutionService.GetByScheduleIdFromDatabase(id).ToList();

                // Details are collected for every execution before any execution is deleted; with
                // no executions the list is empty.
                var listScheduleExecutionDetailHistories = listScheduleExecutionHistories.SelectMany(scheduleExecution => _scheduleExecutionDetailService.GetByScheduleExecutionId(scheduleExecution.Id.Value)).ToList();
                _scheduleExecutionDetailService.DeleteListPhysical(listScheduleExecutionDetailHistories);

                var scheduleExecutionIds = listScheduleExecutionHistories.Select(se => se.Id.Value).ToList();
                // Deletion records that point to these executions are kept by nulling their link
                // and saving them, which must happen before the executions are removed.
                var deletions = _deletionService.GetByScheduleExecutionIds(scheduleExecutionIds);
                deletions.ForEach(d => d.ScheduleExecutionId = null);
                _deletionService.SaveList(deletions);

                _scheduleExecutionService.DeleteListPhysical(listScheduleExecutionHistories);
                // delete the schedule
                _scheduleService.DeletePhysical(id);

                // The trigger is deleted only when no other schedule shares it, as
                // UpdateTrigger can make them do.
                if (!_scheduleService.GetAll().Any(s => s.ScheduleTriggerId == schedule.ScheduleTriggerId))
                    _scheduleTriggerService.DeletePhysical(schedule.ScheduleTriggerId);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }



        #endregion
    }
}
