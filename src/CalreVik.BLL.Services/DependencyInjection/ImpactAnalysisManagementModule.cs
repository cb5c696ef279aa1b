/*
 * Registers the impact analysis management service and its visualization history service with
 * Autofac, each behind its own interface with the default lifetime, so every resolve creates a new
 * instance.
 */
using Autofac;
using CalreVik.BLL.Services.ImpactAnalysis;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection
{
	public class ImpactAnalysisManagementModule : Module
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		protected override void Load(ContainerBuilder builder)
		{
			Logger.Debug($"Loading DI module {nameof(ImpactAnalysisManagementModule)}");

			base.Load(builder);

			builder.RegisterType<ImpactAnalysisManagementService>()
				.As<IImpactAnalysisManagementService>();

			builder.RegisterType<ImpactAnalysisVisualizationHistoryManagementService>()
				.As<IImpactAnalysisVisualizationHistoryManagementService>();
		}
	}
}
