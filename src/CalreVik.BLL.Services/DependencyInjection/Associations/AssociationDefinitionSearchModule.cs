using Autofac;

using CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationDefinitionHierarchies;
using CalreVik.BLL.Services.Associations.DefinitionSearch;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Associations;

/// <summary>
/// Module Dependency Injection pour la recherche et la hiérarchie des définitions d'association.
/// </summary>
public class AssociationDefinitionSearchModule: Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();


    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de recherche et de la hiérarchie associées aux définitions d'association.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module AssociationDefinitionSearchModule");

        base.Load(builder);

        // The search service and the hierarchy service are separate registrations, so each can be
        // injected on its own.
        builder.RegisterType<AssociationDefinitionSearchService>().As<IAssociationDefinitionSearchService>();

        // Resolvable only by its interface, and a new instance is created per dependency.
        builder.RegisterType<AssociationDefinitionHierarchyService>().As<IAssociationDefinitionHierarchyService>();
    }
}
