namespace CalreVik.Contracts.Constants.Meta;

/// <summary>
/// Contains the names of classes/entities recognized by CalreVik.
/// </summary>
public enum CalreVikEntitiesEnum
{
    /// <summary>
    /// None has the value 0, so an unassigned CalreVikEntitiesEnum reads as None.
    /// </summary>
    None,
    MetadataInstance,
    MetadataType
}
