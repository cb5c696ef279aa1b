using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Scheduler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Entity class for Schedule
    /// </summary>
    [DebuggerDisplay("Schedule Id={Id}")]
    public class Schedule : IIdentifiable, IValidatable, ILogicalDelete
    {
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IScheduleConnectorService _scheduleConnectorService;

        public Schedule(IScheduleTechnologyService scheduleTechnologyService, IScheduleConnectorService scheduleConnectorService)
        {
            _scheduleTechnologyService = scheduleTechnologyService;
            _scheduleConnectorService = scheduleConnectorService;
        }

        /// <summary>
        /// Returns true if this instance of <see cref="Schedule"/> has not yet been saved into db
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Returns a string of the form Schedule:100856
        /// </summary>
        public string PrintableIdentifier => $"Schedule:{Id.SafeToString("null")}";
        /// <summary>
        /// Technical identifier of the entity with getter and setter
        /// </summary>
        public long? Id { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.UserId"/>
        /// </summary>
        public long UserId { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.ScheduleTechnologyId"/>
        /// </summary>
        public long? ScheduleTechnologyId { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.ScheduleConnectorId"/>
        /// </summary>
        public long? ScheduleConnectorId { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.ScheduleTriggerId"/>
        /// </summary>
        public long ScheduleTriggerId { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.DomainId"/>
        /// </summary>
        public long? DomainId { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.Alias"/>
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.Description"/>
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.Priority"/>
        /// </summary>
        public int Priority { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.ScheduleAgentId"/>
        /// </summary>
        public long? ScheduleAgentId { get; set; }
        /// <summary>
        /// Mapped on <see cref="ISchedule.IsPaused"/>
        /// </summary>
        public bool IsPaused { get; set; }

        /// <summary>
        /// Date of the next execution, set when the schedule is built (not stored).
        /// </summary>
        public DateTime? NextExecutionDate { get; set; }

        /// <summary>
        /// Settings built with the schedule, to be saved with it.
        /// </summary>
        public IEnumerable<ScheduleSetting> ScheduleSettings { get; set; }

        /// <summary>
        /// The date an execution started now really runs at, in UTC.
        /// </summary>
        public DateTime GetCurrentRealExecutionDate() => DateTime.UtcNow;

        /// <summary>
        /// Applies validations rules of this record. The sink is a factory method for creating output validation item
        /// </summary>
        /// <param name="modelAnomalyFactory"></param>
        /// <returns></returns>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // The check runs only when enumeration starts, because this is an iterator; calling
            // Validate without enumerating never throws.
            if (modelAnomalyFactory is null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            // The schedule needs a technology either directly or through its connector; the error
            // is raised only when both links are empty.
            if (!ScheduleTechnologyId.HasValue)
                if(!ScheduleConnectorId.HasValue)
                    yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingRequiredValue, "ScheduleTechnologyId and ScheduleConnectorId ");
            // This rule applies only to live schedules whose resolved technology has
            // JobInternalName "Connectivity", and such a schedule needs an agent or a connector.
            if (!ScheduleAgentId.HasValue)
                if(!ScheduleConnectorId.HasValue)
                    if (!DeleteUserId.HasValue && !IsDeleted)
                        if (ScheduleTechnologyId.HasValue && ScheduleTechnology.JobInternalName == "Connectivity")
                            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingRequiredValue, "ScheduleAgentId and ScheduleConnectorId ");
            // Agent and connector are mutually exclusive, because a connector already carries its
            // own AgentId.
            if (ScheduleAgentId.HasValue)
                if(ScheduleConnectorId.HasValue)
                    yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.OnlyOneCanBeRequired, "ScheduleAgentId and ScheduleConnectorId ");
            // Technology and connector are likewise mutually exclusive, because the connector
            // supplies the technology.
            if(ScheduleTechnologyId.HasValue)
                if(ScheduleConnectorId.HasValue)
                    yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.OnlyOneCanBeRequired, "ScheduleTechnologyId and ScheduleConnectorId ");
        }

        /// <summary>
        /// Returns true if instance passes all validation rules, false otherwise
        /// </summary>
        public bool IsValid()
        {
            // Every error is materialised only as far as Any needs, so IsValid stops at the first
            // rule that fails.
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !Validate(factory).Any();
        }

        /// <summary>
        /// Returns the date on which logical deletion is marked, null if not deleted yet
        /// </summary>
        public DateTime? DeleteTime { get; internal set; }
        /// <summary>
        /// The number of the user who marked this instance as deleted.
        /// </summary>
        public long? DeleteUserId { get; internal set; }
        /// <summary>
        /// Returns true if DeleteTime has value, false otherwise
        /// </summary>
        public bool IsDeleted => DeleteTime.HasValue;
        /// <summary>
        /// Indicates whether the entity is to be deleted at next save
        /// </summary>
        public bool DeleteAtNextSave { get; private set; }
        /// <summary>
        /// Marks this entity for logical deletion on next save. 
        /// </summary>
        /// <param name="deleteUserId">the idenitfier of the user who marks for deletion</param>
        /// <param name="deletionId">A value that can be set for features on top of this one. for instance a schedule implementation could be setting the identifier of a new archive log into here</param>
        /// <exception cref="InvalidOperationException">Thrown if this entity <see cref="IsNew"/> or <see cref="IsDeleted"/> is true</exception>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            // A deleted schedule is never new, so the deleted check comes first and gives the more
            // specific message.
            if (IsDeleted) throw new InvalidOperationException($"{nameof(Schedule)} with Id {Id} : unable to delete an entity already deleted");
            if (IsNew) throw new InvalidOperationException($"{nameof(Schedule)} : unable to delete an entity with PK = null");

            // The technology id is copied from the connector before the connector link is cleared,
            // so that a deleted schedule still knows its technology.
            ScheduleTechnologyId = GetScheduleTechnologyId();
            // The agent and connector links are both cleared, which leaves a deleted schedule
            // still passing the exclusivity rules in Validate.
            ScheduleAgentId = null;
            ScheduleConnectorId = null;
            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;
            // A deleted schedule is also paused, so nothing keeps running it.
            IsPaused = true;
        }



        /// <summary>
        /// Schedule technology associated with this schedule
        /// </summary>
        public ScheduleTechnology ScheduleTechnology => GetScheduleTechnology();



        /// <summary>
        /// Resolves the schedule technology Id via schedule_entry.ScheduleTechnologyId or schedule_connector.ScheduleTechnologyId
        /// </summary>
        /// <returns></returns>
        public long? GetScheduleTechnologyId()
        {
            // When both links are missing, this returns null instead of throwing, unlike
            // GetScheduleTechnology.
            if (!ScheduleTechnologyId.HasValue && !ScheduleConnectorId.HasValue)
            {
                return null;
            }

            if (ScheduleTechnologyId == null)
            {
                // This reads the connector through the service on every call; nothing is cached on
                // the schedule.
                var connector = _scheduleConnectorService.GetById(ScheduleConnectorId.Value);
                return connector?.ScheduleTechnologyId;
            }

            return ScheduleTechnologyId;
        }

        /// <summary>
        /// Resolves the schedule technology via schedule_entry.ScheduleTechnologyId or schedule_connector.ScheduleTechnologyId
        /// </summary>
        /// <returns></returns>
        private ScheduleTechnology GetScheduleTechnology()
        {
            // The direct id wins over the connector's id; if both are null, or the connector has
            // no technology, id.Value throws InvalidOperationException.
            var id = ScheduleTechnologyId ?? _scheduleConnectorService.GetById(ScheduleConnectorId.Value)?.ScheduleTechnologyId;

            return _scheduleTechnologyService.GetById(id.Value);
        }
        /// <summary>
        /// Resolves the schedule agent Id via schedule_entry.ScheduleAgentId or schedule_connector.AgentId
        /// </summary>
        /// <returns></returns>
        public long? GetScheduleAgentId()
        {
            // The agent is resolved the same way as the technology: the direct link first, then
            // the connector's AgentId, and null when there are neither.
            if (!ScheduleAgentId.HasValue && !ScheduleConnectorId.HasValue)
            {
                return null;
            }

            if (ScheduleAgentId == null)
            {
                var connector = _scheduleConnectorService.GetById(ScheduleConnectorId.Value);
                return connector?.AgentId;
            }

            return ScheduleAgentId;
        }
    }
}
