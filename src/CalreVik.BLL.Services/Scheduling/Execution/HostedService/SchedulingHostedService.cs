/*
 * Runs the Quartz scheduler for the host's lifetime. The constructor gets the scheduler and
 * installs the job factory. StartAsync starts the scheduler, registers six named jobs with no
 * triggers, then calls SchedulingStartup, and StopAsync shuts the scheduler down. Failures are
 * logged and handed back as faulted tasks rather than thrown.
 */
using Microsoft.Extensions.Hosting;
using NLog;
using Quartz;
using Quartz.Spi;
using CalreVik.BLL.Services.Scheduling.Execution.Jobs;
using CalreVik.BLL.Services.Scheduling.Execution.Startup;
using CalreVik.BLL.Services.Scheduling.Execution.Utils;

namespace CalreVik.BLL.Services.Scheduling.Execution.HostedService;

public class SchedulingHostedService : IHostedService
{
    private readonly IScheduler _scheduler;
    private readonly SchedulingStartup _schedulingStartup;
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public SchedulingHostedService(
        ISchedulerFactory schedulerFactory,
        IJobFactory jobFactory,
        SchedulingStartup schedulingStartup
    )
    {
        _schedulingStartup = schedulingStartup;
        // Blocks on the factory's task so the scheduler exists before start or stop runs; the job
        // factory is set here so the scheduler uses it when creating job instances.
        _scheduler = schedulerFactory.GetScheduler().Result;
        _scheduler.JobFactory = jobFactory;
    }

    public Task StartAsync(CancellationToken cancellationToken)
    {
        try
        {
            Logger.Info("Starting Quartz scheduler");
            // Start's task is not awaited; IsStarted is read straight after it, and only a
            // positive result is logged.
            _scheduler.Start();
            if (_scheduler.IsStarted)
            {
                Logger.Info("Quartz scheduler started successfully");
            }

            //Declare job
            var connectivityJob = JobSchedulingHelper.CreateJob<ConnectivityJob>("Connectivity");
            // Passing true replaces a job already stored under the same name instead of failing on
            // the duplicate.
            _scheduler.AddJob(connectivityJob, true);

            //Declare job
            var favoriteMailJob = JobSchedulingHelper.CreateJob<MailFavoriteJob>("FavoriteMail");
            // This name is the one ScheduleOrRescheduleJob refuses to fire immediately.
            _scheduler.AddJob(favoriteMailJob, true);

            //Declare job
            var exportCleanupJob = JobSchedulingHelper.CreateJob<ExportCleanupJob>("ExportCleanup");
            _scheduler.AddJob(exportCleanupJob, true);

            //Add workflow transition validation job
            var workflowTransitionValidationJob = JobSchedulingHelper.CreateJob<WorkflowTransitionValidationJob>("WorkflowTransitionValidation");
            _scheduler.AddJob(workflowTransitionValidationJob, true);

            //Add schedule cleanup job
            var scheduleCleanupJob = JobSchedulingHelper.CreateJob<ScheduleCleanupJob>("ScheduleCleanup");
            _scheduler.AddJob(scheduleCleanupJob, true);

            //Add AI search indexer job
            var aiSearchIndexerJob = JobSchedulingHelper.CreateJob<AiSearchIndexerJob>("AiSearchIndexer");
            // All jobs are added before SchedulingStartup.Start, so their names are registered by
            // the time it runs.
            _scheduler.AddJob(aiSearchIndexerJob, true);
            
            //Start schedule sender
            _schedulingStartup.Start();
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error occured while starting scheduler");
            // The exception is returned as a faulted task rather than thrown, so the host sees the
            // failure through the task.
            return Task.FromException(e);
        }

        return Task.CompletedTask;
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        try
        {
            Logger.Info("Stoping Quartz scheduler");
            // Shutdown with no argument does not wait for running jobs to finish.
            _scheduler.Shutdown();
            if (_scheduler.IsShutdown)
            {
                Logger.Info("Quartz scheduler stoped successfully");
            }
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error occured while stoping scheduler");
            return Task.FromException(e);
        }

        return Task.CompletedTask;
    }
}
