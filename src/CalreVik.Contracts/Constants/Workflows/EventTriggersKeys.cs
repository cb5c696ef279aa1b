/*
 * Defines event trigger keys as string constants, grouped into create, update and delete. Each
 * group covers the same five sources, and each value equals its own identifier through nameof.
 */
namespace CalreVik.Contracts.Constants.Workflows;

public static class EventTriggersKeys
{
    // metadata create event triggers
    public const string MetadataCreationFromPortal = nameof(MetadataCreationFromPortal);
    /// <summary>
    /// Each key joins an operation and a source in its name, so MetadataCreationFromCSV holds
    /// exactly the text MetadataCreationFromCSV, casing included.
    /// </summary>
    public const string MetadataCreationFromAdvancedModule = nameof(MetadataCreationFromAdvancedModule);
    public const string MetadataCreationFromCSV = nameof(MetadataCreationFromCSV);
    public const string MetadataCreationFromConnector = nameof(MetadataCreationFromConnector);
    public const string MetadataCreationFromAPI = nameof(MetadataCreationFromAPI);
    // metadata update event triggers
    public const string MetadataUpdateFromPortal = nameof(MetadataUpdateFromPortal);
    /// <summary>
    /// The create group uses the word Creation, while this group uses Update and the delete group
    /// uses Delete, so the operation word takes different forms across groups.
    /// </summary>
    public const string MetadataUpdateFromAdvancedModule = nameof(MetadataUpdateFromAdvancedModule);
    public const string MetadataUpdateFromCSV = nameof(MetadataUpdateFromCSV);
    public const string MetadataUpdateFromConnector = nameof(MetadataUpdateFromConnector);
    public const string MetadataUpdateFromAPI = nameof(MetadataUpdateFromAPI);
    // metadata delete event triggers
    public const string MetadataDeleteFromPortal = nameof(MetadataDeleteFromPortal);
    public const string MetadataDeleteFromAdvancedModule = nameof(MetadataDeleteFromAdvancedModule);
    public const string MetadataDeleteFromCSV = nameof(MetadataDeleteFromCSV);
    public const string MetadataDeleteFromConnector = nameof(MetadataDeleteFromConnector);
    public const string MetadataDeleteFromAPI = nameof(MetadataDeleteFromAPI);
}
