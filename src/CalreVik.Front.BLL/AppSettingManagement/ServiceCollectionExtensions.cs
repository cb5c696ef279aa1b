using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace CalreVik.Front.BLL.AppSettingManagement;

public static class ServiceCollectionExtensions
{
    #region Public Methods

    /// <summary>
    /// Configures an writable instance of a specific IOptions class.
    /// </summary>
    /// <typeparam name="T">The class to make writable</typeparam>
    /// <param name="services">Service collection to add the instance to</param>
    /// <param name="section">The configuration section to write to</param>
    /// <param name="file">The file to write the changes to</param>
    public static void ConfigureWritable<T>(
        this IServiceCollection services,
        IConfigurationSection section,
        string file = "appsettings.json") where T : class, new()
    {
        // Binds T to the section for ordinary options reads. The writer is registered transient,
        // so every resolve builds a new WritableOptions.
        services.Configure<T>(section);
        services.AddTransient<IWritableOptions<T>>(provider =>
        {
            // The cast requires the registered IConfiguration to be an IConfigurationRoot, since
            // Update calls Reload on it.
            var configuration = (IConfigurationRoot)provider.GetService<IConfiguration>();
            var environment = provider.GetService<IWebHostEnvironment>();
            var options = provider.GetService<IOptionsMonitor<T>>();

            // Only section.Key is passed, so writes target a top-level property of that name in
            // the file.
            return new WritableOptions<T>(environment, options, configuration, section.Key, file);
        });
    }

    #endregion
}
