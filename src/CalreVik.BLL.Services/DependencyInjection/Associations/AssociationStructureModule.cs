using Autofac;

using CalreVik.BLL.Services.Associations.Structure;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Associations;

/// <summary>
/// Module Dependency Injection pour la structure des associations.
/// </summary>
public class AssociationStructureModule: Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion des structures d'association.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module AssociationStructureModule");

        base.Load(builder);

        // Resolvable only through IAssociationDefinitionStructureService, and each dependent gets
        // its own instance.
        builder.RegisterType<AssociationDefinitionStructureService>().As<IAssociationDefinitionStructureService>();
    }
}
