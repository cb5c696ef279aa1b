/*
 * Models a semantic-layer query subject holding its layer and optional select formula, and reports
 * only its object elements as children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Reporting;

public class SemanticLayerQuerySubjectElement : SemanticLayerBaseElement, IHasChildElements
{
    [DataMember]
    public required SemanticLayerElement SemanticLayer { get; set; }

    [DataMember]
    public string? FormuleSelect { get; set; }

    public List<ICartographyElement> GetChildElements()
    {
        // GetType comparison is exact, so subclasses of SemanticLayerObjectElement are excluded.
        return GetElements().Where(e => new[] { typeof(SemanticLayerObjectElement) }.Contains(e.GetType()))
            .ToList();
    }
}
