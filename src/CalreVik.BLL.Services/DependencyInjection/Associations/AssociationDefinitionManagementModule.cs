using Autofac;

using CalreVik.BLL.Services.Associations.AssociationDefinitionManagement;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Associations;

/// <summary>
/// Module Dependency Injection pour la gestion des définitions d'association.
/// </summary>
public class AssociationDefinitionManagementModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion des définitions d'association.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module AssociationDefinitionManagementModule");

        base.Load(builder);

        // Resolvable only through IAssociationDefinitionManagementService, and a new instance is
        // created per dependency.
        builder.RegisterType<AssociationDefinitionManagementService>().As<IAssociationDefinitionManagementService>();
    }
}
