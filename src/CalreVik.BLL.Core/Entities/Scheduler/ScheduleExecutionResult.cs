using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using CalreVik.Framework.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Entity class for ScheduleExecution
    /// </summary>
    [DebuggerDisplay("ScheduleExecutionResult Id={Id}")]
    public class ScheduleExecutionResult : IIdentifiable, IValidatable
    {

        /// <summary>
        /// Returns true if this instance of <see cref="ScheduleExecutionResult"/> has not yet been saved into db
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Returns a string of the form ScheduleExecutionResult:100856
        /// </summary>
        public string PrintableIdentifier => $"ScheduleExecutionResult:{Id.SafeToString("null")}";
        /// <summary>
        /// Technical identifier of the entity with getter and setter
        /// </summary>
        public long? Id { get; set; }
        /// <summary>
        /// Gets ScheduleExecutionResultMessage based on <see cref="ScheduleExecutionResultMessageId"/>
        /// </summary>
        public ScheduleExecutionResultMessage ScheduleExecutionResultMessage
        {
            get
            {
                // A result without a message id gives null instead of a service lookup.
                if (!ScheduleExecutionResultMessageId.HasValue)
                {
                    return null;
                }

                // Every access is a fresh service lookup.
                return _scheduleExecutionResultMessageService.GetById(ScheduleExecutionResultMessageId.Value);
            }
        }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResult.AssociationId"/>
        /// </summary>
        public long? AssociationId { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResult.MessageComplement"/>
        /// </summary>
        public string MessageComplement { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResult.MetadataId"/>
        /// </summary>
        public long? MetadataId { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResult.ScheduleExecutionId"/>
        /// </summary>
        public long ScheduleExecutionId { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResult.ScheduleExecutionResultStatusId"/>
        /// </summary>
        public long ScheduleExecutionResultStatusId { get; set; }
        /// <summary>
        /// Gets ScheduleExecutionResultStatus based on <see cref="ScheduleExecutionResultStatusId"/>
        /// </summary>
        public ScheduleExecutionResultStatus ScheduleExecutionResultStatus => _scheduleExecutionResultStatusService.GetById(ScheduleExecutionResultStatusId);
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResult.ScheduleExecutionResultMessageId"/>
        /// </summary>
        public long? ScheduleExecutionResultMessageId { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResult.ApproveTime"/>
        /// </summary>
        public DateTime? ApproveTime { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResult.ApproveUserId"/>
        /// </summary>
        public long? ApproveUserId { get; set; }
        /// <summary>
        /// The services are resolved from the global container, which lets this entity be built
        /// with a parameterless constructor; the container must be set up before any instance is
        /// created.
        /// </summary>
        public ScheduleExecutionResult()
        {
            _scheduleExecutionResultMessageService = DependencyLocator.Container.Resolve<IScheduleExecutionResultMessageService>();
            _scheduleExecutionResultStatusService = DependencyLocator.Container.Resolve<IScheduleExecutionResultStatusService>();
        }

        /// <summary>
        /// Applies validations rules of this record. The sink is a factory method for creating output validation item
        /// </summary>
        /// <param name="modelAnomalyFactory"></param>
        /// <returns></returns>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // The null check is deferred until enumeration; no rules follow it.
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
            // With no rules to fail, this always returns true.
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !Validate(factory).Any();
        }

        private readonly IScheduleExecutionResultMessageService _scheduleExecutionResultMessageService;
        private readonly IScheduleExecutionResultStatusService _scheduleExecutionResultStatusService;
    }
}
