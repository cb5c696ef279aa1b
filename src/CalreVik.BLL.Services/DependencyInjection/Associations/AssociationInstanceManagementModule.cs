using Autofac;

using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Associations.AutoComplete;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Associations;

/// <summary>
/// Module Dependency Injection pour la gestion des instances d'association.
/// </summary>
public class AssociationInstanceManagementModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion des instances d'association.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module AssociationInstanceManagementModule");

        base.Load(builder);

        // The auto-complete manager sits in this module next to instance management, though its
        // namespace is separate.
        builder.RegisterType<AssociationInstanceManagementService>().As<IAssociationInstanceManagementService>();
        builder.RegisterType<AutoCompleteAssociationManager>().As<IAutoCompleteAssociationManager>();
    }
}
