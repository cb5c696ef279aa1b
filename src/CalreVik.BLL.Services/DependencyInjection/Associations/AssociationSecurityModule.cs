using Autofac;

using CalreVik.BLL.Services.Associations.Security;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Associations;

/// <summary>
/// Module Dependency Injection pour la gestion de la sécurité des associations.
/// </summary>
public class AssociationSecurityModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion de la sécurité des associations.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module AssociationSecurityModule");

        base.Load(builder);

        // Visibility checks go through IAssociationVisibilityService, and each dependent gets its
        // own instance.
        builder.RegisterType<AssociationVisibilityService>().As<IAssociationVisibilityService>();
    }
}
