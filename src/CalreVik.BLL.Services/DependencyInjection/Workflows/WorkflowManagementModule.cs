/*
 * Registers the workflow services, covering workflow, state and transition management, validation,
 * the engine, the applicable factory and workflow updates, each behind its interface with
 * Autofac's default per-dependency lifetime. It also registers a transition validation job under
 * its own class as a shared singleton.
 */
using Autofac;
using CalreVik.BLL.Services.Scheduling.Execution.Jobs;
using CalreVik.BLL.Services.Workflows;
using CalreVik.BLL.Services.Workflows.Management;
using CalreVik.BLL.Services.Workflows.StatesManagement;
using CalreVik.BLL.Services.Workflows.TransitionsManagement;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Workflows.WorkflowsValidation;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Workflows
{
	public class WorkflowManagementModule : Module
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		protected override void Load(ContainerBuilder builder)
		{
			Logger.Debug($"Loading DI module {nameof(WorkflowManagementModule)}");

			base.Load(builder);

            builder.RegisterType<WorkflowManagementService>().As<IWorkflowManagementService>();
            builder.RegisterType<StatesManagementService>().As<IStatesManagementService>();
            builder.RegisterType<TransitionsManagementService>().As<ITransitionsManagementService>();
            builder.RegisterType<WorkflowValidation>().As<IWorkflowValidation>();
            builder.RegisterType<WorkflowEngine>().As<IWorkflowEngine>();
            builder.RegisterType<WorkflowApplicableFactory>().As<IWorkflowApplicableFactory>();
            builder.RegisterType<UpdateWorkflowService>().As<IUpdateWorkflowService>();

            // Registered without As, so it resolves only by its concrete class; SingleInstance
            // means every resolve returns the same object, which all consumers share for as long
            // as the container lives.
            builder.RegisterType<WorkflowTransitionValidationJob>().SingleInstance();
        }
	}
}
