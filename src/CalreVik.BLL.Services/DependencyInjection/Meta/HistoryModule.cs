/*
 * Maps IHistoryService, from the core abstractions namespace, to HistoryService in this assembly;
 * callers ask for the interface and get a new instance on each resolve.
 */
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions.Historical;
using CalreVik.BLL.Services.Historical;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Meta;

public class HistoryModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module HistoryModule");
        base.Load(builder);
        builder.RegisterType<HistoryService>().As<IHistoryService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
