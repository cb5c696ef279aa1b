using Autofac;

using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Fields;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Fields;

/// <summary>
/// Module Dependency Injection pour la gestion des champs.
/// </summary>
public class FieldManagementModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestion des champs.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module FieldManagementModule");

        base.Load(builder);

        // Without As<>, the factory is registered under its own concrete type, and consumers must
        // ask for DefaultFieldFactory directly.
        builder.RegisterType<DefaultFieldFactory>();
        // The remaining registrations are exposed only through their interfaces, and each resolve
        // creates a new instance.
        builder.RegisterType<FieldsManagementService>().As<IFieldsManagementService>();
        builder.RegisterType<FieldValueTransformation>().As<IFieldValueTransformation>();
        builder.RegisterType<FieldValueEvaluator>().As<IFieldValueEvaluator>();
        builder.RegisterType<FieldValueHistoryService>().As<IFieldValueHistoryService>();
        builder.RegisterType<FieldRightsService>().As<IFieldRightsService>();
    }
}
