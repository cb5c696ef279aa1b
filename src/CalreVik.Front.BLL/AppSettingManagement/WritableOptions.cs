using System;
using System.IO;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalreVik.Front.BLL.AppSettingManagement;

/// <summary>
/// Extended IOptions:
/// Clasic IOptions have all there properties read only
/// We need a way to modify their value without being readonly
/// </summary>
/// <typeparam name="T">Type of IOption</typeparam>
public class WritableOptions<T> : IWritableOptions<T> where T : class, new()
{
    #region Constructor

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

    #endregion

    #region Public methods

    public T Value => _options.CurrentValue;
    public T Get(string name) => _options.Get(name);

    /// <summary>
    /// Update an eleement of an existing Section, adding it to appsetting.json file
    /// We get the appsetting, get the element we want to update, send it back to the IOption so Update apply with value from imported file modified
    /// </summary>
    /// <param name="applyChanges">Action that will update the actual Section inside appsettings.json</param>
    public void Update(Action<T> applyChanges)
    {
        // The file is resolved against the content root, not the working directory.
        var fileProvider = _environment.ContentRootFileProvider;
        var fileInfo = fileProvider.GetFileInfo(_file);
        var physicalPath = fileInfo.PhysicalPath; // To work with full path of appsetting.json

        // Adding possibility to set appParameters section, if not present
        var jObject = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(physicalPath));
        // If the section exists in the file, the values on disk are the starting point rather than
        // the merged runtime values, so overrides from other configuration sources are not written
        // back. Current options values are used only when the file lacks the section.
        var sectionObject = jObject.TryGetValue(_section, out var section)
            ? JsonConvert.DeserializeObject<T>(section.ToString()) // Get section from json file
            : Value ?? new T(); // Get actual Section values from IOptions <T> or Create it if not present

        applyChanges(sectionObject); // Update section

        // The section is replaced with what T serialises, so properties in the file that T does
        // not map are dropped from it. Other sections are kept.
        jObject[_section] =
            JObject.Parse(JsonConvert.SerializeObject(sectionObject)); // Update appParameters section

        File.WriteAllText(physicalPath, // Saving updated section
            JsonConvert
                .SerializeObject(jObject, Formatting.Indented)); // Serialize file while updating a specific section

        // Reloading right after the write lets Value reflect the change at once.
        _configuration.Reload(); // Update IConfiguration to apply new updated section value
    }

    #endregion
}
