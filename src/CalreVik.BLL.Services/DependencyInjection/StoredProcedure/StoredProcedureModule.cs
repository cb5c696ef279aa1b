/*
 * Registers the stored procedure execution handler from the core layer and the execution
 * management service from this assembly, both per resolve.
 */
using Autofac;
using CalreVik.BLL.Services.StoredProcedure;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.StoredProcedure;

public class StoredProcedureModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module StoredProcedureModule");
        base.Load(builder);

        // handler
        builder.RegisterType<CalreVik.BLL.Core.StoredProcedure.StoredProcedureExecutionHandlerService>().As<CalreVik.BLL.Core.StoredProcedure.IStoredProcedureExecutionHandlerService>();

        // management
        builder.RegisterType<StoredProcedureExecutionManagementService>().As<IStoredProcedureExecutionManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
