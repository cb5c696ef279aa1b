/*
 * Creates Quartz job details identified by the given name and stored durably, so a job stays in
 * the scheduler even when no trigger points at it; the generic overload just passes the type
 * along.
 */
using Quartz;
using Quartz.Impl;
using System;

namespace CalreVik.BLL.Services.Scheduling.Execution.Utils
{
    public static class JobSchedulingHelper
    {
        #region Methods

        public static IJobDetail CreateJob<TJob>(String jobName) where TJob : IJob =>
            CreateJob(typeof(TJob), jobName);

        public static IJobDetail CreateJob(Type jobType, String jobName) =>
          JobBuilder.Create(jobType)
              .WithIdentity(jobName)
              .StoreDurably(true)
              .Build();

        #endregion Methods
    }
}
