using Autofac;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.AnalysisReport;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection;

/// <summary>
/// Dependency injection container for analysis report emailing
/// </summary>
/// <seealso cref="Autofac.Module" />
public class AnalysisReportEmailingModule : Module
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Override to add registrations to the container.
    /// </summary>
    /// <remarks>
    /// Note that the ContainerBuilder parameter is unique to this module.
    /// </remarks>
    /// <param name="builder">The builder through which components can be
    /// registered.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Logged at debug level so the order in which modules load can be traced.
        Logger.Debug("Loading DI module AnalysisReportEmailingModule");
        base.Load(builder);
        // Registered with the default lifetime, so each resolve gets a new mail service.
        builder.RegisterType<AnalysisReportMailService>().As<IAnalysisReportMailService>();
    }
}
