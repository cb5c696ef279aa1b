using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

/// <summary>
/// A synonym: an alias whose Table properties describe the object it points to.
/// </summary>
[DataContract]
public class SynonymElement : TableElementBase
{
    [DataMember]
    public string? Owner { get; set; }

    /// <summary>
    /// Represents the owner of the referenced table (UTIL_OWNER for example)
    /// </summary>
    [DataMember]
    public string? TableOwner { get; set; }

    /// <summary>
    /// Represents the name of the referenced table (TATABLE for example)
    /// </summary>
    [DataMember]
    public string? TableName { get; set; }

    /// <summary>
    /// Represents the schema of the table
    /// </summary>
    [DataMember]
    public string? TableSchema { get; set; }

    /// <summary>
    /// Represents the server of the referenced table
    /// </summary>
    [DataMember]
    public string? TableServer { get; set; }
}
