/*
 * Serializable row holding its cells as strings, plus a flag that marks a header row.
 */
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

[DataContract]
public class RowElementValue :CartographyElementBase
{
    [DataMember]
    public string[] Value { get; set; }

    [DataMember]
    public bool IsHeader { get; set; }
}
