/*
 * Flattens a scheduler Schedule into ids and display labels. The domain label is looked up through
 * an IDomainService that is resolved from the global Autofac container on each Load call, not
 * injected.
 */
using CalreVik.BLL.Core.Entities.Scheduler;

using Autofac;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.Front.UI.Areas.Api.Models.Schedule
{
    public class ScheduleByTechnologyViewModel
    {
        public ScheduleByTechnologyViewModel()
        {
           
        }

        public long ScheduleId { get; set; }
        public string Alias { get; set; }
        public string ScheduleTechnology { get; set; }
        public long DomainId { get; set; }
        public string DomainLabel { get; set; }

        /// <summary>
        /// Id and DomainId must hold values before this is called, because both are read through
        /// .Value. The domain label needs a second lookup by that DomainId.
        /// </summary>
        public void Load(CalreVik.BLL.Core.Entities.Scheduler.Schedule schedule)
        {
            var _domainService = DependencyLocator.Container.Resolve<IDomainService>();
            this.ScheduleId = schedule.Id.Value;
            this.Alias = schedule.Alias;
            this.ScheduleTechnology = schedule.ScheduleTechnology.GetLabel();
            this.DomainId = schedule.DomainId.Value;
            this.DomainLabel = _domainService.GetById(schedule.DomainId.Value).GetLabel();
        }
    }
}
