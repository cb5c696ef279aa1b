using Autofac;

using CalreVik.BLL.Services.Help;

using NLog;

using ILogger = NLog.ILogger;

namespace CalreVik.BLL.Services.DependencyInjection.Help;

/// <summary>
/// Module Dependency Injection pour la gestion des compléments d'aide.
/// </summary>
public class HelpWithComplementModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de
    /// service de gestion des compléments d'aide.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads the module, so the log shows which modules
        // were loaded.
        Logger.Debug("Loading DI module HelpWithComplementModule");

        // Autofac's base Module.Load registers nothing, so its place in the sequence has no
        // effect.
        base.Load(builder);

        // Resolvable only through IHelpManagementService, not the concrete type. Autofac's default
        // lifetime gives each dependent its own instance.
        builder.RegisterType<HelpManagementService>().As<IHelpManagementService>();
    }
}
