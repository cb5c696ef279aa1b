using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Entity class for ScheduleExecution
    /// </summary>
    [DebuggerDisplay("ScheduleExecution Id={Id}")]
    public class ScheduleExecutionHistory : IIdentifiable, IValidatable
    {
        /// <summary>
        /// Returns true if this instance of <see cref="ScheduleExecutionHistory"/> has not yet been saved into db
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Returns a string of the form ScheduleExecutionHistory:100856
        /// </summary>
        public string PrintableIdentifier => $"ScheduleExecutionHistory:{Id.SafeToString("null")}";
        /// <summary>
        /// Technical identifier of the entity with getter and setter
        /// </summary>
        public long? Id { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.UserId"/>
        /// </summary>
        public long? UserId { get; set; } //Nullable because can be set by a user or the execution schedule

        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.ScheduleId"/>
        /// </summary>
        public long? ScheduleId { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.StartTime"/>
        /// </summary>
        public DateTime? StartTime { get; set; }
        /// <summary>
        /// For connectivity scenario
        /// </summary>
        public Guid? ConnectivityFollowUpProcessingId { get; set; }
        /// <summary>
        /// If the technology does not require a follow up the end time can be marked here.
        /// </summary>
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.ScheduleExecutionStatusId"/>
        /// </summary>
        public long ScheduleExecutionStatusId { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.FinalStatus"/>
        /// </summary>
        public int? FinalStatus { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.MetadataInError"/>
        /// </summary>
        public int? MetadataInError { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.MetadataInWarning"/>
        /// </summary>
        public int? MetadataInWarning { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.MetadataInAdd"/>
        /// </summary>
        public int? MetadataInAdd { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.MetadataInUpdate"/>
        /// </summary>
        public int? MetadataInUpdate { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.MetadataInTotal"/>
        /// </summary>
        public int? MetadataInTotal { get; set; }

        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.AssociationInError"/>
        /// </summary>
        public int? AssociationInError { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.AssociationInWarning"/>
        /// </summary>
        public int? AssociationInWarning { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.AssociationInAdd"/>
        /// </summary>
        public int? AssociationInAdd { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.AssociationInUpdate"/>
        /// </summary>
        public int? AssociationInUpdate { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.AssociationInTotal"/>
        /// </summary>
        public int? AssociationInTotal { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.AssociationInDelete"/>
        /// </summary>
        public int? AssociationInDelete { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.MetadataInDelete"/>
        /// </summary>
        public int? MetadataInDelete { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.GeneralError"/>
        /// </summary>
        public int? GeneralError { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionHistory.GeneralWarning"/>
        /// </summary>
        public int? GeneralWarning { get; set; }

        /// <summary>
        /// Applies validations rules of this record. The sink is a factory method for creating output validation item
        /// </summary>
        /// <param name="modelAnomalyFactory"></param>
        /// <returns></returns>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // The check on the factory happens only when enumeration starts; no field rules are
            // applied.
            if (modelAnomalyFactory is null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            yield break;
        }

        /// <summary>
        /// Returns true if instance passes all validation rules, false otherwise
        /// </summary>
        public bool IsValid()
        {
            // This always returns true, because Validate yields no errors.
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !Validate(factory).Any();
        }
        /// <summary>
        /// Every read fetches the status through the service, with no caching.
        /// </summary>
        public ScheduleExecutionStatus ScheduleExecutionStatus => _scheduleExecutionStatusService.GetById(ScheduleExecutionStatusId);
        /// <summary>
        /// This throws InvalidOperationException when ScheduleId is null; callers must check
        /// ScheduleId first.
        /// </summary>
        public Schedule Schedule => _scheduleService.GetById(ScheduleId.Value);

        private readonly IScheduleExecutionStatusService _scheduleExecutionStatusService;
        private readonly IScheduleService _scheduleService;

        public ScheduleExecutionHistory(IScheduleExecutionStatusService scheduleExecutionStatusService, IScheduleService scheduleService)
        {
            _scheduleExecutionStatusService = scheduleExecutionStatusService;
            _scheduleService = scheduleService;
        }
    }
}
