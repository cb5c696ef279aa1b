/*
 * Lets Quartz obtain job instances from the dependency injection container, keyed by each job
 * detail's type.
 */
using Microsoft.Extensions.DependencyInjection;
using Quartz;
using Quartz.Spi;
using System;

namespace CalreVik.BLL.Services.Scheduling.Execution.Utils
{
    public class SingletonJobFactory : IJobFactory
    {
        private readonly IServiceProvider _serviceProvider;

        public SingletonJobFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Throws when the job type is not registered; instance lifetime follows the container
        /// registration.
        /// </summary>
        public IJob NewJob(TriggerFiredBundle bundle, IScheduler scheduler) =>
            _serviceProvider.GetRequiredService(bundle.JobDetail.JobType) as IJob;

        /// <summary>
        /// Empty, so the factory releases or disposes nothing and the container owns the instances.
        /// </summary>
        public void ReturnJob(IJob job)
        {
        }
    }
}
