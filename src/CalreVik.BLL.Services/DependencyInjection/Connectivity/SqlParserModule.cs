using Autofac;

using CalreVik.BLL.Services.Connectivity.SqlParser;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Connectivity;

/// <summary>
/// Module Dependency Injection permettant la gestion du parseur SQL.
/// </summary>
public class SqlParserModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes de service de gestions du parseur SQL.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module SqlParserModule");

        base.Load(builder);

        // Resolvable only through ISqlParserService, and each dependent gets its own instance.
        builder.RegisterType<SqlParserService>().As<ISqlParserService>();
    }
}
