/*
 * Registers ReferenceDataManagementService as IReferenceDataManagementService, per resolve; this
 * module must be added to the container builder for any consumer of that interface to resolve.
 */
using Autofac;
using CalreVik.BLL.Services.ReferenceData;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.ReferenceData;

public class ReferenceDataModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module ReferenceDataModule");
        base.Load(builder);
        builder.RegisterType<ReferenceDataManagementService>().As<IReferenceDataManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
