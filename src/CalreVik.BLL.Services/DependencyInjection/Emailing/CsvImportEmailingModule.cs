using Autofac;

using CalreVik.BLL.Services.ImportExportCommon.Emailing;

using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.Emailing;

/// <summary>
/// Module de gestion des emails d'import CSV.
/// </summary>
public class CsvImportEmailingModule : Module
{
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Charge les enregistrements dans le conteneur pour les classes du service de gestion des emails d'import CSV.
    /// </summary>
    /// <param name="builder">Constructeur de conteneur autofac.</param>
    protected override void Load(ContainerBuilder builder)
    {
        // Written at Debug level when Autofac loads this module.
        Logger.Debug("Loading DI module CsvImportEmailingModule");

        base.Load(builder);

        // Registered under its concrete type only, so consumers must depend on
        // ImportCsvMailService and not on an interface.
        builder.RegisterType<ImportCsvMailService>();
    }
}
