/*
 * Lets options bound from a configuration section be changed at run time and written back to a
 * JSON settings file. ConfigureWritable binds the section and registers a factory for
 * WritableOptions. Update reads the whole file, takes out the section, lets the caller change it,
 * writes it back and reloads the configuration.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;

namespace CalreVik.Front.BLL.AppSettingManagement
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers IWritableOptions<typeparamref name="T"/> in the IoC.
        /// <see cref="IWritableOptions<typeparamref name="T"/>"><para>The class to mapped object</para></see>
        /// </summary>
        /// <param name="services"></param>
        /// <param name="section"></param>
        /// <param name="file"></param>
        public static void ConfigureWritable<T>(this IServiceCollection services, IConfigurationSection section, string file = "appsettings.json") where T : class, new()
        {
            services.Configure<T>(section);
            // Registered as transient, so each resolution builds a new WritableOptions, while the
            // section key and file name are captured from this call.
            services.AddTransient<IWritableOptions<T>>(provider =>
            {
                // The cast requires the registered IConfiguration to be an IConfigurationRoot,
                // because Update calls Reload on it.
                var configuration = (IConfigurationRoot)provider.GetService<IConfiguration>();
                var environment = provider.GetService<IWebHostEnvironment>();
                var options = provider.GetService<IOptionsMonitor<T>>();
                return new WritableOptions<T>(environment, options, configuration, section.Key, file);
            });
        }
    }

    public class WritableOptions<T> : IWritableOptions<T> where T : class, new()
    {
        private readonly IWebHostEnvironment _environment;
        private readonly IOptionsMonitor<T> _options;
        private readonly IConfigurationRoot _configuration;
        private readonly string _section;
        private readonly string _file;

        public WritableOptions(
            IWebHostEnvironment environment,
            IOptionsMonitor<T> options,
            IConfigurationRoot configuration,
            string section,
            string file)
        {
            _environment = environment;
            _options = options;
            _configuration = configuration;
            _section = section;
            _file = file;
        }

        public T Value => _options.CurrentValue;

        public T Get(string name) => _options.Get(name);

        public void Update(Action<T> applyChanges)
        {
            var fileProvider = _environment.ContentRootFileProvider;
            // The file name is resolved against the content root, so a relative name such as
            // appsettings.json points into the application folder.
            var fileInfo = fileProvider.GetFileInfo(_file);
            var physicalPath = fileInfo.PhysicalPath;

            var jObject = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(physicalPath));
            // When the file has no property named after the section key, the current monitored
            // value is edited instead, or a new T when that is null.
            T sectionObject = jObject.TryGetValue(_section, out var section) ?
                JsonConvert.DeserializeObject<T>(section.ToString()) : Value ?? new T();

            applyChanges(sectionObject);

            // Only this one property is replaced; every other property of the file is written back
            // as it was read.
            jObject[_section] = JObject.Parse(JsonConvert.SerializeObject(sectionObject));
            File.WriteAllText(physicalPath, JsonConvert.SerializeObject(jObject, Formatting.Indented));
            // Reloading makes the configuration reread its sources, so later reads reflect the
            // file just written.
            _configuration.Reload();
        }
    }
}
