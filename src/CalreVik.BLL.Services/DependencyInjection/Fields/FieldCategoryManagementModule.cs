using Autofac;

using CalreVik.BLL.Services.Meta.FieldCategories;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Fields;

/// <summary>
///     Module Dependency Injection pour la gestion des catégories de champs.
/// </summary>
internal class FieldCategoryManagementModule : Module
{
    /// <summary>
    ///     The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    ///     Charge les enregistrements dans le conteneur pour les classes de service de
    ///     gestion des catégories de champ.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads the module. The class is internal, so only
        // this assembly can register it.
        Logger.Debug("Loading DI module FieldCategoryManagementModule");

        base.Load(builder);

        // With As<>, the concrete FieldCategoryManagementService is not resolvable by itself. Each
        // dependent gets its own instance.
        builder.RegisterType<FieldCategoryManagementService>().As<IFieldCategoryManagementService>();
    }
}
