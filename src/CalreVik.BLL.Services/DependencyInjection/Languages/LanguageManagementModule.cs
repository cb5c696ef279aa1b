/*
 * Registers LanguageManagementService as ILanguageManagementService; no lifetime is set, so each
 * resolve builds a new instance, and only the interface, not the class itself, can be resolved.
 */
using Autofac;
using CalreVik.BLL.Services.Languages;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Languages;

public class LanguageManagementModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module LanguageManagementModule");
        base.Load(builder);

        builder.RegisterType<LanguageManagementService>().As<ILanguageManagementService>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
