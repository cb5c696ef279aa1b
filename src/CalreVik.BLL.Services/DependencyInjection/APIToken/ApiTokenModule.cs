using Autofac;

using CalreVik.BLL.Services.APITokens;

using NLog;
using ILogger = NLog.ILogger;

namespace CalreVik.BLL.Services.DependencyInjection.APIToken;

/// <summary>
/// Module Dependency Injection pour le Token d'API.
/// </summary>
public class ApiTokenModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion du Token d'API.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module ApiTokenModule");

        base.Load(builder);

        // Resolvable only through IApiTokenManagementService, and each dependent gets its own
        // instance.
        builder.RegisterType<ApiTokenManagementService>().As<IApiTokenManagementService>();
    }
}
