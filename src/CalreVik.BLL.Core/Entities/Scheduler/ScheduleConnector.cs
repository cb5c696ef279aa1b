using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Entity class for ScheduleConnector
    /// </summary>
    public class ScheduleConnector : IIdentifiable, IValidatable
    {
        private readonly IDomainService _domainService;
        private readonly IScheduleAgentService _scheduleAgentService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;

        public ScheduleConnector(IDomainService domainService, IScheduleAgentService agentService, IScheduleTechnologyService scheduleTechnologyService)
        {
            _domainService = domainService;
            _scheduleAgentService = agentService;
            _scheduleTechnologyService = scheduleTechnologyService;
        }
        /// <summary>
        /// Returns true if this instance of <see cref="ScheduleConnector"/> has not yet been saved into db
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
        /// Mapped on <see cref="IScheduleConnector.ScheduleTechnologyId"/>
        /// </summary>
        public long? ScheduleTechnologyId { get; set; }
        /// <summary>
        /// List of domains to which the connector can operate.
        /// </summary>
        public List<long> DomainIds { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleConnector.AgentId"/>
        /// </summary>
        public long? AgentId { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleConnector.Name"/>
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleConnector.Description"/>
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleConnector.IsShared"/>
        /// </summary>
        public bool IsShared { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleConnector.CreationTime"/>
        /// </summary>
        public DateTime? CreationTime { get; internal set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleConnector.CreationUserId"/>
        /// </summary>
        public long? CreationUserId { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleConnector.UpdateTime"/>
        /// </summary>
        public DateTime? UpdateTime { get; internal set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleConnector.UpdateUserId"/>
        /// </summary>
        public long? UpdateUserId { get; set; }

        /// <summary>
        /// Creation fields are set only while Id is null, and update fields only after that, so
        /// this must be called before the save assigns Id.
        /// </summary>
        public virtual void ManageTrackingProperties(long? userId)
        {
            if (IsNew)
            {
                CreationUserId = userId;
                // Times are stored in UTC, which matches DeleteTime on Schedule.
                CreationTime = DateTime.UtcNow;
            }
            else
            {
                UpdateUserId = userId;
                UpdateTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Applies validations rules of this record. The sink is a factory method for creating output validation item
        /// </summary>
        /// <param name="modelAnomalyFactory"></param>
        /// <returns></returns>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // The null check is deferred until enumeration, because this is an iterator.
            if (modelAnomalyFactory is null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            // Every missing link produces its own error, so one record can yield up to three
            // errors.
            if (!ScheduleTechnologyId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingRequiredValue, nameof(ScheduleTechnologyId));
            }
            // Only a null DomainIds is reported; an empty list passes validation.
            if(DomainIds == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingRequiredValue, nameof(DomainIds));
            }
            if (!AgentId.HasValue)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingRequiredValue, nameof(AgentId));
            }
        }
        /// <summary>
        /// Returns true if instance passes all validation rules, false otherwise
        /// </summary>
        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !this.Validate(factory).Any();
        }


        /// <summary>
        /// This throws InvalidOperationException when ScheduleTechnologyId is null, so validate the
        /// entity before reading it.
        /// </summary>
        public ScheduleTechnology ScheduleTechnology => _scheduleTechnologyService.GetById(ScheduleTechnologyId.Value);
    }
}
