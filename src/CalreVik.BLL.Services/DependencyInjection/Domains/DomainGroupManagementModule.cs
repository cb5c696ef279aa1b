using Autofac;

using CalreVik.BLL.Services.Security.DomainGroupManagement;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Domains;

/// <summary>
/// Module Dependency Injection pour la gestion des groupes de domaine associés.
/// </summary>
public class DomainGroupManagementModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion des groupes de domaine.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module DomainGroupManagementModule");

        base.Load(builder);

        // Resolvable only through IDomainGroupManagementService, and each dependent gets its own
        // instance.
        builder.RegisterType<DomainGroupManagementService>().As<IDomainGroupManagementService>();
    }
}
